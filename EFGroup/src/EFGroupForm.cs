using jalsaRen.Core.GUI.Forms;

namespace EFGroup
{
	public partial class EFGroupForm : OutlookForm
	{
	}
}
