using DevExpress.XtraEditors;

using jalsaRen.Core.Modules;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Reports;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;

namespace EFGoals
{
	public partial class EFGoalsForm : OutlookForm
	{
	}
}
