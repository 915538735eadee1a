/*
 * Registers a toggle switch editor under the name FluentUIToggleSwitch and supplies its view info.
 * That view info's painter fills the editor bounds with a colour taken from the skin's form
 * caption image before the normal toggle is drawn, and keeps the thumb at least four units from
 * the left edge. Registration runs from the static constructor and can also be called directly;
 * the repository item reports the same name as its editor type.
 */
using System;
using System.Linq;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
    

    [UserRepositoryItem("RegisterFluentUIToggleSwitch")]
    public class FluentUIToggleSwitchRepositoryItem : RepositoryItemToggleSwitch
    {
        public const string FluentUIToggleSwitchName = "FluentUIToggleSwitch";

        static FluentUIToggleSwitchRepositoryItem()
        {
            RegisterFluentUIToggleSwitch();
        }

        public override string EditorTypeName => FluentUIToggleSwitchName;

        public static void RegisterFluentUIToggleSwitch()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(FluentUIToggleSwitchName, typeof(FluentUIToggleSwitch), typeof(FluentUIToggleSwitchRepositoryItem), typeof(FluentUIToggleSwitchViewInfo),
                new ToggleSwitchPainter(), true, null));
        }

        private class FluentUIToggleSwitchViewInfo : ToggleSwitchViewInfo
        {
            /// <summary>
            /// Static, so the sampled colour is shared by every painter; Color.Empty means not yet
            /// sampled or unavailable, and an empty value is sampled again on the next read.
            /// </summary>
            private static System.Drawing.Color _backgroundColor;

            internal FluentUIToggleSwitchViewInfo(RepositoryItem item) : base(item)
            {
            }

            protected override BaseCheckObjectPainter CreateCheckPainter()
            {
                // Swaps in the painter that fills the background and shifts the thumb.
                return new FluentUISkinToggleObjectPainter(LookAndFeel);
            }

            private class FluentUISkinToggleObjectPainter : SkinToggleObjectPainter
            {
                private const int LEFT_THUMB_MARGIN = 4;

                internal FluentUISkinToggleObjectPainter(ISkinProvider provider) : base(provider)
                {
                }

                protected override double PercentRatio => 0.400;

                private System.Drawing.Color BackgroundColor
                {
                    get
                    {
                        if (_backgroundColor != System.Drawing.Color.Empty)
                        {
                            return _backgroundColor;
                        }

                        return _backgroundColor = GetBackgroundColor(Provider);
                    }
                }

                public override void DrawObject(ObjectInfoArgs e)
                {
                    if (BackgroundColor != System.Drawing.Color.Empty)
                    {
                        // With no colour available, the fill is skipped and only the base drawing
                        // happens.
                        e.Cache.FillRectangle(BackgroundColor, e.Bounds);
                    }

                    base.DrawObject(e);
                }

                protected override void DrawToggleSwitchThumb(ToggleObjectInfoArgs args)
                {
                    // Example: bounds X 10 and switch X 12 move the thumb to 14, while a switch X
                    // of 20 stays at 20.
                    int x = Math.Max(args.Bounds.X + LEFT_THUMB_MARGIN, args.SwitchRect.X);
                    args.SwitchRect = new System.Drawing.Rectangle(x, args.SwitchRect.Y, args.SwitchRect.Width, args.SwitchRect.Height);
                    base.DrawToggleSwitchThumb(args);
                }

                private System.Drawing.Color GetBackgroundColor(ISkinProvider provider)
                {
                    var element = SkinManager.GetSkinElement(SkinProductId.Form, Provider, "FormCaption");
                    var image = element?.Image?.Image as System.Drawing.Bitmap;
                    if (image == null)
                    {
                        Logger.LogWarning("Could not obtain 'FormCaption' skin element");
                        return System.Drawing.Color.Empty;
                    }

                    // Takes the pixel at (1, 1) of the caption bitmap as the background colour; a
                    // missing element or non-bitmap image logs a warning and yields Color.Empty.
                    return image.GetPixel(1, 1);
                }
            }
        }
    }
}
