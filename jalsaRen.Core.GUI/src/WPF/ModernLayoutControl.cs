/*
 * ModernLayoutControl is the Modern visual-style variant of the Outlook-form layout control. It
 * supplies its own implementor and serialization context, skips the grid-tab splitter properties
 * when deserializing, and makes the customization form owned by the containing item detail window.
 * MajorColorTint walks from Parent to an ItemDetailContainerBase and then to its ItemDetailWindow.
 * The nested implementor creates a bar manager lazily on first MenuManager access and applies
 * Segoe UI fonts, top caption placement and a skin-palette caption color at run time.
 */
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.WPF.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace jalsaRen.Core.GUI.WPF
{
    /// <summary>
    /// Advanced layout control that allows for displaying various elements within the XtraLayout control and
    /// supports loading layout from form layout file.
    /// Should only be used within <see cref="ItemDetailWindow"/>.
    /// </summary>
    public class ModernLayoutControl : jalsaRenOutlookFormLayoutControl, IColorizableChildsLayoutControl
    {
        public ModernLayoutControl() : base()
        {
        }

        protected override Core.Enums.ApplicationVisualStyle VisualStyle => Core.Enums.ApplicationVisualStyle.Modern;
        
        public Color MajorColorTint => GetMajorColorTint();

        protected override LayoutControlImplementor CreateILayoutControlImplementorCore()
        {
            // The new implementor is stored in the inherited implementor field as well as
            // returned.
            return implementor = new ModernLayoutControlImplementor(this, VisualStyle);
        }

        internal override SerializationContext CreateSerializationContext(FormLayoutDeserializeHelper formLayoutDeserializeHelper)
        {
            return new ModernLayoutSerializationContext(formLayoutDeserializeHelper);
        }

        /// <summary>
        /// The splitter position and collapsed state are never restored from the layout file at
        /// control level; the serialization context below filters two similarly named properties by
        /// literal name.
        /// </summary>
        internal override bool CanDeserializeProperty(string name)
        {
            if (name == GRID_TAB_SPLITTER_POSITION_PROPERTY_NAME ||
                name == GRID_TAB_SPLITTER_COLLAPSED_PROPERTY_NAME)
            {
                return false;
            }

            return base.CanDeserializeProperty(name);
        }

        public override UserCustomizationForm CreateCustomizationForm()
        {
            if (DesignMode)
            {
                return base.CreateCustomizationForm();
            }

            var customizationForm = base.CreateCustomizationForm();

            // Outside design mode a parent item detail form is required, and its absence throws
            // after the base form has already been created.
            var itemDetailForm = GetParentItemDetailForm();

            if (itemDetailForm == null)
            {
                throw new InvalidOperationException("Could not get layout control parent window");
            }

            // Setting GWL_HWNDPARENT through SetWindowLong gives the customization form a Win32
            // owner. Windows then keeps it above the item detail form and minimizes it along with
            // that form.
            APIWrapper.SetWindowLong(customizationForm.Handle, APIWrapper.GWL_HWNDPARENT, itemDetailForm.Handle);

            return customizationForm;
        }

        private Color GetMajorColorTint()
        {
            // Reading MajorColorTint throws unless the control sits directly in an
            // ItemDetailContainerBase whose form is an ItemDetailWindow.
            if (!(Parent is ItemDetailContainerBase parent))
            {
                throw new InvalidOperationException("Parent object is expected to be of ItemDetailContainerBase type");
            }

            if (!(parent.ParentItemDetailForm is ItemDetailWindow parentWindow))
            {
                throw new InvalidOperationException("ItemDetailWindow object is expected as ModernLayoutControl parent window.");
            }

            var mediaColor = parentWindow.MajorColorTint;

            // The three-argument Color.FromArgb sets alpha to 255, so any transparency in the WPF
            // color is dropped.
            return Color.FromArgb(mediaColor.R, mediaColor.G, mediaColor.B);
        }

        private class ModernLayoutControlImplementor : OutlookFormLayoutControlImplementor
        {
            public ModernLayoutControlImplementor(jalsaRenOutlookFormLayoutControl owner, Core.Enums.ApplicationVisualStyle visualStyle)
                : base(owner, visualStyle)
            {
            }

            public override DevExpress.Utils.Menu.IDXMenuManager MenuManager
            {
                get
                {
                    // The bar manager is created on the first get and reused afterwards. If the
                    // setter assigns null, the next get creates a fresh one.
                    if (base.MenuManager == null)
                    {
                        var barManager = CreateMenuManager();
                        base.MenuManager = barManager;
                    }

                    return base.MenuManager;
                }
                set
                {
                    base.MenuManager = value;
                }
            }

            protected override string AlternativeAppName => typeof(jalsaRenOutlookFormLayoutControl).Name;

            protected override void UpdateDefaultValues()
            {
                // In the designer the base defaults are left untouched.
                if (DesignMode)
                {
                    return;
                }

                OptionsItemText.TextToControlDistance = 4;
                // Captions are placed above their controls; ResetProperty in the serialization
                // context uses the same Top placement for items.
                RootGroup.TextLocation = DevExpress.Utils.Locations.Top;
                OptionsItemText.TextAlignMode = TextAlignMode.CustomSize;
                RootGroup.AppearanceGroup.Font = new System.Drawing.Font("Segoe UI", 12.75F);
                RootGroup.AppearanceGroup.Options.UseFont = true;
                RootGroup.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI", 9F);
                RootGroup.AppearanceItemCaption.Options.UseFont = true;
                // This throws InvalidOperationException if the current skin's default palette has
                // no color named "Brush Light".
                RootGroup.AppearanceItemCaption.ForeColor = GetColorFromPalette("Brush Light");
                RootGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            }

            public override void UpdateHiddenItems()
            {
                // Hidden items are updated only once the implementor is initialized; earlier calls
                // do nothing.
                if (!IsInitialized)
                {
                    return;
                }

                base.UpdateHiddenItems();
            }

            private DevExpress.XtraBars.BarManager CreateMenuManager()
            {
                // The container owns both the docking controller and the bar manager, and the
                // manager's Form is the layout control's parent.
                var cont = new Container();
                var barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(cont);
                var manager = new jalsaRen.Core.GUI.Bars.BarManager(cont) { Form = owner.Parent, Controller = barAndDockingController };

                return manager;
            }

            private Color GetColorFromPalette(string colorName, string paletteName = null)
            {
                if (paletteName == null)
                {
                    // With no palette name given, the skin's default SVG palette is searched.
                    paletteName = DevExpress.Skins.Skin.DefaultSkinPaletteName;
                }

                // The lookup goes through the default look-and-feel's common skin and takes the
                // first color whose Name matches exactly.
                var colorFromPalette = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default).SvgPalettes[paletteName].Colors.FirstOrDefault(x => x.Name == colorName);

                if (colorFromPalette == null)
                {
                    throw new InvalidOperationException("Could not obtain color from current skin palette");
                }

                return colorFromPalette.Value;
            }
        }

        private class ModernLayoutSerializationContext : LayoutSerializationContext
        {
            internal ModernLayoutSerializationContext(FormLayoutDeserializeHelper layoutDeserializeHelper)
                : base(layoutDeserializeHelper) { }

            protected override void ResetProperty(DeserializeHelper helper, object obj, PropertyDescriptor property, DevExpress.Utils.Serializing.XtraSerializableProperty attr)
            {
                // When a layout file resets TextLocation on a LayoutControlItem, the caption is
                // placed on top instead of at the base default, and the base reset is skipped.
                if (obj is LayoutControlItem itemContainer && property.Name == TEXT_LOCATION_PROPERTY_NAME)
                {
                    itemContainer.TextLocation = DevExpress.Utils.Locations.Top;

                    return;
                }

                base.ResetProperty(helper, obj, property, attr);
            }

            protected override bool CanDeserializeProperty(object obj, PropertyDescriptor prop)
            {
                // These two names are rejected before the base check, so saved values for them are
                // never applied through this context.
                if (prop.Name == "GridTabControlSplitterCollapsed" ||
                    prop.Name == "GridTabControlSplitterPosition")
                {
                    return false;
                }

                return base.CanDeserializeProperty(obj, prop);
            }
        }
    }
}
