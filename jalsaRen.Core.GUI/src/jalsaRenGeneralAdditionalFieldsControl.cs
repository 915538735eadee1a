/*
 * Builds one editor per general additional field inside a layout control and hides this control's
 * host area when there is nothing to show. CreateControls receives the field array: an empty array
 * only hides the host, otherwise the layout control is asked for one item per field and a callback
 * builds each editor through AdditionalFieldsHelper from ItemStore, outlookItemContainer and
 * ResourcesProvider. Hiding works in one of two ways: inside a SplitGroupPanel the owning
 * SplitContainerControl is switched between both panels and Panel1 only, otherwise this control's
 * own layout item is toggled. UpdateParentControlVisibility recomputes that state later from the
 * visibility of the created layout items.
 */
namespace jalsaRen.Core.GUI
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Helpers;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Представляет собой элемент управления, который содержит группу макета пользовательских полей.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenGeneralAdditionalFieldsControl))]
    public class jalsaRenGeneralAdditionalFieldsControl : jalsaRenAdditionalFieldsControl, INotPrintableControl
    {
        /// <summary>
        /// Has no field of its own; reads and writes the layout control's wheel-scroll flag
        /// directly.
        /// </summary>
        [Category("jalsaRen")]
        [DefaultValue(false)]
        [Description("Indicates whether should general additional fields layout control process wheel scroll messages.")]
        public bool AllowLayoutControlProcessWheelScrollMessages
        {
            get { return layoutControl.AllowWheelScrollProcessing; }        
            set { layoutControl.AllowWheelScrollProcessing = value; }
        }

        [DefaultValue(false)]
        [Description("Indicates whether to use transparent background color or not.")]
        public override bool UseTransparentBackground
        {
            get { return layoutControl.OptionsView.EnableTransparentBackColor; }
            set
            {
                // Only a true value is applied: the view stops sharing look and feel with
                // children, transparency is enabled and the root group's back color is set to
                // Transparent and marked as used.
                if (value)
                {
                    layoutControl.OptionsView.ShareLookAndFeelWithChildren = false;
                    layoutControl.OptionsView.EnableTransparentBackColor = true;
                    layoutControl.Root.AppearanceGroup.BackColor = Color.Transparent;
                    layoutControl.Root.AppearanceGroup.Options.UseBackColor = true;
                }
            }
        }

        [DefaultValue(true)]
        public bool ShowGroupHeader
        {
            // The header is shown exactly when the main category key is non-empty; true restores
            // the "CustomFields" key and false clears it to null.
            get { return !string.IsNullOrEmpty(layoutControl.MainCategoryResourceKey); }
            set { layoutControl.MainCategoryResourceKey = value ? "CustomFields" : null; }
        }

        protected override AdditionalFieldsControlType AdditionalFieldsType
        {
            // Tells the base class that this control holds the General kind of additional fields.
            get { return AdditionalFieldsControlType.General; }
        }

        /// <summary>
        /// Инициализирует новый экземпляр объекта jalsaRenAdditionalFieldsControl.
        /// </summary>
        public jalsaRenGeneralAdditionalFieldsControl()
        {
            InitializeComponent();

            Name = nameof(jalsaRenGeneralAdditionalFieldsControl);
            ScaleInnerControls = false;
        }

        /// <summary>
        /// Инициализирует объекты данных управления с указанными дополнительными полями.
        /// </summary>
        /// <param name="additionalFields">
        /// Объекты данных с данными дополнительных полей.
        /// </param>
        protected override void CreateControls(AdditionalFieldItem[] additionalFields)
        {
            // With no fields the host area is hidden and no layout items are created.
            if (additionalFields.IsEmpty())
            {
                SetParentLayoutControlVisibility(false);
                return;
            }

            // The callback is called with a position index into additionalFields, so positions run
            // below additionalFields.Length; each editor is paired with the field's Name in the
            // layout item info.
            layoutControl.CreateControls(additionalFields.Length, position =>
                {
                    AdditionalFieldItem additionalField = additionalFields[position];
                    Control additionalFieldControl = (Control)AdditionalFieldsHelper.CreateAdditionalFieldControl(ItemStore,
                        outlookItemContainer, ResourcesProvider, additionalField);
                    return new LayoutControlItemInfo(additionalFieldControl, additionalField.Name);
                });
        }

        public void UpdateParentControlVisibility()
        {
            // Only LayoutControlItem entries count, and only those with Visibility Always; one
            // such item is enough to keep the host visible.
            bool isVisible = layoutControl.Items.OfType<LayoutControlItem>().Any(x => x.Visibility == LayoutVisibility.Always);
            SetParentLayoutControlVisibility(isVisible);
        }

        private void SetParentLayoutControlVisibility(bool isVisible)
        {
            // Inside a split container the grandparent is cast to SplitContainerControl and shows
            // either both panels or only Panel1.
            if (Parent is SplitGroupPanel)
            {
                ((SplitContainerControl)((SplitGroupPanel)Parent).Parent).PanelVisibility = isVisible
                    ? DevExpress.XtraEditors.SplitPanelVisibility.Both
                    : DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            }
            else
            {
                // A null layout item means the control is not hosted in a layout, so visibility is
                // left unchanged.
                var layoutControlItem = this.GetLayoutControlItem(false);
                if (layoutControlItem == null)
                {
                    return;
                }

                layoutControlItem.Visibility = isVisible ? LayoutVisibility.Always : LayoutVisibility.Never;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // The group caption is reloaded from the "CustomFields" resource each time the control
            // is created, after the base handling.
            lcMainGroup.Text = ResourceManager.GetResourceString("CustomFields");
        }

        /// <summary>
        /// Designer-style setup between BeginInit and EndInit; setting MainCategoryResourceKey here
        /// makes ShowGroupHeader start as true, matching its DefaultValue.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcMainGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.CategorizedLayout = false;
            this.layoutControl.MainCategoryResourceKey = "CustomFields";
            // 
            // lcMainGroup
            // 
            this.lcMainGroup.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Horizontal;
            this.lcMainGroup.Location = new System.Drawing.Point(0, 0);
            // 
            // jalsaRenGeneralAdditionalFieldsControl
            // 
            this.Controls.Add(this.layoutControl);
            this.Name = "jalsaRenGeneralAdditionalFieldsControl";
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lcMainGroup)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
