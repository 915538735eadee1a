using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Resizing;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.FormsCommon.Controls
{
    /// <summary>
    /// Represents a layout item that keeps its width equal to its height.
    /// </summary>
    public class SquarePhotoBoxLayoutControlItem : LangLayoutControlItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SquarePhotoBoxLayoutControlItem"/> class.
        /// </summary>
        public SquarePhotoBoxLayoutControlItem()
        {
            // Custom constraints are needed so the Min and Max sizes set on resize are applied.
            SizeConstraintsType = SizeConstraintsType.Custom;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the size constraints type.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override SizeConstraintsType SizeConstraintsType
        {
            get { return base.SizeConstraintsType; }
            set { base.SizeConstraintsType = value; }
        }

        /// <summary>
        /// Gets the photo box max size.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MaxSize
        {
            get { return base.MaxSize; }
            set { base.MaxSize = value; }
        }

        /// <summary>
        /// Gets the photo box min size.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinSize
        {
            get { return base.MinSize; }
            set { base.MinSize = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified serialized class property can be deserialized.
        /// </summary>
        /// <param name="name">The name of the serialized class property.</param>
        /// <returns>
        ///   <c>true</c>, if the specified serialized class property can be deserialized; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanDeserializeProperty(string name)
        {
            // These sizes are recomputed from the height on every resize, so restoring saved
            // values from a layout would only bring back a stale width.
            if (_serializationIgnoredPropertiesNames.Contains(name))
            {
                return false;
            }

            return base.CanDeserializeProperty(name);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Returns a new width or height of a layout item based on the specified dif value.
        /// </summary>
        /// <param name="item">A layout item whose width or height is changed.</param>
        /// <param name="dif">A dif value.</param>
        /// <param name="layoutType">The type of layout to be resized.</param>
        /// <param name="constraint">A constraint value.</param>
        /// <returns>
        /// A new width or height.
        /// </returns>
        protected override int ChangeItemSize(BaseLayoutItem item, int dif, LayoutType layoutType, Constraints constraint)
        {
            // The width constraints are synced to the current height before the base class works
            // out the new size.
            OnResize();
            return base.ChangeItemSize(item, dif, layoutType, constraint);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Occurs on resize.
        /// </summary>
        private void OnResize()
        {
            // The width is pinned by setting min and max width to the height, keeping the min and
            // max heights. For example, at height 120 the width is fixed at 120. This is skipped
            // once it already matches.
            if (MinSize.Width == Height)
            {
                return;
            }

            MinSize = new Size(Height, MinSize.Height);
            MaxSize = new Size(Height, MaxSize.Height);
        }

        #endregion

        #region Fields

        static HashSet<string> _serializationIgnoredPropertiesNames = new HashSet<string> { "MaxSize", "MinSize", "SizeConstraintsType" };

        #endregion
    }
}
