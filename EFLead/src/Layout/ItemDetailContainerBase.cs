/*
 * Binds a lead's fields to its editors and keeps related data in step with the user's choices.
 * When a customer or contact is chosen, it fills the lead's email, phone and address according to
 * global settings. Before saving, it stores the price and estimated value in the default currency.
 * It offers to copy a currency change onto the project converted from the lead. When the workflow
 * status moves to a completed state, OnWorkflowStatusChanging asks which items to create and keeps
 * the answers in fields, then OnWorkflowStatusChanged calls ConvertLead, which saves, refreshes,
 * converts and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using EFLead.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using DateTimePickerInitValueType = jalsaRen.Core.GUI.DateTimePickerInitValueType;
using ValidatorTypes = jalsaRen.Core.GUI.ValidatorTypes;
using ResourceManager = jalsaRen.Core.GUI.ResourceManager;

namespace EFLead.Layout
{
    public partial class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        /// <summary>
        /// Groups the six address editors so that an address can be copied into them in one call
        /// and checked for content as a whole.
        /// </summary>
        protected readonly AddressControlsWrapper addressControlsWrapper;
        /// <summary>
        /// Links the price and estimated value currency boxes; it is created only in OnAfterLoaded,
        /// once the editors are bound.
        /// </summary>
        private jalsaRenCurrencyBoxFormSynchronizator currencySynchronizator;
        /// <summary>
        /// Backing field for the lazily created GlobalSettingsManager property.
        /// </summary>
        private GlobalSettingsManager globalSettingsManager;
        /// <summary>
        /// Set when the user has confirmed conversion in the dialog. It is read by
        /// ShouldConvertLeadOnSave and OnWorkflowStatusChanged, and cleared whenever conversion is
        /// abandoned.
        /// </summary>
        private bool shouldConvertToProject;
        /// <summary>
        /// Conversion choices copied from the dialog in AskConvertLead and passed to
        /// EFLeadModule.ConvertLead.
        /// </summary>
        private bool createCompany;
        private bool createContact;
        private bool createProject;
        /// <summary>
        /// Set once ConvertLead has run, so that ShouldConvertLeadOnSave stops asking for another
        /// conversion.
        /// </summary>
        private bool leadConverted;
        private System.ComponentModel.IContainer components;
        protected jalsaRenDateEdit deNextStep;
        protected jalsaRenDateEdit deLastActivity;
        protected jalsaRenSingleRelationTextBox srtMarketing;
        protected jalsaRenDateEdit dtpProjectEnd;
        protected jalsaRenNumericBox jalsaRenNBProbability;
        protected jalsaRenCurrencyBox crbPrice;
        protected jalsaRenEnumComboBox cboOrigin;
        protected jalsaRenWorkflowTypeComboBox cboType;
        protected EditableParentContactsTextBox srtCustomer;
        protected EditableChildContactsTextBox srtContactPerson;
        protected jalsaRenNumericBox txtID;
        protected jalsaRenDateEdit dtpReceiveDate;
        protected jalsaRenTextBox txtLeadName;
        protected jalsaRenPhoneBox txtContactPhone;
        protected jalsaRenLinkTextBox txtContactEmail;
        protected EstimatedValueCurrencyBox cbEstimatedValue;
        protected LayoutCheckBox chbEmailOptOut;
        protected jalsaRenMemoEdit txtStreet;
        protected jalsaRenTextBox txtCity;
        protected jalsaRenTextBox txtState;
        protected jalsaRenTextBox txtPostalCode;
        protected jalsaRenEnumComboBox cboCountry;
        protected jalsaRenTextBox txtPoBox;
        protected jalsaRenPhotoBox picPicture;

        public ItemDetailContainerBase()
        {
            InitializeComponent();
            // The wrapper is built after InitializeComponent because it needs the address editors
            // to exist already.
            addressControlsWrapper = new AddressControlsWrapper(txtStreet, txtCity, txtState, txtPostalCode, cboCountry, txtPoBox);
        }

        public override jalsaRenTypeComboBox ItemTypeControl =>
            cboType;

        internal bool IsCustomerFilled =>
            srtCustomer.IsFilled;

        internal bool IsContactFilled =>
            srtContactPerson.IsFilled;

        private WorkflowBusinessObject DataItem =>
            (WorkflowBusinessObject)base.DataItem;

        /// <summary>
        /// Created on first use and then reused for every settings lookup on this panel.
        /// </summary>
        private GlobalSettingsManager GlobalSettingsManager =>
            globalSettingsManager ?? (globalSettingsManager = new GlobalSettingsManager(ItemStore, null));

        protected override void Initialize(IDataItemDetailForm parentForm)
        {
            base.Initialize(parentForm);
            // These handlers are attached here instead of in the constructor because they need the
            // parent form, which is only known at initialization.
            SetControlInitialValue += OnSetControlInitialValue;
            parentForm.ValidateItem += OnValidateItem;
        }

        internal bool ConvertLead()
        {
            // Suspends synchronization while the lead is saved, converted and the form closed.
            using (new jalsaRen.Core.SynchronizationSuspender())
            {
                var result = true;
                jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
                {
                    // Cleared before saving, so ShouldConvertLeadOnSave returns false while this
                    // save runs and the save does not trigger conversion again.
                    shouldConvertToProject = false;
                    if (!ParentItemDetailForm.SaveItem(false, true, true))
                    {
                        result = false;
                        return;
                    }

                    if (!ParentItemDetailForm.RefreshForm(false, false, false))
                    {
                        result = false;
                        return;
                    }

                    // Runs only after a successful save and refresh, so the conversion works on
                    // the stored state of the lead.
                    EFLeadModule.ConvertLead(createProject, createCompany, createContact, ItemStore, DataItem, srtContactPerson.CustomTextColumn, srtCustomer.CustomTextColumn);

                    leadConverted = true;

                    // close the detail
                    ParentItemDetailForm.Close();
                });
                if (!result)
                {
                    // On a failed save or refresh the flag is restored, so the next save or status
                    // change tries the conversion again.
                    shouldConvertToProject = true;
                }

                return result;
            }
        }

        /// <summary>
        /// Tells the caller whether a save should turn into a lead conversion; true only between
        /// confirming the dialog and completing the conversion.
        /// </summary>
        internal bool ShouldConvertLeadOnSave()
        {
            // we are opening item again here (e.g. stays opened because some validation in Save did not pass and SaveItem return false), then return default behavior (to avoid loop recursion)
            if (leadConverted)
            {
                return false;
            }

            return shouldConvertToProject;
        }

        /// <summary>
        /// For a new item, applies the initial currency to both currency boxes, so that price and
        /// estimated value start in the same currency.
        /// </summary>
        private void OnSetControlInitialValue(object sender, SetControlInitialValueEventArgs e)
        {
            if (ParentItemDetailForm.IsNewItem && e.FieldName == "CurrencyEn" && e.Value != null)
            {
                crbPrice.SelectedCurrencyKey = (Guid?)e.Value;
                cbEstimatedValue.SelectedCurrencyKey = (Guid?)e.Value;
            }
        }

        protected override void OnAfterLoaded(IDataItemDetailForm detailForm, FormEventArgs e)
        {
            base.OnAfterLoaded(detailForm, e);
            // Hooked after loading so that setting the status while controls load does not start a
            // conversion.
            ParentItemDetailForm.WorkflowView.EditValueChanging += OnWorkflowStatusChanging;
            ParentItemDetailForm.WorkflowView.EditValueChanged += OnWorkflowStatusChanged;
            currencySynchronizator = new jalsaRenCurrencyBoxFormSynchronizator(crbPrice, cbEstimatedValue);
        }

        /// <summary>
        /// Before a saved lead is validated with a changed currency, offers to apply that currency
        /// to the project converted from it. This happens only when carts prices are summarized on
        /// projects.
        /// </summary>
        private void OnValidateItem(object sender, OutlookFormValidationEventArgs e)
        {
            var formInterface = sender as IDataItemDetailForm;
            if (!(sender is IDataItemDetailForm))
            {
                throw new InvalidOperationException();
            }

            // New leads have no converted project, and an unchanged currency needs nothing copied;
            // both cases leave validation untouched.
            if (formInterface.IsNewItem || !IsCurrencyChanged(out var currencyGuid))
            {
                return;
            }

            var project = EFLeadModule.GetProjectConvertedFromLead(ItemStore, DataItem);
            if (project == null)
            {
                return;
            }

            if (!GlobalSettingsManager.SumarizeCartsPricesOnProjects)
            {
                return;
            }

            if (MessageBoxHelper.Ask(this.GetResourceString("AskToChangeRelatedProjectCurrency")) != DialogResult.Yes)
            {
                // If the user declines, the event is marked handled and the project keeps its
                // currency.
                e.Handled = true;
                return;
            }

            if (project.FolderName != "Projects")
            {
                throw new InvalidOperationException($"'{project.FolderName}' is unexpected folder name of item related to lead with 'PROJECT_ORIGIN' relation");
            }

            var controlPermissions = new ControlPermissions(ItemStore);
            if (!controlPermissions.IsFieldEditable(project, "CurrencyEn", false))
            {
                // Without edit rights on the project's currency field, validation reports an error
                // instead of saving the project.
                e.SetErrorMessage(ResourceManager.GetResourceString("INSUFFICIENT_PERMISSIONS_FOR_ACTION"));
                return;
            }

            // The project is saved here directly, separately from the lead's own save.
            project.SetGuid("CurrencyEn", currencyGuid);
            project.Save(ItemStore);
        }

        /// <summary>
        /// Computes the default-currency copies of price and estimated value. The base save logic
        /// runs only if the conversion did not cancel the save.
        /// </summary>
        protected override void OnBeforeSave(IDataItemDetailForm detailForm, System.ComponentModel.CancelEventArgs e)
        {
            Action<CurrencyExchangeRateHelper> action = currencyHelper =>
            {
                // With no price filled there is no currency to convert from, so both
                // default-currency fields keep their previous values.
                if (!crbPrice.IsFilled)
                {
                    return;
                }

                var currentCurrencyGuid = crbPrice.SelectedCurrencyKey.Value;
                var price = (decimal?)((OutlookItem)DataItem)["Price"];
                // PriceChanged falls back to the current time when the lead has no value there, so
                // the current rate is used.
                var priceChanged = DataItem.GetDateTime("PriceChanged", DateTime.Now).Value;
                DataItem.SetDecimal("PriceDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(price, currentCurrencyGuid, priceChanged));

                var estimatedValue = (decimal?)((OutlookItem)DataItem)["EstimatedValue"];
                // Estimated value uses the price's currency and date because both boxes are bound
                // to the same CurrencyEn field.
                DataItem.SetDecimal("EstimatedValueDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(estimatedValue, currentCurrencyGuid, priceChanged));
            };

            var currencyBoxErrorHelper = new CurrencyConvertErrorHelper(ParentForm, ItemStore);
            // NotifyOnError runs the conversion and may set e.Cancel; the check below stops before
            // the base save when it does.
            currencyBoxErrorHelper.NotifyOnError(e, action);

            if (e.Cancel)
            {
                return;
            }

            base.OnBeforeSave(detailForm, e);
        }

        protected override void OnNewRelatedItemCreated(IDataItemDetailForm detailForm, LinkEventArgs args)
        {
            base.OnNewRelatedItemCreated(detailForm, args);
            // If the item was already saved before the control value was set, nothing is filled
            // here.
            if (ParentItemDetailForm.DataItemCreated)
            {
                // DataItemCreated is true if item was saved before setting the control value, MSF-2013
                return;
            }

            // The parent item's folder decides whether company or contact data are copied into the
            // lead.
            switch (args.ParentItemDataProvider.FolderName)
            {
                case "Companies":
                    FillCompanyInfo(args.ParentItemDataProvider.ItemGuid, null);
                    break;

                case "Contacts":
                    FillContactInfo(args.ParentItemDataProvider.ItemGuid, null);
                    break;
            }

            // Afterwards the selected customer and contact refill the data; a selection typed as
            // free text has no item to load and is skipped.
            if (srtCustomer.IsFilled && !srtCustomer.IsUnboundItemSelected)
            {
                FillCompanyInfo(srtCustomer.SelectedItemGuid, null);
            }

            if (srtContactPerson.IsFilled && !srtContactPerson.IsUnboundItemSelected)
            {
                FillContactInfo(srtContactPerson.SelectedItemGuid, null);
            }
        }

        /// <summary>
        /// Returns false, after warning, only when the contact is typed as free text and its email
        /// matches an existing contact; a selected contact always passes.
        /// </summary>
        internal bool CheckContactDuplicity()
        {
            if (!srtContactPerson.IsUnboundItemSelected)
            {
                return true;
            }

            var contactsHelper = new ContactsHelper(ItemStore);

            if (!contactsHelper.IsContactDuplicate(txtContactEmail.Text, string.Empty, string.Empty, out var duplicityInfo, out _))
            {
                return true;
            }

            MessageBoxHelper.Warn(string.Format(StaticCachedResourceStringManager.GetResourceString(typeof(EFLeadForm).Assembly, "DUPLICITY_CONTACT_FOUND"), duplicityInfo));
            return false;
        }

        /// <summary>
        /// Copies address data from the given company. With a previous company but no current one,
        /// the fields are cleared; for example (null, oldGuid) resets the address from an empty
        /// company, while (null, null) returns without changes.
        /// </summary>
        internal void FillCompanyInfo(Guid? companyGuid, Guid? previousCompanyGuid)
        {
            OutlookItem company = null;
            if (companyGuid != null)
            {
                company = ItemStore.LoadItem((Guid)companyGuid, "Companies");
            }

            if (company == null && previousCompanyGuid == null)
            {
                return;
            }

            ResetCompanyInfoValues(company);
        }

        /// <summary>
        /// Same rule as FillCompanyInfo, but for the contact person's email, phone and address.
        /// </summary>
        internal void FillContactInfo(Guid? contactGuid, Guid? previousContactGuid)
        {
            OutlookItem contactPerson = null;
            if (contactGuid != null)
            {
                contactPerson = ItemStore.LoadItem((Guid)contactGuid, "Contacts");
            }

            if (contactPerson == null && previousContactGuid == null)
            {
                return; // we don't have to reset values (this occurs on "FillContactInfo(null, null)")
            }

            ResetContactInfoValues(contactPerson);
        }

        private void ResetCompanyInfoValues(OutlookItem company = null)
        {
            var leadsAddressSource = GlobalSettingsManager.LeadsAddressSource;

            // Company data fill the address only when lead addresses are configured to come from
            // the customer.
            if (leadsAddressSource != AddressSource.Customer)
            {
                return;
            }

            var copyFromAddress = GlobalSettingsManager.LeadsAddressTypeToCopyFromCustomer;

            CopyAddressFromCustomer(company, copyFromAddress);

            // if the copyFromAddress is billing && is empty => copy address from main (see ticket: MSF-3845)
            if (company != null && copyFromAddress == AddressType.Invoice && !addressControlsWrapper.IsFilled)
            {
                CopyAddressFromCustomer(company, AddressType.Postal);
            }
        }

        private void ResetContactInfoValues(OutlookItem contact = null)
        {
            // Email and phone follow the contact whatever the address source, and are cleared when
            // no contact is given.
            txtContactEmail.Text = contact == null ? null : ContactsHelper.GetMailFromContact(contact);
            txtContactPhone.Text = contact == null ? null : ContactsHelper.GetPhoneFromContact(contact);
            if (GlobalSettingsManager.LeadsAddressSource != AddressSource.ContactPerson)
            {
                return;
            }

            // An empty contact item is used when none is given, so the address fields are cleared
            // instead of left stale.
            addressControlsWrapper.CopyAddressFrom(contact ?? new OutlookItem("Contacts"), "BusinessAddress", false);
        }

        private void CopyAddressFromCustomer(OutlookItem company, AddressType addressType)
        {
            // The company stores its addresses in numbered fields; an address type with value 0
            // maps to "Address1", 1 to "Address2", and so on.
            var addressNumber = (int)addressType + 1;
            addressControlsWrapper.CopyAddressFrom(company ?? new OutlookItem("Companies"), string.Format("Address{0}", addressNumber), false);
        }

        /// <summary>
        /// Compares the currency selected in the price box with the one stored on the saved lead.
        /// If the saved lead cannot be loaded, any selected currency counts as a change.
        /// </summary>
        private bool IsCurrencyChanged(out Guid? curentCurrencyGuid)
        {
            curentCurrencyGuid = crbPrice.SelectedCurrencyKey;

            var item = ItemStore.LoadItem(DataItem);
            if (item == null)
            {
                return curentCurrencyGuid != null;
            }

            var itemCurrencyGuid = item.GetGuid("CurrencyEn");

            return itemCurrencyGuid != curentCurrencyGuid;
        }

        /// <summary>
        /// Returns whether the status change may go ahead; it is false when conversion is not
        /// allowed, when the HID is empty, or when the dialog is cancelled.
        /// </summary>
        private bool AskConvertLead(Guid leadType, Guid? currentState)
        {
            if (!EFLeadModule.IsConvertToProjectAllowed(ItemStore, DataItem, leadType, currentState))
            {
                return false;
            }

            var leadItem = ItemStore.LoadItem(DataItem);
            if (!EFLeadModule.IsHIDFieldFilled(leadItem))
            {
                return false;
            }

            // When a project already exists, no dialog is shown and the change is allowed without
            // setting the conversion flag.
            if (!EFLeadModule.ProjectAlreadyExists(ItemStore, leadItem))
            {
                using (var dialog = new ConvertDialog(ItemStore, FormManager, this))
                {
                    if (DialogHelper.ShowDialog(dialog, this) != DialogResult.OK)
                    {
                        return false;
                    }

                    // The flag and the choices are stored here and used later by
                    // OnWorkflowStatusChanged through ConvertLead.
                    shouldConvertToProject = true;

                    createCompany = dialog.CreateCompany;
                    createContact = dialog.CreateContact;
                    createProject = dialog.CreateProject;
                }
            }

            return true;
        }

        private void OnCustomerEditValueChangedByUser(object sender, ChangedEventArgs e)
        {
            FillCompanyInfo(srtCustomer.SelectedItemGuid, (Guid?)e.PreviousValue);
        }

        private void OnContactPersonEditValueChangedByUser(object sender, ChangedEventArgs e)
        {
            FillContactInfo(srtContactPerson.SelectedItemGuid, (Guid?)e.PreviousValue);
        }

        private void OnProbabilityEditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // The probability is a fraction shown as a percentage (a converted lead gets 1):
            // values outside 0 to 100 % are refused.
            if (e.NewValue != null && e.NewValue != DBNull.Value)
            {
                decimal probability = Convert.ToDecimal(e.NewValue);
                // For example 0.5 (50 %) is kept, while 1.2 (120 %) or -0.1 cancels the edit.
                e.Cancel = probability < 0 || probability > 1;
            }
        }

        private void OnWorkflowStatusChanging(object sender, WorkflowChangingEventArgs e)
        {
            // While the controls are loading, setting the status is not a user change and must not
            // start a conversion.
            if (ParentItemDetailForm.IsLoadingControls)
            {
                return; // OnFormLoaded invoke this (so the item wasn't created yet)
            }

            var newTypeGuid = (Guid?)e.NewValue;
            if (newTypeGuid == null)
            {
                return;
            }

            // Choosing the status the lead already has is not a change and is ignored.
            var leadState = DataItem.CurrentStatusGuid;
            if (leadState != null && leadState == newTypeGuid)
            {
                return; // not changed
            }

            var leadType = (Guid?)ItemTypeControl.SelectedKey;
            if (leadType == null)
            {
                return;
            }

            // Only a move into a completed state of this lead type leads to a duplicate check and
            // the conversion dialog.
            if (!new LeadsHelper(ItemStore).IsLeadsCompletedState((Guid)leadType, (Guid)newTypeGuid))
            {
                return;
            }

            if (!CheckContactDuplicity())
            {
                e.Cancel = true;
                return;
            }

            // Cancelling keeps the previous status when the dialog is declined or conversion is
            // not allowed.
            e.Cancel = !AskConvertLead((Guid)ItemTypeControl.EditValue, leadState);
        }

        /// <summary>
        /// Runs the conversion confirmed in OnWorkflowStatusChanging once the new status is
        /// actually applied.
        /// </summary>
        private void OnWorkflowStatusChanged(object sender, EventArgs e)
        {
            if (!shouldConvertToProject)
            {
                return;
            }

            var workflowView = (IWorkflowView)sender;

            var itemControlSelectedKey = ItemTypeControl.SelectedKey;
            // The completed state is checked again on the applied value; if it no longer holds,
            // the pending conversion is dropped.
            if (workflowView.EditValue == null
                || itemControlSelectedKey == null
                || !new LeadsHelper(ItemStore).IsLeadsCompletedState((Guid)itemControlSelectedKey, (Guid)workflowView.EditValue))
            {
                shouldConvertToProject = false;
                return;
            }

            ConvertLead();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the editors and binds each to its lead field through Field. Each Properties
        /// block is wrapped in a BeginInit and EndInit pair while its settings are applied. The
        /// estimated value box is linked to the price box and to the probability box, and the
        /// customer and contact boxes are linked as parent and child.
        /// </summary>
        private void InitializeComponent()
        {
            deNextStep = new jalsaRenDateEdit();
            deLastActivity = new jalsaRenDateEdit();
            srtMarketing = new jalsaRenSingleRelationTextBox();
            dtpProjectEnd = new jalsaRenDateEdit();
            jalsaRenNBProbability = new jalsaRenNumericBox();
            crbPrice = new jalsaRenCurrencyBox();
            cboOrigin = new jalsaRenEnumComboBox();
            cboType = new jalsaRenWorkflowTypeComboBox();
            srtCustomer = new EditableParentContactsTextBox();
            srtContactPerson = new EditableChildContactsTextBox();
            txtID = new jalsaRenNumericBox();
            dtpReceiveDate = new jalsaRenDateEdit();
            txtLeadName = new jalsaRenTextBox();
            txtContactPhone = new jalsaRenPhoneBox();
            txtContactEmail = new jalsaRenLinkTextBox();
            cbEstimatedValue = new EstimatedValueCurrencyBox();
            chbEmailOptOut = new LayoutCheckBox();
            txtStreet = new jalsaRenMemoEdit();
            txtCity = new jalsaRenTextBox();
            txtState = new jalsaRenTextBox();
            txtPostalCode = new jalsaRenTextBox();
            cboCountry = new jalsaRenEnumComboBox();
            txtPoBox = new jalsaRenTextBox();
            picPicture = new jalsaRenPhotoBox();
            ((System.ComponentModel.ISupportInitialize)deNextStep.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deNextStep.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deLastActivity.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deLastActivity.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpProjectEnd.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpProjectEnd.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)jalsaRenNBProbability.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtID.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpReceiveDate.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpReceiveDate.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtLeadName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtContactEmail.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chbEmailOptOut.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtStreet.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtCity.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtState.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPostalCode.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPoBox.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picPicture.Properties).BeginInit();
            SuspendLayout();
            // 
            // deNextStep
            // 
            deNextStep.EditValue = null;
            deNextStep.Field = "NextStep";
            deNextStep.Location = new System.Drawing.Point(95, 152);
            deNextStep.MinimumSize = new System.Drawing.Size(80, 20);
            deNextStep.Name = "deNextStep";
            deNextStep.Properties.AllowMouseWheel = false;
            deNextStep.Properties.Appearance.Options.UseTextOptions = true;
            deNextStep.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            deNextStep.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) });
            deNextStep.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            deNextStep.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
            deNextStep.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            deNextStep.Properties.ReadOnly = true;
            deNextStep.Properties.ShowWeekNumbers = true;
            deNextStep.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            deNextStep.Size = new System.Drawing.Size(229, 20);
            deNextStep.TabIndex = 40;
            // 
            // deLastActivity
            // 
            deLastActivity.EditValue = null;
            deLastActivity.Field = "LastActivity";
            deLastActivity.Location = new System.Drawing.Point(95, 152);
            deLastActivity.MinimumSize = new System.Drawing.Size(80, 20);
            deLastActivity.Name = "deLastActivity";
            deLastActivity.Properties.AllowMouseWheel = false;
            deLastActivity.Properties.Appearance.Options.UseTextOptions = true;
            deLastActivity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            deLastActivity.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) });
            deLastActivity.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            deLastActivity.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
            deLastActivity.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            deLastActivity.Properties.ReadOnly = true;
            deLastActivity.Properties.ShowWeekNumbers = true;
            deLastActivity.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            deLastActivity.Size = new System.Drawing.Size(229, 20);
            deLastActivity.TabIndex = 39;
            // 
            // srtMarketing
            // 
            srtMarketing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            srtMarketing.DataFilter = "[Marketing].[ItemID] IN (SELECT [ItemID] FROM [vw_Marketing])";
            srtMarketing.LayoutFolderName = "Leads";
            srtMarketing.LayoutKey = "MarketingField";
            srtMarketing.Location = new System.Drawing.Point(656, 155);
            srtMarketing.MinimumSize = new System.Drawing.Size(160, 20);
            srtMarketing.Name = "srtMarketing";
            srtMarketing.PermissionKey = "Marketing";
            srtMarketing.RelationType = "MARKETING";
            srtMarketing.Size = new System.Drawing.Size(181, 20);
            srtMarketing.TabIndex = 15;
            srtMarketing.TableName = "Marketing";
            srtMarketing.TooTipTranslate = "MarketingField";
            // 
            // dtpProjectEnd
            // 
            dtpProjectEnd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dtpProjectEnd.EditValue = null;
            dtpProjectEnd.Field = "EstimatedEnd";
            dtpProjectEnd.Location = new System.Drawing.Point(656, 59);
            dtpProjectEnd.MinimumSize = new System.Drawing.Size(80, 20);
            dtpProjectEnd.Name = "dtpProjectEnd";
            dtpProjectEnd.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            dtpProjectEnd.Properties.Appearance.Options.UseTextOptions = true;
            dtpProjectEnd.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            dtpProjectEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dtpProjectEnd.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            dtpProjectEnd.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
            dtpProjectEnd.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            dtpProjectEnd.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            dtpProjectEnd.Size = new System.Drawing.Size(181, 20);
            dtpProjectEnd.TabIndex = 12;
            // 
            // jalsaRenNBProbability
            // 
            jalsaRenNBProbability.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            jalsaRenNBProbability.Field = "Probability";
            jalsaRenNBProbability.Location = new System.Drawing.Point(656, 83);
            jalsaRenNBProbability.MinimumSize = new System.Drawing.Size(60, 20);
            jalsaRenNBProbability.Name = "jalsaRenNBProbability";
            jalsaRenNBProbability.Properties.Appearance.Options.UseTextOptions = true;
            jalsaRenNBProbability.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            jalsaRenNBProbability.Properties.Mask.UseMaskAsDisplayFormat = true;
            jalsaRenNBProbability.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            jalsaRenNBProbability.Properties.MaskSettings.Set("mask", "###,##0.0# %");
            jalsaRenNBProbability.Size = new System.Drawing.Size(181, 20);
            jalsaRenNBProbability.TabIndex = 13;
            jalsaRenNBProbability.ValidatorType = ValidatorTypes.Int;
            jalsaRenNBProbability.EditValueChanging += OnProbabilityEditValueChanging;
            // 
            // crbPrice
            // 
            crbPrice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            crbPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            crbPrice.Appearance.Options.UseBackColor = true;
            crbPrice.CurrencyField = "CurrencyEn";
            crbPrice.EmptyCurrencyTypeAllowed = false;
            crbPrice.Field = "Price";
            crbPrice.Location = new System.Drawing.Point(656, 35);
            crbPrice.Margin = new Padding(0);
            crbPrice.Name = "crbPrice";
            crbPrice.Size = new System.Drawing.Size(181, 20);
            crbPrice.TabIndex = 11;
            crbPrice.TrackDateChanged = true;
            // 
            // cboOrigin
            // 
            cboOrigin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cboOrigin.EnumType = "LeadOrigin";
            cboOrigin.Field = "LeadOriginEn";
            cboOrigin.Location = new System.Drawing.Point(656, 131);
            cboOrigin.MinimumSize = new System.Drawing.Size(60, 20);
            cboOrigin.Name = "cboOrigin";
            cboOrigin.Size = new System.Drawing.Size(181, 20);
            cboOrigin.TabIndex = 14;
            // 
            // cboType
            // 
            cboType.EmptyValueAllowed = false;
            cboType.EnumType = "LeadType";
            cboType.Field = "TypeEn";
            cboType.Location = new System.Drawing.Point(656, 107);
            cboType.MinimumSize = new System.Drawing.Size(60, 20);
            cboType.Name = "cboType";
            cboType.Size = new System.Drawing.Size(181, 20);
            cboType.TabIndex = 5;
            // 
            // srtCustomer
            // 
            srtCustomer.ChildRelationTextBox = srtContactPerson;
            srtCustomer.CustomTextColumn = "Customer";
            srtCustomer.DisplayMember = "CompanyName";
            srtCustomer.LayoutFolderName = "Leads";
            srtCustomer.LayoutKey = "Customer";
            srtCustomer.Location = new System.Drawing.Point(95, 83);
            srtCustomer.MinimumSize = new System.Drawing.Size(160, 20);
            srtCustomer.Name = "srtCustomer";
            srtCustomer.PermissionKey = "Customer";
            srtCustomer.RelationType = "CUSTOMER";
            srtCustomer.Size = new System.Drawing.Size(235, 20);
            srtCustomer.TabIndex = 3;
            srtCustomer.TableName = "Companies";
            srtCustomer.TooTipTranslate = "Customer";
            srtCustomer.EditValueChangedByUser += OnCustomerEditValueChangedByUser;
            // 
            // srtContactPerson
            // 
            srtContactPerson.CustomTextColumn = "ContactPerson";
            srtContactPerson.LayoutFolderName = "Leads";
            srtContactPerson.LayoutKey = "ContactPerson";
            srtContactPerson.Location = new System.Drawing.Point(95, 107);
            srtContactPerson.MinimumSize = new System.Drawing.Size(160, 20);
            srtContactPerson.Name = "srtContactPerson";
            srtContactPerson.ParentRelationTextBox = srtCustomer;
            srtContactPerson.PermissionKey = "ContactPerson";
            srtContactPerson.RelationType = "CONTACTPERSON";
            srtContactPerson.Size = new System.Drawing.Size(235, 20);
            srtContactPerson.TabIndex = 4;
            srtContactPerson.TableName = "Contacts";
            srtContactPerson.TooTipTranslate = "ContactPerson";
            srtContactPerson.EditValueChangedByUser += OnContactPersonEditValueChangedByUser;
            // 
            // txtID
            // 
            txtID.Field = "HID";
            txtID.Location = new System.Drawing.Point(95, 59);
            txtID.MinimumSize = new System.Drawing.Size(60, 20);
            txtID.Name = "txtID";
            txtID.Properties.Appearance.Options.UseTextOptions = true;
            txtID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            txtID.Properties.Mask.UseMaskAsDisplayFormat = true;
            txtID.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            txtID.Properties.MaskSettings.Set("mask", "d");
            txtID.Properties.MaxLength = 256;
            txtID.Properties.ReadOnly = true;
            txtID.Size = new System.Drawing.Size(60, 20);
            txtID.TabIndex = 1;
            txtID.ValidatorType = ValidatorTypes.Int;
            // 
            // dtpReceiveDate
            // 
            dtpReceiveDate.EditValue = null;
            dtpReceiveDate.Field = "ReceiveDate";
            dtpReceiveDate.InitValue = DateTimePickerInitValueType.CurrentDate;
            dtpReceiveDate.Location = new System.Drawing.Point(250, 59);
            dtpReceiveDate.MinimumSize = new System.Drawing.Size(80, 20);
            dtpReceiveDate.Name = "dtpReceiveDate";
            dtpReceiveDate.Properties.Appearance.Options.UseTextOptions = true;
            dtpReceiveDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            dtpReceiveDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dtpReceiveDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            dtpReceiveDate.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
            dtpReceiveDate.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            dtpReceiveDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            dtpReceiveDate.Size = new System.Drawing.Size(80, 20);
            dtpReceiveDate.TabIndex = 2;
            // 
            // txtLeadName
            // 
            txtLeadName.EditValue = "";
            txtLeadName.Field = "FileAs";
            txtLeadName.Location = new System.Drawing.Point(95, 35);
            txtLeadName.MinimumSize = new System.Drawing.Size(60, 20);
            txtLeadName.Name = "txtLeadName";
            txtLeadName.Properties.MaxLength = 256;
            txtLeadName.Size = new System.Drawing.Size(235, 20);
            txtLeadName.TabIndex = 0;
            // 
            // txtContactPhone
            // 
            txtContactPhone.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtContactPhone.EditValue = "";
            txtContactPhone.Field = "Phone";
            txtContactPhone.Location = new System.Drawing.Point(95, 155);
            txtContactPhone.MinimumSize = new System.Drawing.Size(80, 20);
            txtContactPhone.Name = "txtContactPhone";
            txtContactPhone.ReadOnly = false;
            txtContactPhone.Size = new System.Drawing.Size(235, 20);
            txtContactPhone.TabIndex = 7;
            txtContactPhone.UseTransparentBackground = true;
            // 
            // txtContactEmail
            // 
            txtContactEmail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtContactEmail.Cursor = Cursors.IBeam;
            txtContactEmail.EditValue = "";
            txtContactEmail.Field = "Email";
            txtContactEmail.LinkType = LinkTypes.Email;
            txtContactEmail.Location = new System.Drawing.Point(95, 131);
            txtContactEmail.MinimumSize = new System.Drawing.Size(60, 20);
            txtContactEmail.Name = "txtContactEmail";
            txtContactEmail.Properties.MaxLength = 256;
            txtContactEmail.Properties.Name = "fProperties";
            txtContactEmail.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            txtContactEmail.Size = new System.Drawing.Size(235, 20);
            txtContactEmail.TabIndex = 6;
            // 
            // cbEstimatedValue
            // 
            cbEstimatedValue.CurrencyField = "CurrencyEn";
            cbEstimatedValue.EmptyCurrencyTypeAllowed = false;
            cbEstimatedValue.EstimatedRevenueCurrencyBox = crbPrice;
            cbEstimatedValue.Field = "EstimatedValue";
            cbEstimatedValue.Location = new System.Drawing.Point(704, 152);
            cbEstimatedValue.Name = "cbEstimatedValue";
            cbEstimatedValue.ProbabilityNumericBox = jalsaRenNBProbability;
            cbEstimatedValue.ReadOnly = CurrencyBoxReadOnlyType.Whole;
            cbEstimatedValue.Size = new System.Drawing.Size(189, 20);
            cbEstimatedValue.TabIndex = 41;
            cbEstimatedValue.TrackDateChanged = false;
            // 
            // chbEmailOptOut
            // 
            chbEmailOptOut.Field = "EmailOptOut";
            chbEmailOptOut.Location = new System.Drawing.Point(733, 152);
            chbEmailOptOut.Name = "chbEmailOptOut";
            chbEmailOptOut.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            chbEmailOptOut.Properties.AppearanceDisabled.Options.UseForeColor = true;
            chbEmailOptOut.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            chbEmailOptOut.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            chbEmailOptOut.Properties.Caption = "";
            chbEmailOptOut.Size = new System.Drawing.Size(15, 20);
            chbEmailOptOut.TabIndex = 42;
            // 
            // txtStreet
            // 
            txtStreet.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtStreet.EditValue = "";
            txtStreet.Field = "Street";
            txtStreet.Location = new System.Drawing.Point(407, 35);
            txtStreet.MinimumSize = new System.Drawing.Size(60, 40);
            txtStreet.Name = "txtStreet";
            txtStreet.Properties.AllowMouseWheel = false;
            txtStreet.Properties.MaxLength = 256;
            txtStreet.Properties.ScrollBars = ScrollBars.None;
            txtStreet.Size = new System.Drawing.Size(142, 40);
            txtStreet.TabIndex = 0;
            // 
            // txtCity
            // 
            txtCity.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtCity.EditValue = "";
            txtCity.Field = "City";
            txtCity.Location = new System.Drawing.Point(407, 79);
            txtCity.MinimumSize = new System.Drawing.Size(60, 20);
            txtCity.Name = "txtCity";
            txtCity.Properties.AllowMouseWheel = false;
            txtCity.Properties.MaxLength = 256;
            txtCity.Size = new System.Drawing.Size(142, 20);
            txtCity.TabIndex = 1;
            // 
            // txtState
            // 
            txtState.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtState.EditValue = "";
            txtState.Field = "State";
            txtState.Location = new System.Drawing.Point(407, 103);
            txtState.MinimumSize = new System.Drawing.Size(60, 20);
            txtState.Name = "txtState";
            txtState.Properties.AllowMouseWheel = false;
            txtState.Properties.MaxLength = 256;
            txtState.Size = new System.Drawing.Size(142, 20);
            txtState.TabIndex = 2;
            // 
            // txtPostalCode
            // 
            txtPostalCode.EditValue = "";
            txtPostalCode.Field = "Zip";
            txtPostalCode.Location = new System.Drawing.Point(407, 127);
            txtPostalCode.MinimumSize = new System.Drawing.Size(60, 20);
            txtPostalCode.Name = "txtPostalCode";
            txtPostalCode.Properties.AllowMouseWheel = false;
            txtPostalCode.Properties.MaxLength = 256;
            txtPostalCode.Size = new System.Drawing.Size(60, 20);
            txtPostalCode.TabIndex = 3;
            // 
            // cboCountry
            // 
            cboCountry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cboCountry.EnumType = "CountryCode";
            cboCountry.Field = "CountryEn";
            cboCountry.Location = new System.Drawing.Point(407, 151);
            cboCountry.MinimumSize = new System.Drawing.Size(60, 20);
            cboCountry.Name = "cboCountry";
            cboCountry.Size = new System.Drawing.Size(142, 20);
            cboCountry.TabIndex = 4;
            // 
            // txtPoBox
            // 
            txtPoBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPoBox.EditValue = "";
            txtPoBox.Field = "POBox";
            txtPoBox.Location = new System.Drawing.Point(407, 175);
            txtPoBox.MinimumSize = new System.Drawing.Size(60, 20);
            txtPoBox.Name = "txtPoBox";
            txtPoBox.Properties.AllowMouseWheel = false;
            txtPoBox.Properties.MaxLength = 256;
            txtPoBox.Size = new System.Drawing.Size(142, 20);
            txtPoBox.TabIndex = 5;
            // 
            // picPicture
            // 
            picPicture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
            picPicture.Field = "Picture";
            picPicture.Location = new System.Drawing.Point(0, 0);
            picPicture.Name = "picPicture";
            picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            picPicture.Properties.Appearance.Options.UseBackColor = true;
            picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picPicture.Properties.NullText = " ";
            picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            picPicture.Size = new System.Drawing.Size(100, 96);
            picPicture.TabIndex = 1;
            // 
            // ItemDetailContainerBase
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)deNextStep.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deNextStep.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deLastActivity.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deLastActivity.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpProjectEnd.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpProjectEnd.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)jalsaRenNBProbability.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtID.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpReceiveDate.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpReceiveDate.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtLeadName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtContactEmail.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chbEmailOptOut.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtStreet.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtCity.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtState.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPostalCode.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPoBox.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)picPicture.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
