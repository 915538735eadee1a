/*
 * View info for the custom hyperlink editor that shows the default cursor when there is no display
 * text, and the base cursor otherwise.
 */
namespace jalsaRen.Core.GUI.Common.Editors.ViewInfo
{
    using DevExpress.XtraEditors.Repository;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents jalsaRen Hyper link edit. Standard behavior with cursor outline is deleted.
    /// </summary>
    internal sealed class HyperLinkEditViewInfo : DevExpress.XtraEditors.ViewInfo.HyperLinkEditViewInfo
    {
        static HyperLinkEditViewInfo()
        {
            // Using this type first also triggers the repository item's registration, which names
            // this class as its view info.
            Repository.RepositoryItemHyperLinkEdit.Register();
        }

        /// <inheritdoc />
        public HyperLinkEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        /// <inheritdoc />
        public override Cursor GetMouseCursor(Point point)
        {
            if (string.IsNullOrEmpty(this.DisplayText))
            {
                return Cursors.Default;
            }

            return base.GetMouseCursor(point);
        }
    }
}
