/*
 * A check box drawn as a radio button that enables or disables the layout items listed in
 * DependentLayoutItems to match its checked state.
 */
namespace EFTask.Controls
{
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Common.Lang;
    using DevExpress.XtraLayout;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors;

    internal class RadioButton : LangCheckBox
    {
        public LayoutControlItem[] DependentLayoutItems { get; set; }

        /// <summary>
        /// Runs after the base change handling and, outside the designer, sets each dependent
        /// item's Enabled to Checked, so checking turns the items on and unchecking turns them off;
        /// an empty list leaves the layout as it is.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (this.DesignMode)
            {
                return;
            }

            if (this.DependentLayoutItems.IsEmpty())
            {
                return;
            }

            foreach (var layoutItem in this.DependentLayoutItems)
            {
                layoutItem.Enabled = this.Checked;
            }
        }

        protected override void CreateRepositoryItem()
        {
            this.fProperties = new RepositoryItemRadioButton();

            ((RepositoryItemRadioButton)this.fProperties).SetOwnerEdit(this);
        }

        /// <summary>
        /// CheckBox Repository Item That Styles Itself As A RadioButton (subclass of RepositoryItemCheckEdit)
        /// </summary>
        protected class RepositoryItemRadioButton : RepositoryItemCheckEdit
        {
            /// <summary>
            /// Only the check style differs from a plain check edit.
            /// </summary>
            public RepositoryItemRadioButton()
                : base()
            {
                // Set the style
                this.CheckStyle = CheckStyles.Radio;
            }

            public new void SetOwnerEdit(BaseEdit edit)
            {
                base.SetOwnerEdit(edit);
            }
        }
    }
}
