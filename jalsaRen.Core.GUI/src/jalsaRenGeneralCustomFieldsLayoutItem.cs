using DevExpress.XtraLayout;
using jalsaRen.Core.Extensions;
using System.ComponentModel;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Represents special layout item, which should be used for <see cref="jalsaRenGeneralAdditionalFieldsControl"/> control.
    /// </summary>
    public class jalsaRenGeneralCustomFieldsLayoutItem : LayoutControlItem
    {
        #region constants

        internal const string ADDITIONAL_FIELDS_CONTROL_NAME = "jalsaRenGeneralAdditionalFieldsControl";

        #endregion

        #region constants

        private const string HEADER_TEXT_RESOURCE_KEY = "CustomFields";

        #endregion

        #region variables

        private jalsaRenGeneralAdditionalFieldsControl generalCustomFieldsControl;

        #endregion

        /// <summary>
        /// The Description text does not match this property, which controls whether the group
        /// header is shown. It is passed to the control only when the control is created.
        /// </summary>
        [Category("jalsaRen")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Name of the table from which the additional fields are loaded.")]
        public bool ShowGroupHeader { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="jalsaRenGeneralCustomFieldsLayoutItem"/> class.
        /// </summary>
        public jalsaRenGeneralCustomFieldsLayoutItem()
        {
        }

        #region properties

        [DefaultValue(false)]
        [Description("Indicates whether to use transparent background color or not.")]
        public bool UseTransparentBackground { get; set; }

        #endregion

        #region BaseLayoutItem overrides

        /// <summary>
        /// Gets or sets a string used as an item's header in the Customization Form. This property is not browsable in the Visual Studio Properties window.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> value used as an item's header in the Customization Form. The default is <see cref="F:System.String.Empty"/>.
        /// </returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string CustomizationFormText
        {
            get
            {
                // The designer shows the raw resource key. At run time the key is resolved to
                // localized text.
                return DesignMode ? HEADER_TEXT_RESOURCE_KEY : this.GetResourceString(HEADER_TEXT_RESOURCE_KEY);
            }
            set
            {
                // Whatever value is assigned, only the resource key is stored, so restored or
                // user-edited text cannot replace the localized header.
                base.CustomizationFormText = HEADER_TEXT_RESOURCE_KEY;
            }
        }

        /// <summary>
        /// Gets or sets a text value, which is either displayed within the item's header or immediately on the left/top of the item. This property is not browsable in the Visual Studio Properties window.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> value that represents the item's text value. The default is <see cref="F:System.String.Empty"/>; however, when an item is automatically created from an underlying field, this property is set to the value of the underlying field's name.
        /// </returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return DesignMode ? HEADER_TEXT_RESOURCE_KEY : this.GetResourceString(HEADER_TEXT_RESOURCE_KEY);
            }
            set
            {
                // Any assigned text is replaced by the resource key, for the same reason as
                // CustomizationFormText.
                base.Text = HEADER_TEXT_RESOURCE_KEY;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item's text label is visible. This property is not browsable in the Visual Studio Properties window.
        /// </summary>
        /// <returns>
        /// true if an item, used as a container for a control, displays its header within the layout control; false if an item does not display its header (as a text label placed nearby). The default is true.
        /// </returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool TextVisible
        {
            get
            {
                // No need to waste resources for something that is not visible or used.
                return false;
            }

            // Assignments are ignored on purpose, so the label stays hidden even when a layout
            // restore tries to turn it on.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the size of an item's text. This property is not browsable in the Visual Studio Designer.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Drawing.Size"/> value that represents the item's text size.
        /// </returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Size TextSize
        {
            get
            {
                return base.TextSize;
            }

            set
            {
                base.TextSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:System.Windows.Forms.Control"/> to use as contents for a layout item. This property is not browsable in the Visual Studio Properties window.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Windows.Forms.Control"/> object.
        /// </returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Control Control
        {
            get
            {
                return base.Control;
            }

            set
            {
                base.Control = value;
            }
        }

        /// <summary>
        /// Gets or sets a control (usually a layout) instantiating a layout item.
        /// </summary>
        /// <returns>
        /// An <see cref="T:DevExpress.XtraLayout.ILayoutControl"/> implementor instantiating a layout item (the control has been associated with the layout item and contains it).
        /// </returns>
        public override ILayoutControl Owner
        {
            get
            {
                return base.Owner;
            }

            set
            {
                base.Owner = value;

                // In the designer no runtime control is attached, so a new item placed on the
                // design surface stays empty.
                if (DesignMode)
                    return;

                // Attaches the control only when the item joins a layout and has no control yet.
                // An item that is added again therefore keeps its existing control.
                if ((value != null) && (Control == null))
                    ResetControl();
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Creates the additional fields control only once and reuses that same instance on every
        /// later reset, so a reset never rebuilds it. ShowGroupHeader and UseTransparentBackground
        /// are copied only at creation, so changing them afterwards has no effect on an existing
        /// control.
        /// </summary>
        internal void ResetControl()
        {
            if (generalCustomFieldsControl == null)
            {
                generalCustomFieldsControl = new jalsaRenGeneralAdditionalFieldsControl
                {
                    AllowLayoutControlProcessWheelScrollMessages = false,
                    ShowGroupHeader = this.ShowGroupHeader,
                    UseTransparentBackground = this.UseTransparentBackground
                };
            }

            SetControl(generalCustomFieldsControl, true);
        }

        #endregion

        #region event triggers

        /// <summary>
        /// Raises <see cref="E:DevExpress.XtraLayout.LayoutControlItem.RestoringItem"/> event.
        /// </summary>
        protected override void OnItemRestored()
        {
            // Assumes the control was already created, either by the Owner setter or by
            // ResetControl. If neither has run, initialization is skipped.
            generalCustomFieldsControl?.InitializeControls();

            base.OnItemRestored();
        }

        /// <summary>
        /// Raises <see cref="E:DevExpress.XtraLayout.LayoutControlItem.ControlEnter"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnControlEnter(object sender, System.EventArgs e)
        {
        }

        #endregion
    }
}
