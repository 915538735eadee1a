/*
 * Text-free check box for layouts whose caption lives in the parent layout item, with a fixed size
 * taken from the active skin. The width is the skin's check glyph width plus one, and the height
 * is the best-fit height of a plain text editor. Both values are cached in static fields shared by
 * every instance and computed on first use. They are cleared on a full look-and-feel reset, so the
 * next read measures the new skin.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing;

namespace jalsaRen.Core.GUI.Layout
{
    public class LayoutCheckBox : jalsaRenCheckBox
    {
        /// <summary>
        /// Null means not yet measured; the properties below fill these lazily.
        /// </summary>
        private static int? _maxWidth;
        private static int? _controlHeight;

        static LayoutCheckBox()
        {
            // The static constructor subscribes once for the whole type, so the handler lives as
            // long as the application.
            UserLookAndFeel.Default.StyleChanged += (sender, e) =>
            {
                var lookAndFeelChangedEventArgs = e as LookAndFeelChangedEventArgs;
                // Only a full reset clears the cache; other style changes keep the measured sizes.
                if (lookAndFeelChangedEventArgs?.Reason != LookAndFeelChangeReason.FullReset)
                {
                    return;
                }

                ResetControlSizeBounds();
            };
        }

        public LayoutCheckBox()
        {
            // Sets the inherited Text directly, because this class's own Text setter always
            // throws.
            base.Text = null;
            SetMaximumSize();
        }

        protected override void ScaleControl(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // A width factor of 1 changes no width, so the width cap is left as is.
            if (factor.Width == 1)
            {
                return;
            }

            // After a real rescale the cap is reapplied, because base scaling also changed the
            // maximum size.
            SetMaximumSize();
        }

        /// <summary>
        /// Hidden from designer serialization, so sizes computed at runtime are not written into
        /// designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            set
            {
                base.MinimumSize = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // Always reports no text, whatever the base holds.
            get
            {
                return null;
            }
            set
            {
                // Any assignment, including one from designer code, fails. Captions belong on the
                // parent LayoutControlItem.
                throw new InvalidOperationException("LayoutCheckBox is not supposed to contain any text, text should contained parent LayoutControlItem control");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Translate
        {
            get
            {
                // Like Text, no translation key is ever reported, and setting one throws.
                return null;
            }
            set
            {
                throw new InvalidOperationException("LayoutCheckBox is not supposed to contain any translation, translation should contained parent LayoutControlItem control");
            }
        }

        private static int ControlHeight
        {
            // Measured on first access and then reused until ResetControlSizeBounds clears it.
            get { return _controlHeight ?? (_controlHeight = GetCheckBoxHeight()).Value; }
        }

        private static int ControlMaximimWidth
        {
            get { return _maxWidth ?? (_maxWidth = GetCheckBoxMaxWidth()).Value; }
        }

        public static void ResetControlSizeBounds()
        {
            _maxWidth = null;
            _controlHeight = null;
        }

        /// <summary>
        /// The minimum width equals the width cap set by SetMaximumSize, and the height equals the
        /// maximum height below, so the control keeps one fixed size.
        /// </summary>
        protected override System.Drawing.Size CalcSizeableMinSize()
        {
            return new System.Drawing.Size(ControlMaximimWidth, ControlHeight);
        }

        protected override System.Drawing.Size CalcSizeableMaxSize()
        {
            // Keeps the base maximum width but pins the height to the same ControlHeight as the
            // minimum.
            return new System.Drawing.Size(base.CalcSizeableMaxSize().Width, ControlHeight);
        }

        private static int GetCheckBoxMaxWidth()
        {
            SkinElementInfo skinElementInfo = EditorsSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel)[EditorsSkins.SkinCheckBox];
            // The +1 adds one pixel beyond the glyph, so a 16-pixel check image gives a width of
            // 17.
            return skinElementInfo.Image.Image.Width + 1;
        }

        private static int GetCheckBoxHeight()
        {
            RepositoryItemTextEdit riSkin = new RepositoryItemTextEdit();
            var viewInfo = new TextEditViewInfo(riSkin);
            // A throwaway editor is measured with a fresh graphics context, so the height follows
            // the default skin and font.
            return viewInfo.CalcBestFit(new GraphicsInfo().Graphics).Height;
        }

        private void SetMaximumSize()
        {
            // Only the width is capped; the current maximum height is kept.
            base.MaximumSize = new Size(ControlMaximimWidth, MaximumSize.Height);
        }
    }
}
