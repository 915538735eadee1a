/*
 * Editor button with the predefined Close glyph whose tooltip is the shared resource string for
 * the ClearValue key.
 */
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons
{
    public class ClearButton : EditorButton
	{
		public ClearButton()
            : base(ButtonPredefines.Close)
		{
            ToolTip = StaticCachedResourceStringManager.GetSharedResourceString("ClearValue");
		}
    }
}
