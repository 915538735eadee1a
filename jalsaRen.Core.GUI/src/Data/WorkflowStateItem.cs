/*
 * A data-binding item for one workflow state, built from an EnumValueItem. Its Text and ItemGuid
 * go to the base item and its Name becomes FileAs. Hover, click and rectangle state is kept for
 * drawing.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Enums;
using System;

namespace jalsaRen.Core.GUI.Data
{
    public class WorkflowStateItem : DataBindingItem
    {
        public WorkflowStateItem(EnumValueItem item)
            : base(item.Text, item.ItemGuid)
        {
            this.FileAs = item.Name;
        }

        public virtual GUI.Enums.WorkflowItemType WorkflowItemType { get; set; }

        public bool IsMouseOver
        {
            get;
            set;
        }
        private bool _isClicked;
        public virtual bool IsClicked
        {
            get { return _isClicked; }
            set
            {
                _isClicked = value;
            }
        }
        public System.Drawing.Rectangle Rectangle
        {
            get;
            set;
        }
        public Guid StateGuid
        {
            // Key is unboxed as a Guid, so this throws InvalidCastException if Key holds anything
            // else.
            get { return (Guid)Key; }
        }
        public string FileAs { get; }
        public string DisplayText { get; set; }

        internal System.Drawing.Rectangle GetRectangleWithOverlay()
        {
            // An item at X = 0 keeps its rectangle. Any other item is widened leftward by half its
            // height and made one unit taller. Example: (100, 10, 80, 20) becomes (90, 10, 90,
            // 21).
            if (this.Rectangle.X == 0)
                return this.Rectangle;

            int overlay = this.Rectangle.Height / 2;
            var rect = new System.Drawing.Rectangle(this.Rectangle.X - overlay, this.Rectangle.Y, this.Rectangle.Width + overlay, this.Rectangle.Height + 1);
            return rect;
        }
    }
}
