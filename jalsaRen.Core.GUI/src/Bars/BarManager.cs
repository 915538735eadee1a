/*
 * Extends the DevExpress bar manager so that popup menus built from a DXPopupMenu become
 * SynchronizationContextSettingPopupMenu instances, and so that view info for links is made by its
 * own helpers. For button, check and sub-item links, those helpers create view info classes whose
 * ShouldScaleGlyphSize returns false when the glyph is a Bitmap whose height already equals the
 * DPI-scaled size of a 16 pixel icon. Any other link type gets the default view info. Each custom
 * view info keeps a reference to the helpers that created it, so it can call
 * IsBitmapMenuIconScaled when asked about glyph scaling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils.Drawing;
using DevExpress.Utils.DPI.Internal;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Styles;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraBars.ViewInfo;

using jalsaRen.Core.GUI.Common.Helpers;

namespace jalsaRen.Core.GUI.Bars
{
    /// <summary>
    /// Extended <see cref="DevExpress.XtraBars.BarManager" /> class.
    /// </summary>
    /// <seealso cref="DevExpress.XtraBars.BarManager" />
    public class BarManager : DevExpress.XtraBars.BarManager
    {
        public BarManager()
        {
        }

        public BarManager(IContainer container)
            : base(container)
        {
        }

        protected override DXPopupXtraMenu CreateDXPopupXtraMenu(DXPopupMenu menu)
        {
            // The manager passes itself along with the menu, so the wrapper is bound to this
            // manager.
            return new SynchronizationContextSettingPopupMenu(this, menu);
        }

        protected override BarManagerHelpers CreateHelpers()
        {
            // Replacing the helpers is what sends link view info creation through
            // CustomBarManagerHelpers.CreateLinkViewInfo below.
            return new CustomBarManagerHelpers(this);
        }

        private class CustomBarManagerHelpers : BarManagerHelpers
        {
            public CustomBarManagerHelpers(BarManager manager)
                : base(manager)
            {
            }

            public override BarLinkViewInfo CreateLinkViewInfo(BarItemLink link, IScaleDpiProvider dpiProvider = null)
            {
                // The null check comes before the type tests, so a null link always throws rather
                // than reaching the base implementation.
                if (link == null)
                {
                    throw new ArgumentNullException(nameof(link));
                }

                // Only these three link types get the glyph scaling check; every other link keeps
                // the base view info and its normal scaling.
                if (!(link is BarButtonItemLink) && !(link is BarCheckItemLink) && !(link is BarSubItemLink))
                {
                    // link type is not interestring to us, use default implementation
                    return base.CreateLinkViewInfo(link, dpiProvider);
                }

                // The lookup uses the link's exact runtime type, so a link type with no entry in
                // the paint style's ItemInfoCollection ends in the exception below instead of a
                // base fallback.
                BarItemInfo entry = PaintStyle.ItemInfoCollection[link.GetType()];
                if (entry == null)
                {
                    throw new Exception(link.GetType() + " viewInfo not found");
                }

                // The first type test that matches picks the view info class, so the order of
                // these checks decides which class a link gets.
                if (link is BarButtonItemLink)
                {
                    return new InteligentScalingBarButtonLinkViewInfo(entry, link, dpiProvider, this);
                }

                if (link is BarCheckItemLink)
                {
                    return new InteligentScalingBarCheckButtonLinkViewInfo(entry, link, dpiProvider, this);
                }

                // Because of the filter above, only a BarSubItemLink can reach this line.
                return new InteligentScalingBarSubItemLinkViewInfo(entry, link, dpiProvider, this);
            }

            /// <summary>
            /// Returns true only when higher DPI scaling is in use and the bitmap height equals
            /// GetDpiScaledSize(16). For example, if that call returns 24, a 24 pixel high bitmap
            /// counts as already scaled and a 16 pixel one does not. The width is never checked.
            /// </summary>
            internal bool IsBitmapMenuIconScaled(Bitmap bitmap)
            {
                return DevExpressGuiHelper.IsHigherDpiScaledUsed() && DevExpressGuiHelper.GetDpiScaledSize(16) == bitmap.Height;
            }
        }

        /// <summary>
        /// Button link view info built from the paint style's draw parameters. Unlike
        /// CreateLinkViewInfo, where dpiProvider defaults to null, this constructor needs a
        /// non-null provider and throws ArgumentNullException without one.
        /// </summary>
        private class InteligentScalingBarButtonLinkViewInfo : BarButtonLinkViewInfo
        {
            private readonly CustomBarManagerHelpers customBarManagerHelpers;

            public InteligentScalingBarButtonLinkViewInfo(BarItemInfo barItemInfo, BarItemLink link, IScaleDpiProvider dpiProvider, CustomBarManagerHelpers customBarManagerHelpers)
                : base(barItemInfo.Collection.PaintStyle.DrawParameters, link)
            {
                if (dpiProvider == null)
                {
                    throw new ArgumentNullException(nameof(dpiProvider));
                }

                if (customBarManagerHelpers == null)
                {
                    throw new ArgumentNullException(nameof(customBarManagerHelpers));
                }

                // The provider is assigned after the base constructor has run, so the base class
                // does not see it during its own construction.
                ScaleDpiProvider = dpiProvider;

                this.customBarManagerHelpers = customBarManagerHelpers;
            }

            /// <summary>
            /// A null glyph or a glyph that is not a Bitmap goes to the base decision. Only a
            /// bitmap already sized for the current DPI is kept at its own size.
            /// </summary>
            protected override bool ShouldScaleGlyphSize
            {
                get
                {
                    if ((((BarItemLink)Link).Glyph as Bitmap) is Bitmap bitmap && customBarManagerHelpers.IsBitmapMenuIconScaled(bitmap))
                    {
                        return false;
                    }

                    return base.ShouldScaleGlyphSize;
                }
            }
        }

        /// <summary>
        /// Same pattern as the button view info, applied to check button links.
        /// </summary>
        private class InteligentScalingBarCheckButtonLinkViewInfo : BarCheckButtonLinkViewInfo
        {
            private readonly CustomBarManagerHelpers customBarManagerHelpers;

            public InteligentScalingBarCheckButtonLinkViewInfo(BarItemInfo barItemInfo, BarItemLink link, IScaleDpiProvider dpiProvider, CustomBarManagerHelpers customBarManagerHelpers)
                : base(barItemInfo.Collection.PaintStyle.DrawParameters, link)
            {
                if (dpiProvider == null)
                {
                    throw new ArgumentNullException(nameof(dpiProvider));
                }

                if (customBarManagerHelpers == null)
                {
                    throw new ArgumentNullException(nameof(customBarManagerHelpers));
                }

                ScaleDpiProvider = dpiProvider;

                this.customBarManagerHelpers = customBarManagerHelpers;
            }

            protected override bool ShouldScaleGlyphSize
            {
                get
                {
                    if ((((BarItemLink)Link).Glyph as Bitmap) is Bitmap bitmap && customBarManagerHelpers.IsBitmapMenuIconScaled(bitmap))
                    {
                        return false;
                    }

                    return base.ShouldScaleGlyphSize;
                }
            }
        }

        /// <summary>
        /// Same pattern for sub-item links. In the getter below, Link.Glyph is read without the
        /// cast to BarItemLink that the other two classes use.
        /// </summary>
        private class InteligentScalingBarSubItemLinkViewInfo : BarSubItemLinkViewInfo
        {
            private readonly CustomBarManagerHelpers customBarManagerHelpers;

            public InteligentScalingBarSubItemLinkViewInfo(BarItemInfo barItemInfo, BarItemLink link, IScaleDpiProvider dpiProvider, CustomBarManagerHelpers customBarManagerHelpers)
                : base(barItemInfo.Collection.PaintStyle.DrawParameters, link)
            {
                if (dpiProvider == null)
                {
                    throw new ArgumentNullException(nameof(dpiProvider));
                }

                if (customBarManagerHelpers == null)
                {
                    throw new ArgumentNullException(nameof(customBarManagerHelpers));
                }

                ScaleDpiProvider = dpiProvider;

                this.customBarManagerHelpers = customBarManagerHelpers;
            }

            protected override bool ShouldScaleGlyphSize
            {
                get
                {
                    if ((Link.Glyph as Bitmap) is Bitmap bitmap && customBarManagerHelpers.IsBitmapMenuIconScaled(bitmap))
                    {
                        return false;
                    }

                    return base.ShouldScaleGlyphSize;
                }
            }
        }
    }
}
