/*
 * A TimeEdit whose empty SetMinimumSize override skips the base minimum-size logic.
 */
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class MaintananceWindowTimeEdit : TimeEdit
    {
        protected override void SetMinimumSize(int controlMinimumWidth) {}
    }
}
