/*
 * Supplies a memo repository item whose in-place editor forwards every preview key-down to the
 * hosting GridControl before running its own key handling.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common.DataGrid;

namespace jalsaRen.Core.GUI.RepositoryItems
{
    /// <summary>
    /// <seealso cref="RepositoryItemMemoEdit"/>, která reaguje na shortcut.
    /// </summary>
    internal class ShortcutFixRepositoryItemMemoEdit : RepositoryItemMemoEdit
    {
        /// <inheritdoc />
        public override BaseEdit CreateEditor() => new ShortcutFixMemoEdit();  

        private class ShortcutFixMemoEdit : MemoEdit
        {
            /// <summary>
            /// If Parent is not a GridControl, the cast gives null and only the base handling runs.
            /// </summary>
            protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
            {
                (Parent as GridControl)?.ProcessEditorPreviewKeyDown(e);
                base.OnPreviewKeyDown(e);
            }
        }
    }
}
