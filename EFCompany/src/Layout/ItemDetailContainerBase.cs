/*
 * Backs the detail panel of a company record: it binds the editors to record fields, fills a
 * yearly revenue figure, fills company data from a tax register, and loads a logo for Czech or
 * Slovak VAT numbers. Pressing Enter in the name, identification or VAT box starts a register
 * lookup by that field. The lookup picks one result, asking the user if several come back, and
 * asks before overwriting address data already typed. Changing the VAT number starts a background
 * logo download when the picture is empty. Before saving, the record's FileAs is set from the
 * company name, and the save is cancelled if the company duplicates an existing one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using EFCompany.Helpers;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.FormsCommon.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Api.Ares;
using EFCompany.Controls;
using BackgroundWorker = jalsaRen.Core.Threading.BackgroundWorker;
using Design = jalsaRen.Core.GUI.Common.Design;
using ValidatorTypes = jalsaRen.Core.GUI.ValidatorTypes;

namespace EFCompany.Layout
{
    /// <summary>
    /// Detail container for company items, layered on the core item detail container whose hooks
    /// (initial values, before save, related item creation) it overrides.
    /// </summary>
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        #region Static members

        /// <summary>
        /// Separators stripped from identification and VAT numbers by GetParsedTaxNumber before
        /// they are used as search keys.
        /// </summary>
        private static readonly char[] _ignoredTaxNumberCharacters = new[] { ' ', '-', '.' }; 

        /// <summary>
        /// Records which single field started a register lookup; None means the lookup used every
        /// filled field at once.
        /// </summary>
        internal enum SearchByField { None, VatNumber, IdentificationNumber, CompanyName }

        #endregion

        #region Windows Form Designer generated fields

        /// <summary>
        /// Designer component container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected jalsaRen.Core.GUI.jalsaRenDateEdit deNextStep;
        protected jalsaRen.Core.GUI.jalsaRenDateEdit deLastActivity;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtMailingListOther;
        /// <summary>
        /// Holds the years returned for this company; its selection drives the revenue shown in
        /// nbxOurRevenue.
        /// </summary>
        protected DevExpress.XtraEditors.ComboBoxEdit cboInYear;
        /// <summary>
        /// Read-only; written by FillSaleYears (zero when there are no years) and by CountRevenue.
        /// </summary>
        protected jalsaRen.Core.GUI.Common.NumericBoxBase nbxOurRevenue;
        protected jalsaRen.Core.GUI.jalsaRenNumericBox cbxAdditionalDiscount;
        protected jalsaRen.Core.GUI.jalsaRenDbComboBox dbcSalePrice;
        protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboImportance;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtFunction;
        protected jalsaRen.Core.GUI.jalsaRenNumericBox jalsaRenNumericBox1;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAccountNumber;
        protected jalsaRen.Core.GUI.jalsaRenNumericBox txtReversal;
        /// <summary>
        /// Its edits raise three handlers: the online-availability event, the Enter-key register
        /// search and the logo download.
        /// </summary>
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtVatNumber;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtIdentificationNumber;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtCompanyName;
        protected jalsaRen.Core.GUI.Layout.LayoutCheckBox chbCompetitor;
        protected jalsaRen.Core.GUI.Layout.LayoutCheckBox chbPurchaser;
        protected jalsaRen.Core.GUI.Layout.LayoutCheckBox chbSupplier;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtLineOfBusiness;
        protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboFirstContact;
        protected jalsaRen.Core.GUI.Layout.LayoutCheckBox chkEmailOptOut;
        protected jalsaRen.Core.GUI.jalsaRenPhoneBox txtMobile;
        protected jalsaRen.Core.GUI.jalsaRenTextBox jalsaRenICQBox1;
        protected jalsaRen.Core.GUI.jalsaRenTextBox jalsaRenMSNBox1;
        protected jalsaRen.Core.GUI.jalsaRenSkypeBox jalsaRenSkypeBox1;
        protected jalsaRen.Core.GUI.jalsaRenLinkTextBox txtEmail;
        protected jalsaRen.Core.GUI.jalsaRenLinkTextBox txtWWW;
        protected jalsaRen.Core.GUI.jalsaRenPhoneBox txtBusinessTelephoneNumber;
        protected jalsaRen.Core.GUI.jalsaRenPhoneBox txtFaxTelephoneNumber;
        protected jalsaRen.Core.GUI.jalsaRenMemoEdit txtAddress1Street;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress1City;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress1State;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress1PostalCode;
        protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboAddress1Country;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress1POBox;
        protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboType;
        protected jalsaRen.Core.GUI.jalsaRenMemoEdit txtAddress2Street;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress2City;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress2State;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress2PostalCode;
        protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboAddress2Country;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress2POBox;
        protected jalsaRen.Core.GUI.jalsaRenMemoEdit txtAddress3Street;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress3City;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress3State;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress3PostalCode;
        protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboAddress3Country;
        protected jalsaRen.Core.GUI.jalsaRenTextBox txtAddress3POBox;
        /// <summary>
        /// Stores its image as a byte array; the logo download fills it only while it is empty.
        /// </summary>
        protected jalsaRen.Core.GUI.jalsaRenPhotoBox picPicture;

        #endregion

		#region Not generated controls

        /// <summary>
        /// Wraps the first address group's controls so a whole address can be copied into them in
        /// one call; built in the constructor once the controls exist.
        /// </summary>
        private readonly AddressControlsWrapper billingAddressControlsWrapper;
        
        /// <summary>
        /// Created lazily by DownloadPictureBackgroundWorker and reused for every download.
        /// </summary>
        private BackgroundWorker downloadPictureBackgroundWorker;

        /// <summary>
        /// Raised with true when at least one of the company name, identification number or VAT
        /// number holds text, and false when all three are empty.
        /// </summary>
        internal event EventHandler<bool> CheckOnlineAvailabilityChanged;

        /// <summary>
        /// Worker applied for download picture from web.
        /// </summary>
        private BackgroundWorker DownloadPictureBackgroundWorker
        {
            get
            {
                // The worker and its handlers are set up on first access only, so the handlers are
                // attached exactly once however many downloads run.
                if (downloadPictureBackgroundWorker == null)
                {
                    downloadPictureBackgroundWorker = new BackgroundWorker { WorkerReportsProgress = false, WorkerSupportsCancellation = true };
                    // Runs on the worker thread; the argument is the image address and the result
                    // is the downloaded bytes, which reach the completed handler through e.Result.
                    downloadPictureBackgroundWorker.DoWork += (sender, e) => e.Result = new FileDownloader((string)e.Argument, true).DownloadData();
                    downloadPictureBackgroundWorker.RunWorkerCompleted += (sender, e) =>
                    {
                        // A failed download (no connection, a server error) is logged and, like a
                        // logo that is not found, leaves the current picture unchanged.
                        if (e.Error != null)
                        {
                            Logger.LogWarning("Download of the company logo failed", e.Error);
                            return;
                        }

                        // A download cancelled by a newer request, or one that returned no data,
                        // leaves the picture as it is.
                        if (e.Cancelled || e.Result == null)
                            return;

                        // The bytes are decoded into an image and shown; the control keeps them as
                        // a byte array.
                        picPicture.SetImage(Image.FromStream(new MemoryStream((byte[])e.Result)));
                    };
                }

                return downloadPictureBackgroundWorker;
            }
        }

        /// <summary>
        /// Exposes the company type combo so the base container can use it as the item type editor.
        /// </summary>
        public override jalsaRenTypeComboBox ItemTypeControl
        {
            get { return this.cboType; }
        }

        /// <summary>
        /// Identification number as typed, with spaces, hyphens and dots removed; an empty box
        /// gives an empty string.
        /// </summary>
        internal string IdentificationNumber
        {
            get { return GetParsedTaxNumber(this.txtIdentificationNumber.Text ?? string.Empty); }
        }

        /// <summary>
        /// VAT number with the same separators removed, used as the lookup key.
        /// </summary>
        internal string VatNumber
        {
            get { return GetParsedTaxNumber(this.txtVatNumber.Text ?? string.Empty); }
        }

        /// <summary>
        /// Company name exactly as typed, without trimming; null text becomes an empty string.
        /// </summary>
        private string CompanyName
        {
            get { return this.txtCompanyName.Text ?? string.Empty; }
        }

		#endregion

        /// <summary>
        /// InitializeComponent must run first: it creates the controls that the address wrapper and
        /// the event subscription below refer to.
        /// </summary>
        public ItemDetailContainerBase()
            : base()
        {
            //
            // This call is required by the Windows.Forms Designer.
            //
            InitializeComponent();
            
            billingAddressControlsWrapper = new AddressControlsWrapper(txtAddress1Street, txtAddress1City, txtAddress1State, txtAddress1PostalCode, cboAddress1Country, txtAddress1POBox);
            
            // Each VAT edit also asks for a logo, on top of the handlers the designer attaches to
            // the same event.
            this.txtVatNumber.EditValueChanged += this.OnIdentificationNumberChanged;
        }

        protected override void SetInitialControlsValues()
        {
            base.SetInitialControlsValues();

            // The year list depends on the loaded item's GUID, so it is filled only after the base
            // has set the initial values.
            this.FillSaleYears();
        }

        protected override void OnBeforeSave(IDataItemDetailForm detailForm, CancelEventArgs e)
        {
            // Base validation runs first; the FileAs copy and duplicate check follow even if the
            // base has already set e.Cancel.
            base.OnBeforeSave(detailForm, e);

            // Keeps the display name in step with the company name on every save.
            this.DataItem.SetString("FileAs", (string)this.DataItem["CompanyName"]);

            Guid? existedCompany;
            string wrongField;
            // Saving goes ahead only when no other company matches; wrongField names the field
            // that matched and existedCompany the other record.
            if(!new CompaniesHelper(this.ItemStore).IsCompanyDuplicate(this.DataItem, out existedCompany, out wrongField)) return;
           
            var fieldCaption = this.GetResourceString(wrongField);
            // The value shown in the message comes from the identification box when that field
            // matched, and otherwise from the VAT box.
            var identificationNumber = wrongField == txtIdentificationNumber.Field ? txtIdentificationNumber.Text.Trim() : txtVatNumber.Text.Trim();

            var sameCompanyExistsMessage = string.Format(this.GetResourceString("SAME_COMPANY_EXISTS"), fieldCaption, identificationNumber);

            var answer = MessageBoxHelper.Ask(this, sameCompanyExistsMessage);

            // A Yes answer opens the existing company in its own window; any answer still cancels
            // this save.
            if(answer == DialogResult.Yes) WindowManager.OpenWindow(this.DataItem.FolderName, existedCompany.Value, null);

            e.Cancel = true;
        }

        protected override void OnNewRelatedItemCreated(IDataItemDetailForm detailForm, LinkEventArgs args)
        {
            base.OnNewRelatedItemCreated(detailForm, args);

            // Acts only when this company was created from a contact through the COMPANY relation;
            // other related items are left to the base.
            if(args.ParentTableName != "Contacts" || args.RelationType != "COMPANY") return;
            var contact = this.ItemStore.LoadItem(args.ParentItemGuid, args.ParentTableName);
            if (contact == null) return;

            // Copies the contact's address into the billing address controls, using the
            // source-table address prefix given by the helper, and then its web page.
            this.billingAddressControlsWrapper.CopyAddressFrom(contact, CopyAddressHelperBase.GetSourceAddressPrefix(this.ItemStore, args.ParentTableName), true);
            this.txtWWW.Text = contact.GetString("WebPage");
        }

        private void FillSaleYears()
        {
            // Clearing first means repeated calls never duplicate years.
            this.cboInYear.Properties.Items.Clear();

            // The stored procedure receives the company GUID; the first column of each row is
            // taken as a year string.
            var ds = this.ItemStore.ExecuteProcedure("jalsaRenSPLocal_GetCompanySaleYears", this.DataItem.ItemGuid);
            var table = ds.GetDataTable();
            if (table != null && table.Rows.Count > 0)
            {
                foreach (DataRow r in table.Rows)
                {
                    this.cboInYear.Properties.Items.Add(Convert.ToString(r[0]));
                }
                // Selecting the first year raises the designer-wired selection handler, which
                // computes the revenue for that year.
                cboInYear.SelectedIndex = 0;
                cboInYear.Enabled = true;
            }
            else
            {
                // With no years the combo is disabled and the revenue shows zero rather than a
                // figure left from earlier.
                cboInYear.Enabled = false;
                nbxOurRevenue.EditValue = 0;
            }
        }

        private void CountRevenue()
        {
            // Nothing is selected when no years were loaded, so there is no year to query.
            if (string.IsNullOrEmpty(cboInYear.Text))
                return;

            int year = int.Parse(cboInYear.Text);

            // The revenue for this company and year comes from a scalar stored procedure and is
            // converted to an integer before display.
            int revenue = Convert.ToInt32(this.ItemStore.ExecuteScalar("jalsaRenSPLocal_GetRevenueWithCompany", this.DataItem.ItemGuid, year));
            nbxOurRevenue.EditValue = revenue;
        }

        internal void LoadCompanyInformationsFromTaxRegister(string identificationNumber = null, string vatNumber = null, string companyName = null, SearchByField searchField = SearchByField.None)
        {
            // A call without arguments (searchField stays None) searches by all three values
            // currently in the form at once.
            if (identificationNumber == null && vatNumber == null && companyName == null)
            {
                identificationNumber = this.IdentificationNumber;
                vatNumber = this.VatNumber;
                companyName = this.CompanyName;
            }

            // Without the register integration in the license the lookup stops silently.
            if (this.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.CompaniesBussinesRegisterApiIntegration))
                return;

            var success = false;
            List<CompanyTaxRegisterInformation> companiesInformation = null;
            CompanyTaxRegisterInformation companyInformation = null;

            // Identification and VAT numbers are tried first, behind a wait cursor;
            // companiesInformation stays null if this step is skipped.
            if (!string.IsNullOrEmpty(identificationNumber) || !string.IsNullOrEmpty(vatNumber))
                Design.DisplayWaitCursor(() => success = CompanyTaxRegisterInformationHelper.TryGetCompanyInformationByIdentificationNumberOrVat(this.ItemStore, identificationNumber, vatNumber, out companiesInformation));
            // The name search runs only when the number search gave no companies, e.g. no numbers
            // were typed or none matched.
            if (companiesInformation.IsEmpty() && !string.IsNullOrEmpty(companyName))
                Design.DisplayWaitCursor(()
                    =>
                    {
                        List<CompanyTaxRegisterInformation> informationByName;
                        // The name query is called before the OR, so it always runs; success then
                        // becomes true if either query succeeded, e.g. false | true gives true.
                        success = CompanyTaxRegisterInformationHelper.TryGetCompaniesInformationByName(this.ItemStore, companyName, out informationByName) | success;

                        if (success && !informationByName.IsEmpty())
                        {
                            // The number search may have left the list null, so it is created
                            // before the name results are appended.
                            companiesInformation = companiesInformation ?? new List<CompanyTaxRegisterInformation>();
                            companiesInformation.AddRange(informationByName);
                        }
                    });

            if (success && !companiesInformation.IsEmpty())
            {
                // A single hit is used directly; several open a selection dialog, and cancelling
                // it leaves companyInformation null so nothing is loaded.
                if (companiesInformation.Count == 1)
                    companyInformation = this.TryLoadVatIfNotAvailable(companiesInformation[0]);
                else
                {
                    // Vyzve uzivatele, aby vybral jednu ze spolecnosti.
                    Design.DisplayWaitCursor(() =>
                    {
                        using (var selectionForm = new CompaniesSelection(this.ItemStore, companiesInformation))
                        {
                            var selectionResult = selectionForm.ShowDialog();
                            if (selectionResult != DialogResult.OK)
                                return;

                            companyInformation = this.TryLoadVatIfNotAvailable(selectionForm.SelectedCompany);
                        }
                    });
                }
            }
            else if (!success)    // Pri komunikaci se serverem doslo k nejake chybe.
            {
                // Shown only when every query that ran failed; the method then ends.
                MessageBoxHelper.Error(this, this.GetResourceString("CompanyTaxRegister_NoResponseMessage"));
                return;
            }

            // The not-found path applies only when no list was ever produced; an empty list
            // returned by a successful query, or a cancelled selection, ends here with no message.
            if (companyInformation == null && companiesInformation == null)
            {
                var searchFieldCaption = GetSearchFieldCaption(searchField);

                // A null caption means a None search, for which GetSearchFieldCaption has already
                // shown its own message.
                if(searchFieldCaption == null) return;

                MessageBoxHelper.Inform(this,
                    string.Format(this.GetResourceString("CompanyTaxRegister_NotFoundMessage"), searchFieldCaption));
            }
            else if (companyInformation != null)
            {
                // A result holding no usable data is reported rather than clearing the form.
                if (companyInformation.IsEmpty)
                    MessageBoxHelper.Inform(this, this.GetResourceString("CompanyTaxRegister_EmptyCompanyInfo"));
                else
                    LoadInfoIntoControls(companyInformation, searchField);
            }
        }

        /// <summary>
        /// Pokud informace o společnosti neobsahuje DIČ, načte se ještě informace z registru ARES.
        /// </summary>
        /// <param name="company">Informace o společnosti.</param>
        private CompanyTaxRegisterInformation TryLoadVatIfNotAvailable(CompanyTaxRegisterInformation company)
        {
            // Only ARES results without a VAT number are queried again, by identification number,
            // to obtain a fuller record.
            if(company.InformationOrigin == CompaniesRegisters.ARES && string.IsNullOrEmpty(company.VatNumber))
            {
                CompanyTaxRegisterInformation resInformation;
                // If the second query fails or returns null, the first result is kept.
                if(AresCompanyInformationService.TryLoadByIdentificationNumber(company.IdentificationNumber, out resInformation) && resInformation != null)
                    return resInformation;
            }

            return company;
        }

        private void LoadInfoIntoControls(CompanyTaxRegisterInformation companyInfo, SearchByField searchField)
        {
            // Asks the user before overwriting; only a No answer stops the load, so closing the
            // box any other way still goes ahead.
            if (!CanLoadInfoFromTaxRegisterWithoutConfirmation(companyInfo, searchField))
            {
                var replaceConfirmationMessage = this.GetResourceString("CompanyTaxRegister_ReplaceConfirmationMessage");
                var confirmation = MessageBoxHelper.Ask(this, replaceConfirmationMessage);
                if (confirmation == DialogResult.No) return;
            }

            // Each register value replaces the control only when present; a null keeps the current
            // text.
            this.txtCompanyName.Text = companyInfo.CompanyName ?? txtCompanyName.Text;

            this.txtLineOfBusiness.Text = companyInfo.LineOfBusiness ?? txtLineOfBusiness.Text;

            this.txtAddress1Street.Text = companyInfo.Address1Street ?? txtAddress1Street.Text;
            this.txtAddress1City.Text = companyInfo.Address1City ?? txtAddress1City.Text;
            // The picture is cleared before the VAT number is set so that, when the VAT text
            // changes, OnIdentificationNumberChanged finds the picture empty and loads the new
            // company's logo.
            if(!this.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.LogoboxIntegration))
                this.picPicture.EditValue = null;
            this.txtVatNumber.Text = companyInfo.VatNumber ?? txtVatNumber.Text;
            this.txtIdentificationNumber.Text = companyInfo.IdentificationNumber ?? txtIdentificationNumber.Text;

            // The register gives a country code; it is matched by name among the CountryCode
            // enumeration values, and an unknown code leaves the country unchanged.
            if (!string.IsNullOrEmpty(companyInfo.Address1CountryCode))
            {
                var enumManager = new EnumerationsManager(this.ItemStore);
                var enumValueItem = enumManager.GetEnumValueItemByName(companyInfo.Address1CountryCode, "CountryCode");
                if (enumValueItem != null)
                    cboAddress1Country.EditValue = enumValueItem.ItemGuid;
            }

            this.txtAddress1PostalCode.Text = companyInfo.Address1PostalCode ?? txtAddress1PostalCode.Text;
            this.txtAddress1State.Text = companyInfo.Address1State ?? txtAddress1State.Text;
            // The register supplies no PO box, so any existing one is cleared.
            this.txtAddress1POBox.Text = null;

            this.txtAddress2Street.Text = companyInfo.Address2Street ?? txtAddress2Street.Text;
            this.txtAddress2City.Text = companyInfo.Address2City ?? txtAddress2City.Text;
            this.txtAddress2PostalCode.Text = companyInfo.Address2PostalCode ?? txtAddress2PostalCode.Text;
            this.cboAddress2Country.EditValue = null; // V registru se neukládá
            // The second address's state and PO box are also cleared, like its country.
            this.txtAddress2State.Text = null;
            this.txtAddress2POBox.Text = null;
        }

        private bool CanLoadInfoFromTaxRegisterWithoutConfirmation(CompanyTaxRegisterInformation companyInfo, SearchByField searchField)
        {
            // The inner check belongs to this condition: an immediate true needs the name to be
            // empty, equal to the register's or the search field, and every address and
            // line-of-business box to be empty.
            if(string.IsNullOrEmpty(txtCompanyName.Text) || companyInfo.CompanyName == txtCompanyName.Text || searchField == SearchByField.CompanyName)
            if (string.IsNullOrEmpty(txtLineOfBusiness.Text) && string.IsNullOrEmpty(txtAddress1Street.Text) && string.IsNullOrEmpty(txtAddress1City.Text) && cboAddress1Country.EditValue == null
                && string.IsNullOrEmpty(txtAddress1PostalCode.Text) && string.IsNullOrEmpty(txtAddress1State.Text)
                && string.IsNullOrEmpty(txtAddress2Street.Text) && string.IsNullOrEmpty(txtAddress2City.Text) && string.IsNullOrEmpty(txtAddress2PostalCode.Text))
                    return true;

            // Otherwise loading needs confirmation if any address box would change, or if any
            // field LoadInfoIntoControls clears holds a non-null value; register nulls count as
            // matching because the current text is kept.
            if (txtAddress1Street.Text != (companyInfo.Address1Street ?? txtAddress1Street.Text)
               || txtAddress1City.Text != (companyInfo.Address1City ?? txtAddress1City.Text)
               || txtAddress1PostalCode.Text != (companyInfo.Address1PostalCode ?? txtAddress1PostalCode.Text)
               || txtAddress1State.Text != (companyInfo.Address1State ?? txtAddress1State.Text)
               || txtAddress1POBox.Text != null
               || txtAddress2Street.Text != (companyInfo.Address2Street ?? txtAddress2Street.Text)
               || txtAddress2City.Text != (companyInfo.Address2City ?? txtAddress2City.Text)
               || txtAddress2PostalCode.Text != (companyInfo.Address2PostalCode ?? txtAddress2PostalCode.Text)
               || cboAddress2Country.EditValue != null
               || txtAddress2State.Text != null
               || txtAddress2POBox.Text != null)
                return false;

            return true;
        }

        private string GetSearchFieldCaption(SearchByField searchField)
        {
            // Maps the single search field to its localized caption for the not-found message.
            switch (searchField)
            {
                case SearchByField.IdentificationNumber:
                    return this.GetResourceString("IdentificationNumber");
                case SearchByField.VatNumber:
                    return this.GetResourceString("VatNumber");
                case SearchByField.CompanyName:
                    return this.GetResourceString("CompanyName");
                default:
                    // Just in case - should never happen.
                    MessageBoxHelper.Inform(this.GetResourceString("CompanyTaxRegister_AllFieldsNotFoundMessage"));
                    return null;
            }
        }

        private string GetParsedTaxNumber(string value)
        {
            // Removes every space, hyphen and dot in turn, e.g. "CZ 123-45.678" becomes
            // "CZ12345678".
            _ignoredTaxNumberCharacters.ForEach(x => value = value.Replace(x.ToString(), null));
            return value;
        }

        private void OnCompanyInformationChanged(object sender, KeyEventArgs e)
        {
            // Acts on the Enter key only; both KeyCode and KeyData are checked.
            if (e.KeyCode != Keys.Return && e.KeyData != Keys.Return)
                return;
            // An empty box starts no lookup.
            if (string.IsNullOrEmpty(((jalsaRenTextBox)sender).Text))
                return;

            // The search uses only the box where Enter was pressed, so the not-found message can
            // name that field.
            if (sender == this.txtIdentificationNumber)
                LoadCompanyInformationsFromTaxRegister(identificationNumber: this.IdentificationNumber, searchField: SearchByField.IdentificationNumber);
            else if (sender == this.txtVatNumber)
                LoadCompanyInformationsFromTaxRegister(vatNumber: this.VatNumber, searchField: SearchByField.VatNumber);
            else if (sender == this.txtCompanyName)
                LoadCompanyInformationsFromTaxRegister(companyName: this.CompanyName, searchField: SearchByField.CompanyName);
        }

        private void CompanySearchFieldsControlValueChanged(object sender, EventArgs e)
        {
            // True when at least one of the three parsed search values holds text.
            var firstSearchField = !string.IsNullOrEmpty(this.IdentificationNumber) || !string.IsNullOrEmpty(this.VatNumber) || !string.IsNullOrEmpty(this.CompanyName);
            this.CheckOnlineAvailabilityChanged?.Invoke(this, firstSearchField);
        }

        private void OnInYearSelectedIndexChanged(object sender, EventArgs e)
        {
            // A year change recomputes the revenue for the new year.
            CountRevenue();
        }

        private void OnIdentificationNumberChanged(object sender, EventArgs e)
        {
            // No download while the base is filling controls from the record, which keeps stored
            // pictures from being replaced on open.
            if (this.IsLoadingControls)
                return;
            // A picture already present is never replaced by a downloaded logo.
            if (picPicture.IsFilled)
                return;
            if (this.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.LogoboxIntegration))
                return;

            this.TryLoadImageFromLogoBox();
        }

        private void TryLoadImageFromLogoBox()
        {
            // A running download is aborted so that only the logo for the latest VAT number can
            // reach the picture.
            if (this.DownloadPictureBackgroundWorker.IsBusy)
                this.DownloadPictureBackgroundWorker.Abort();

            // An empty VAT box ends here after any abort, so nothing is downloaded.
            if (string.IsNullOrEmpty(txtVatNumber.Text))
                return;

            // Spaces are removed and letters uppercased before the prefix check, e.g. "cz 123 45"
            // becomes "CZ12345".
            var vatNumberWithoutSpace = txtVatNumber.Text.Replace(" ", "").ToUpper();

            // Only VAT numbers starting with CZ or SK are sent to the logo service.
            if (!vatNumberWithoutSpace.StartsWith("CZ") && !vatNumberWithoutSpace.StartsWith("SK"))
                return;


            // The normalized VAT number is the id in the query string; the completed handler
            // leaves the picture as it is when the download fails or returns no data.
            this.DownloadPictureBackgroundWorker.RunWorkerAsync("https://logobox.cz/getimage.ashx?error404=true&id=" + vatNumberWithoutSpace);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; the base class then
            // releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-generated setup: creates every editor, ties each to a record column through
        /// Field, and attaches the year selection, search field value change and Enter-key handlers
        /// that the logic above relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.deNextStep = new jalsaRen.Core.GUI.jalsaRenDateEdit();
            this.deLastActivity = new jalsaRen.Core.GUI.jalsaRenDateEdit();
            this.txtMailingListOther = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboInYear = new DevExpress.XtraEditors.ComboBoxEdit();
            this.nbxOurRevenue = new jalsaRen.Core.GUI.Common.NumericBoxBase();
            this.cbxAdditionalDiscount = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.dbcSalePrice = new jalsaRen.Core.GUI.jalsaRenDbComboBox();
            this.cboImportance = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.txtFunction = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.jalsaRenNumericBox1 = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.txtAccountNumber = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtReversal = new jalsaRen.Core.GUI.jalsaRenNumericBox();
            this.txtVatNumber = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtIdentificationNumber = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtCompanyName = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.chbCompetitor = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
            this.chbPurchaser = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
            this.chbSupplier = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
            this.txtLineOfBusiness = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboFirstContact = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.chkEmailOptOut = new jalsaRen.Core.GUI.Layout.LayoutCheckBox();
            this.txtMobile = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.jalsaRenICQBox1 = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.jalsaRenMSNBox1 = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.jalsaRenSkypeBox1 = new jalsaRen.Core.GUI.jalsaRenSkypeBox();
            this.txtEmail = new jalsaRen.Core.GUI.jalsaRenLinkTextBox();
            this.txtWWW = new jalsaRen.Core.GUI.jalsaRenLinkTextBox();
            this.txtBusinessTelephoneNumber = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.txtFaxTelephoneNumber = new jalsaRen.Core.GUI.jalsaRenPhoneBox();
            this.txtAddress1Street = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
            this.txtAddress1City = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtAddress1State = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtAddress1PostalCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboAddress1Country = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.txtAddress1POBox = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
            this.txtAddress2Street = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
            this.txtAddress2City = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtAddress2State = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtAddress2PostalCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboAddress2Country = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.txtAddress2POBox = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtAddress3Street = new jalsaRen.Core.GUI.jalsaRenMemoEdit();
            this.txtAddress3City = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtAddress3State = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.txtAddress3PostalCode = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.cboAddress3Country = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
            this.txtAddress3POBox = new jalsaRen.Core.GUI.jalsaRenTextBox();
            this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailingListOther.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboInYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxOurRevenue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAdditionalDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFunction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNumericBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReversal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVatNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIdentificationNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCompetitor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbPurchaser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSupplier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLineOfBusiness.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmailOptOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenICQBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenMSNBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWWW.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1Street.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1City.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1State.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1PostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1POBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2Street.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2City.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2State.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2PostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2POBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3Street.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3City.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3State.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3PostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3POBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // deNextStep
            // 
            this.deNextStep.EditValue = null;
            this.deNextStep.Field = "NextStep";
            this.deNextStep.Location = new System.Drawing.Point(124, 224);
            this.deNextStep.MinimumSize = new System.Drawing.Size(80, 20);
            this.deNextStep.Name = "deNextStep";
            this.deNextStep.Properties.AllowMouseWheel = false;
            this.deNextStep.Properties.Appearance.Options.UseTextOptions = true;
            this.deNextStep.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.deNextStep.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deNextStep.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.deNextStep.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            this.deNextStep.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.deNextStep.Properties.ReadOnly = true;
            this.deNextStep.Properties.ShowWeekNumbers = true;
            this.deNextStep.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.deNextStep.Size = new System.Drawing.Size(243, 20);
            this.deNextStep.TabIndex = 1;
            // 
            // deLastActivity
            // 
            this.deLastActivity.EditValue = null;
            this.deLastActivity.Field = "LastActivity";
            this.deLastActivity.Location = new System.Drawing.Point(57, 2);
            this.deLastActivity.MinimumSize = new System.Drawing.Size(80, 20);
            this.deLastActivity.Name = "deLastActivity";
            this.deLastActivity.Properties.AllowMouseWheel = false;
            this.deLastActivity.Properties.Appearance.Options.UseTextOptions = true;
            this.deLastActivity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.deLastActivity.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deLastActivity.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.deLastActivity.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            this.deLastActivity.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.deLastActivity.Properties.ReadOnly = true;
            this.deLastActivity.Properties.ShowWeekNumbers = true;
            this.deLastActivity.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.deLastActivity.Size = new System.Drawing.Size(122, 20);
            this.deLastActivity.TabIndex = 1;
            // 
            // txtMailingListOther
            // 
            this.txtMailingListOther.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailingListOther.Field = "MailingListOtherValue";
            this.txtMailingListOther.Location = new System.Drawing.Point(804, 315);
            this.txtMailingListOther.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtMailingListOther.Name = "txtMailingListOther";
            this.txtMailingListOther.Properties.MaxLength = 256;
            this.txtMailingListOther.Size = new System.Drawing.Size(197, 20);
            this.txtMailingListOther.TabIndex = 34;
            // 
            // cboInYear
            // 
            this.cboInYear.Location = new System.Drawing.Point(272, 291);
            this.cboInYear.Name = "cboInYear";
            this.cboInYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboInYear.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboInYear.Size = new System.Drawing.Size(53, 20);
            this.cboInYear.TabIndex = 28;
            this.cboInYear.SelectedIndexChanged += new System.EventHandler(this.OnInYearSelectedIndexChanged);
            // 
            // nbxOurRevenue
            // 
            this.nbxOurRevenue.EditValue = 0;
            this.nbxOurRevenue.Location = new System.Drawing.Point(112, 291);
            this.nbxOurRevenue.Name = "nbxOurRevenue";
            this.nbxOurRevenue.Properties.Appearance.Options.UseTextOptions = true;
            this.nbxOurRevenue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.nbxOurRevenue.Properties.Mask.EditMask = "###,###,###,###,##0.00";
            this.nbxOurRevenue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.nbxOurRevenue.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.nbxOurRevenue.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.nbxOurRevenue.Properties.MaskSettings.Set("mask", "###,###,###,###,##0.00");
            this.nbxOurRevenue.Properties.MaxLength = 256;
            this.nbxOurRevenue.Properties.ReadOnly = true;
            this.nbxOurRevenue.Size = new System.Drawing.Size(53, 20);
            this.nbxOurRevenue.TabIndex = 27;
            this.nbxOurRevenue.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
            // 
            // cbxAdditionalDiscount
            // 
            this.cbxAdditionalDiscount.Field = "AdditionalDiscount";
            this.cbxAdditionalDiscount.Location = new System.Drawing.Point(112, 339);
            this.cbxAdditionalDiscount.Margin = new System.Windows.Forms.Padding(0);
            this.cbxAdditionalDiscount.MinimumSize = new System.Drawing.Size(60, 20);
            this.cbxAdditionalDiscount.Name = "cbxAdditionalDiscount";
            this.cbxAdditionalDiscount.Properties.Appearance.Options.UseTextOptions = true;
            this.cbxAdditionalDiscount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbxAdditionalDiscount.Properties.Mask.EditMask = "###,##0.0# %";
            this.cbxAdditionalDiscount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.cbxAdditionalDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.cbxAdditionalDiscount.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.cbxAdditionalDiscount.Properties.MaskSettings.Set("mask", "###,##0.0# %");
            this.cbxAdditionalDiscount.Size = new System.Drawing.Size(213, 20);
            this.cbxAdditionalDiscount.TabIndex = 30;
            this.cbxAdditionalDiscount.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Percent;
            // 
            // dbcSalePrice
            // 
            this.dbcSalePrice.DisplayMember = "FileAs";
            this.dbcSalePrice.Field = "SalePriceGUID";
            this.dbcSalePrice.Folder = "SalePrices";
            this.dbcSalePrice.FolderSortOrder = "FileAs ASC";
            this.dbcSalePrice.Location = new System.Drawing.Point(112, 315);
            this.dbcSalePrice.Name = "dbcSalePrice";
            this.dbcSalePrice.Size = new System.Drawing.Size(213, 20);
            this.dbcSalePrice.TabIndex = 29;
            this.dbcSalePrice.ValueMember = "ItemID";
            // 
            // cboImportance
            // 
            this.cboImportance.EnumType = "Importance";
            this.cboImportance.Field = "ImportanceEn";
            this.cboImportance.Location = new System.Drawing.Point(124, 203);
            this.cboImportance.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboImportance.Name = "cboImportance";
            this.cboImportance.Size = new System.Drawing.Size(67, 20);
            this.cboImportance.TabIndex = 10;
            // 
            // txtFunction
            // 
            this.txtFunction.EditValue = "";
            this.txtFunction.Field = "Department";
            this.txtFunction.Location = new System.Drawing.Point(124, 59);
            this.txtFunction.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtFunction.Name = "txtFunction";
            this.txtFunction.Properties.AllowMouseWheel = false;
            this.txtFunction.Properties.MaxLength = 256;
            this.txtFunction.Size = new System.Drawing.Size(206, 20);
            this.txtFunction.TabIndex = 2;
            // 
            // jalsaRenNumericBox1
            // 
            this.jalsaRenNumericBox1.Field = "EmployeesCount";
            this.jalsaRenNumericBox1.Location = new System.Drawing.Point(124, 179);
            this.jalsaRenNumericBox1.MinimumSize = new System.Drawing.Size(60, 20);
            this.jalsaRenNumericBox1.Name = "jalsaRenNumericBox1";
            this.jalsaRenNumericBox1.Properties.Appearance.Options.UseTextOptions = true;
            this.jalsaRenNumericBox1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.jalsaRenNumericBox1.Properties.Mask.EditMask = "d";
            this.jalsaRenNumericBox1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.jalsaRenNumericBox1.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.jalsaRenNumericBox1.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.jalsaRenNumericBox1.Properties.MaskSettings.Set("mask", "d");
            this.jalsaRenNumericBox1.Properties.MaxLength = 256;
            this.jalsaRenNumericBox1.Size = new System.Drawing.Size(67, 20);
            this.jalsaRenNumericBox1.TabIndex = 8;
            this.jalsaRenNumericBox1.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            // 
            // txtAccountNumber
            // 
            this.txtAccountNumber.EditValue = "";
            this.txtAccountNumber.Field = "AccountNumber";
            this.txtAccountNumber.Location = new System.Drawing.Point(124, 83);
            this.txtAccountNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAccountNumber.Name = "txtAccountNumber";
            this.txtAccountNumber.Properties.MaxLength = 256;
            this.txtAccountNumber.Size = new System.Drawing.Size(206, 20);
            this.txtAccountNumber.TabIndex = 3;
            // 
            // txtReversal
            // 
            this.txtReversal.Field = "Reversal";
            this.txtReversal.Location = new System.Drawing.Point(124, 155);
            this.txtReversal.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtReversal.Name = "txtReversal";
            this.txtReversal.Properties.Appearance.Options.UseTextOptions = true;
            this.txtReversal.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtReversal.Properties.Mask.EditMask = "###,###,###,###,##0.00";
            this.txtReversal.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtReversal.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtReversal.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.txtReversal.Properties.MaskSettings.Set("mask", "###,###,###,###,##0.00");
            this.txtReversal.Size = new System.Drawing.Size(67, 20);
            this.txtReversal.TabIndex = 6;
            this.txtReversal.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
            // 
            // txtVatNumber
            // 
            this.txtVatNumber.EditValue = "";
            this.txtVatNumber.Field = "VatNumber";
            this.txtVatNumber.Location = new System.Drawing.Point(124, 131);
            this.txtVatNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtVatNumber.Name = "txtVatNumber";
            this.txtVatNumber.Properties.MaxLength = 256;
            this.txtVatNumber.Size = new System.Drawing.Size(206, 20);
            this.txtVatNumber.TabIndex = 5;
            this.txtVatNumber.EditValueChanged += new System.EventHandler(this.CompanySearchFieldsControlValueChanged);
            this.txtVatNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCompanyInformationChanged);
            // 
            // txtIdentificationNumber
            // 
            this.txtIdentificationNumber.EditValue = "";
            this.txtIdentificationNumber.Field = "IdentificationNumber";
            this.txtIdentificationNumber.Location = new System.Drawing.Point(124, 107);
            this.txtIdentificationNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtIdentificationNumber.Name = "txtIdentificationNumber";
            this.txtIdentificationNumber.Properties.MaxLength = 256;
            this.txtIdentificationNumber.Size = new System.Drawing.Size(206, 20);
            this.txtIdentificationNumber.TabIndex = 4;
            this.txtIdentificationNumber.EditValueChanged += new System.EventHandler(this.CompanySearchFieldsControlValueChanged);
            this.txtIdentificationNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCompanyInformationChanged);
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.EditValue = "";
            this.txtCompanyName.Field = "CompanyName";
            this.txtCompanyName.Location = new System.Drawing.Point(124, 35);
            this.txtCompanyName.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Properties.AllowMouseWheel = false;
            this.txtCompanyName.Properties.MaxLength = 256;
            this.txtCompanyName.Size = new System.Drawing.Size(206, 20);
            this.txtCompanyName.TabIndex = 0;
            this.txtCompanyName.EditValueChanged += new System.EventHandler(this.CompanySearchFieldsControlValueChanged);
            this.txtCompanyName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCompanyInformationChanged);
            // 
            // chbCompetitor
            // 
            this.chbCompetitor.Field = "Competitor";
            this.chbCompetitor.Location = new System.Drawing.Point(315, 203);
            this.chbCompetitor.Name = "chbCompetitor";
            this.chbCompetitor.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chbCompetitor.Properties.Appearance.Options.UseBackColor = true;
            this.chbCompetitor.Properties.Appearance.Options.UseTextOptions = true;
            this.chbCompetitor.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbCompetitor.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbCompetitor.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbCompetitor.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbCompetitor.Properties.Caption = "";
            this.chbCompetitor.Size = new System.Drawing.Size(15, 20);
            this.chbCompetitor.TabIndex = 11;
            // 
            // chbPurchaser
            // 
            this.chbPurchaser.Field = "Purchaser";
            this.chbPurchaser.Location = new System.Drawing.Point(315, 155);
            this.chbPurchaser.Name = "chbPurchaser";
            this.chbPurchaser.Properties.Appearance.Options.UseTextOptions = true;
            this.chbPurchaser.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbPurchaser.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbPurchaser.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbPurchaser.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbPurchaser.Properties.Caption = "";
            this.chbPurchaser.Size = new System.Drawing.Size(15, 20);
            this.chbPurchaser.TabIndex = 7;
            // 
            // chbSupplier
            // 
            this.chbSupplier.Field = "Suppliers";
            this.chbSupplier.Location = new System.Drawing.Point(315, 179);
            this.chbSupplier.Name = "chbSupplier";
            this.chbSupplier.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chbSupplier.Properties.Appearance.Options.UseBackColor = true;
            this.chbSupplier.Properties.Appearance.Options.UseTextOptions = true;
            this.chbSupplier.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbSupplier.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbSupplier.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbSupplier.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbSupplier.Properties.Caption = "";
            this.chbSupplier.Size = new System.Drawing.Size(15, 20);
            this.chbSupplier.TabIndex = 9;
            // 
            // txtLineOfBusiness
            // 
            this.txtLineOfBusiness.EditValue = "";
            this.txtLineOfBusiness.Field = "LineOfBusiness";
            this.txtLineOfBusiness.Location = new System.Drawing.Point(465, 315);
            this.txtLineOfBusiness.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtLineOfBusiness.Name = "txtLineOfBusiness";
            this.txtLineOfBusiness.Properties.MaxLength = 256;
            this.txtLineOfBusiness.Size = new System.Drawing.Size(213, 20);
            this.txtLineOfBusiness.TabIndex = 33;
            // 
            // cboFirstContact
            // 
            this.cboFirstContact.EnumType = "FirstContact";
            this.cboFirstContact.Field = "FirstContactEn";
            this.cboFirstContact.Location = new System.Drawing.Point(465, 291);
            this.cboFirstContact.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboFirstContact.Name = "cboFirstContact";
            this.cboFirstContact.Size = new System.Drawing.Size(213, 20);
            this.cboFirstContact.TabIndex = 31;
            // 
            // chkEmailOptOut
            // 
            this.chkEmailOptOut.Field = "EmailOptOut";
            this.chkEmailOptOut.Location = new System.Drawing.Point(804, 291);
            this.chkEmailOptOut.Name = "chkEmailOptOut";
            this.chkEmailOptOut.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkEmailOptOut.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkEmailOptOut.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkEmailOptOut.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkEmailOptOut.Properties.Caption = "";
            this.chkEmailOptOut.Size = new System.Drawing.Size(15, 20);
            this.chkEmailOptOut.TabIndex = 32;
            // 
            // txtMobile
            // 
            this.txtMobile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMobile.EditValue = "";
            this.txtMobile.Field = "Mobile";
            this.txtMobile.Location = new System.Drawing.Point(672, 59);
            this.txtMobile.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.ReadOnly = false;
            this.txtMobile.Size = new System.Drawing.Size(329, 20);
            this.txtMobile.TabIndex = 20;
            this.txtMobile.UseTransparentBackground = true;
            // 
            // jalsaRenICQBox1
            // 
            this.jalsaRenICQBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.jalsaRenICQBox1.Field = "ICQ";
            this.jalsaRenICQBox1.Location = new System.Drawing.Point(672, 155);
            this.jalsaRenICQBox1.MinimumSize = new System.Drawing.Size(60, 20);
            this.jalsaRenICQBox1.Name = "jalsaRenICQBox1";
            this.jalsaRenICQBox1.Size = new System.Drawing.Size(329, 20);
            this.jalsaRenICQBox1.TabIndex = 24;
            // 
            // jalsaRenMSNBox1
            // 
            this.jalsaRenMSNBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.jalsaRenMSNBox1.Field = "MSN";
            this.jalsaRenMSNBox1.Location = new System.Drawing.Point(672, 179);
            this.jalsaRenMSNBox1.MinimumSize = new System.Drawing.Size(60, 20);
            this.jalsaRenMSNBox1.Name = "jalsaRenMSNBox1";
            this.jalsaRenMSNBox1.Size = new System.Drawing.Size(329, 20);
            this.jalsaRenMSNBox1.TabIndex = 25;
            // 
            // jalsaRenSkypeBox1
            // 
            this.jalsaRenSkypeBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.jalsaRenSkypeBox1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.jalsaRenSkypeBox1.Appearance.Options.UseBackColor = true;
            this.jalsaRenSkypeBox1.Location = new System.Drawing.Point(672, 203);
            this.jalsaRenSkypeBox1.MinimumSize = new System.Drawing.Size(100, 20);
            this.jalsaRenSkypeBox1.Name = "jalsaRenSkypeBox1";
            this.jalsaRenSkypeBox1.Size = new System.Drawing.Size(329, 20);
            this.jalsaRenSkypeBox1.TabIndex = 26;
            this.jalsaRenSkypeBox1.UseTransparentBackground = true;
            // 
            // txtEmail
            // 
            this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmail.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEmail.Field = "Email";
            this.txtEmail.LinkType = jalsaRen.Core.Enums.LinkTypes.Email;
            this.txtEmail.Location = new System.Drawing.Point(672, 131);
            this.txtEmail.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Properties.MaxLength = 256;
            this.txtEmail.Properties.Name = "fProperties";
            this.txtEmail.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.txtEmail.Size = new System.Drawing.Size(329, 20);
            this.txtEmail.TabIndex = 23;
            // 
            // txtWWW
            // 
            this.txtWWW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWWW.Cursor = System.Windows.Forms.Cursors.Hand;
            this.txtWWW.Field = "WebPage";
            this.txtWWW.LinkType = jalsaRen.Core.Enums.LinkTypes.Http;
            this.txtWWW.Location = new System.Drawing.Point(672, 107);
            this.txtWWW.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtWWW.Name = "txtWWW";
            this.txtWWW.Properties.Name = "fProperties";
            this.txtWWW.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.txtWWW.Size = new System.Drawing.Size(329, 20);
            this.txtWWW.TabIndex = 22;
            // 
            // txtBusinessTelephoneNumber
            // 
            this.txtBusinessTelephoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBusinessTelephoneNumber.EditValue = "";
            this.txtBusinessTelephoneNumber.Field = "Phone";
            this.txtBusinessTelephoneNumber.Location = new System.Drawing.Point(672, 35);
            this.txtBusinessTelephoneNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtBusinessTelephoneNumber.Name = "txtBusinessTelephoneNumber";
            this.txtBusinessTelephoneNumber.ReadOnly = false;
            this.txtBusinessTelephoneNumber.Size = new System.Drawing.Size(329, 20);
            this.txtBusinessTelephoneNumber.TabIndex = 19;
            this.txtBusinessTelephoneNumber.UseTransparentBackground = true;
            // 
            // txtFaxTelephoneNumber
            // 
            this.txtFaxTelephoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFaxTelephoneNumber.EditValue = "";
            this.txtFaxTelephoneNumber.Field = "Fax";
            this.txtFaxTelephoneNumber.Location = new System.Drawing.Point(672, 83);
            this.txtFaxTelephoneNumber.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtFaxTelephoneNumber.Name = "txtFaxTelephoneNumber";
            this.txtFaxTelephoneNumber.ReadOnly = false;
            this.txtFaxTelephoneNumber.ShowCallButton = false;
            this.txtFaxTelephoneNumber.Size = new System.Drawing.Size(329, 20);
            this.txtFaxTelephoneNumber.TabIndex = 21;
            this.txtFaxTelephoneNumber.UseTransparentBackground = true;
            // 
            // txtAddress1Street
            // 
            this.txtAddress1Street.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress1Street.EditValue = "";
            this.txtAddress1Street.Field = "Address1Street";
            this.txtAddress1Street.Location = new System.Drawing.Point(419, 70);
            this.txtAddress1Street.MinimumSize = new System.Drawing.Size(60, 40);
            this.txtAddress1Street.Name = "txtAddress1Street";
            this.txtAddress1Street.Properties.AllowMouseWheel = false;
            this.txtAddress1Street.Properties.MaxLength = 256;
            this.txtAddress1Street.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtAddress1Street.Size = new System.Drawing.Size(153, 40);
            this.txtAddress1Street.TabIndex = 13;
            // 
            // txtAddress1City
            // 
            this.txtAddress1City.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress1City.EditValue = "";
            this.txtAddress1City.Field = "Address1City";
            this.txtAddress1City.Location = new System.Drawing.Point(419, 114);
            this.txtAddress1City.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress1City.Name = "txtAddress1City";
            this.txtAddress1City.Properties.AllowMouseWheel = false;
            this.txtAddress1City.Properties.MaxLength = 256;
            this.txtAddress1City.Size = new System.Drawing.Size(153, 20);
            this.txtAddress1City.TabIndex = 14;
            // 
            // txtAddress1State
            // 
            this.txtAddress1State.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress1State.EditValue = "";
            this.txtAddress1State.Field = "Address1State";
            this.txtAddress1State.Location = new System.Drawing.Point(419, 138);
            this.txtAddress1State.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress1State.Name = "txtAddress1State";
            this.txtAddress1State.Properties.AllowMouseWheel = false;
            this.txtAddress1State.Properties.MaxLength = 256;
            this.txtAddress1State.Size = new System.Drawing.Size(153, 20);
            this.txtAddress1State.TabIndex = 15;
            // 
            // txtAddress1PostalCode
            // 
            this.txtAddress1PostalCode.EditValue = "";
            this.txtAddress1PostalCode.Field = "Address1PostalCode";
            this.txtAddress1PostalCode.Location = new System.Drawing.Point(419, 162);
            this.txtAddress1PostalCode.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress1PostalCode.Name = "txtAddress1PostalCode";
            this.txtAddress1PostalCode.Properties.AllowMouseWheel = false;
            this.txtAddress1PostalCode.Properties.MaxLength = 256;
            this.txtAddress1PostalCode.Size = new System.Drawing.Size(75, 20);
            this.txtAddress1PostalCode.TabIndex = 16;
            // 
            // cboAddress1Country
            // 
            this.cboAddress1Country.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboAddress1Country.EnumType = "CountryCode";
            this.cboAddress1Country.Field = "Address1CountryEn";
            this.cboAddress1Country.Location = new System.Drawing.Point(419, 186);
            this.cboAddress1Country.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboAddress1Country.Name = "cboAddress1Country";
            this.cboAddress1Country.Size = new System.Drawing.Size(153, 20);
            this.cboAddress1Country.TabIndex = 17;
            // 
            // txtAddress1POBox
            // 
            this.txtAddress1POBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress1POBox.EditValue = "";
            this.txtAddress1POBox.Field = "Address1POBox";
            this.txtAddress1POBox.Location = new System.Drawing.Point(419, 210);
            this.txtAddress1POBox.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress1POBox.Name = "txtAddress1POBox";
            this.txtAddress1POBox.Properties.AllowMouseWheel = false;
            this.txtAddress1POBox.Properties.MaxLength = 256;
            this.txtAddress1POBox.Size = new System.Drawing.Size(153, 20);
            this.txtAddress1POBox.TabIndex = 18;
            // 
            // cboType
            // 
            this.cboType.EmptyValueAllowed = false;
            this.cboType.EnumType = "CompanyType";
            this.cboType.Field = "TypeEn";
            this.cboType.Location = new System.Drawing.Point(124, 224);
            this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(66, 20);
            this.cboType.TabIndex = 1;
            // 
            // txtAddress2Street
            // 
            this.txtAddress2Street.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress2Street.EditValue = "";
            this.txtAddress2Street.Field = "Address2Street";
            this.txtAddress2Street.Location = new System.Drawing.Point(419, 70);
            this.txtAddress2Street.MinimumSize = new System.Drawing.Size(60, 40);
            this.txtAddress2Street.Name = "txtAddress2Street";
            this.txtAddress2Street.Properties.AllowMouseWheel = false;
            this.txtAddress2Street.Properties.MaxLength = 256;
            this.txtAddress2Street.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtAddress2Street.Size = new System.Drawing.Size(153, 40);
            this.txtAddress2Street.TabIndex = 1;
            // 
            // txtAddress2City
            // 
            this.txtAddress2City.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress2City.EditValue = "";
            this.txtAddress2City.Field = "Address2City";
            this.txtAddress2City.Location = new System.Drawing.Point(419, 114);
            this.txtAddress2City.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress2City.Name = "txtAddress2City";
            this.txtAddress2City.Properties.AllowMouseWheel = false;
            this.txtAddress2City.Properties.MaxLength = 256;
            this.txtAddress2City.Size = new System.Drawing.Size(153, 20);
            this.txtAddress2City.TabIndex = 1;
            // 
            // txtAddress2State
            // 
            this.txtAddress2State.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress2State.EditValue = "";
            this.txtAddress2State.Field = "Address2State";
            this.txtAddress2State.Location = new System.Drawing.Point(419, 138);
            this.txtAddress2State.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress2State.Name = "txtAddress2State";
            this.txtAddress2State.Properties.AllowMouseWheel = false;
            this.txtAddress2State.Properties.MaxLength = 256;
            this.txtAddress2State.Size = new System.Drawing.Size(153, 20);
            this.txtAddress2State.TabIndex = 1;
            // 
            // txtAddress2PostalCode
            // 
            this.txtAddress2PostalCode.EditValue = "";
            this.txtAddress2PostalCode.Field = "Address2PostalCode";
            this.txtAddress2PostalCode.Location = new System.Drawing.Point(419, 162);
            this.txtAddress2PostalCode.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress2PostalCode.Name = "txtAddress2PostalCode";
            this.txtAddress2PostalCode.Properties.AllowMouseWheel = false;
            this.txtAddress2PostalCode.Properties.MaxLength = 256;
            this.txtAddress2PostalCode.Size = new System.Drawing.Size(75, 20);
            this.txtAddress2PostalCode.TabIndex = 1;
            // 
            // cboAddress2Country
            // 
            this.cboAddress2Country.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboAddress2Country.EnumType = "CountryCode";
            this.cboAddress2Country.Field = "Address2CountryEn";
            this.cboAddress2Country.Location = new System.Drawing.Point(419, 186);
            this.cboAddress2Country.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboAddress2Country.Name = "cboAddress2Country";
            this.cboAddress2Country.Size = new System.Drawing.Size(153, 20);
            this.cboAddress2Country.TabIndex = 1;
            // 
            // txtAddress2POBox
            // 
            this.txtAddress2POBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress2POBox.EditValue = "";
            this.txtAddress2POBox.Field = "Address2POBox";
            this.txtAddress2POBox.Location = new System.Drawing.Point(419, 210);
            this.txtAddress2POBox.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress2POBox.Name = "txtAddress2POBox";
            this.txtAddress2POBox.Properties.AllowMouseWheel = false;
            this.txtAddress2POBox.Properties.MaxLength = 256;
            this.txtAddress2POBox.Size = new System.Drawing.Size(153, 20);
            this.txtAddress2POBox.TabIndex = 1;
            // 
            // txtAddress3Street
            // 
            this.txtAddress3Street.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress3Street.EditValue = "";
            this.txtAddress3Street.Field = "Address3Street";
            this.txtAddress3Street.Location = new System.Drawing.Point(419, 70);
            this.txtAddress3Street.MinimumSize = new System.Drawing.Size(60, 40);
            this.txtAddress3Street.Name = "txtAddress3Street";
            this.txtAddress3Street.Properties.AllowMouseWheel = false;
            this.txtAddress3Street.Properties.MaxLength = 256;
            this.txtAddress3Street.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtAddress3Street.Size = new System.Drawing.Size(153, 40);
            this.txtAddress3Street.TabIndex = 1;
            // 
            // txtAddress3City
            // 
            this.txtAddress3City.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress3City.EditValue = "";
            this.txtAddress3City.Field = "Address3City";
            this.txtAddress3City.Location = new System.Drawing.Point(419, 114);
            this.txtAddress3City.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress3City.Name = "txtAddress3City";
            this.txtAddress3City.Properties.AllowMouseWheel = false;
            this.txtAddress3City.Properties.MaxLength = 256;
            this.txtAddress3City.Size = new System.Drawing.Size(153, 20);
            this.txtAddress3City.TabIndex = 1;
            // 
            // txtAddress3State
            // 
            this.txtAddress3State.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress3State.EditValue = "";
            this.txtAddress3State.Field = "Address3State";
            this.txtAddress3State.Location = new System.Drawing.Point(419, 138);
            this.txtAddress3State.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress3State.Name = "txtAddress3State";
            this.txtAddress3State.Properties.AllowMouseWheel = false;
            this.txtAddress3State.Properties.MaxLength = 256;
            this.txtAddress3State.Size = new System.Drawing.Size(153, 20);
            this.txtAddress3State.TabIndex = 1;
            // 
            // txtAddress3PostalCode
            // 
            this.txtAddress3PostalCode.EditValue = "";
            this.txtAddress3PostalCode.Field = "Address3PostalCode";
            this.txtAddress3PostalCode.Location = new System.Drawing.Point(419, 162);
            this.txtAddress3PostalCode.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress3PostalCode.Name = "txtAddress3PostalCode";
            this.txtAddress3PostalCode.Properties.AllowMouseWheel = false;
            this.txtAddress3PostalCode.Properties.MaxLength = 256;
            this.txtAddress3PostalCode.Size = new System.Drawing.Size(75, 20);
            this.txtAddress3PostalCode.TabIndex = 1;
            // 
            // cboAddress3Country
            // 
            this.cboAddress3Country.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboAddress3Country.EnumType = "CountryCode";
            this.cboAddress3Country.Field = "Address3CountryEn";
            this.cboAddress3Country.Location = new System.Drawing.Point(419, 186);
            this.cboAddress3Country.MinimumSize = new System.Drawing.Size(60, 20);
            this.cboAddress3Country.Name = "cboAddress3Country";
            this.cboAddress3Country.Size = new System.Drawing.Size(153, 20);
            this.cboAddress3Country.TabIndex = 1;
            // 
            // txtAddress3POBox
            // 
            this.txtAddress3POBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress3POBox.EditValue = "";
            this.txtAddress3POBox.Field = "Address3POBox";
            this.txtAddress3POBox.Location = new System.Drawing.Point(419, 210);
            this.txtAddress3POBox.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtAddress3POBox.Name = "txtAddress3POBox";
            this.txtAddress3POBox.Properties.AllowMouseWheel = false;
            this.txtAddress3POBox.Properties.MaxLength = 256;
            this.txtAddress3POBox.Size = new System.Drawing.Size(153, 20);
            this.txtAddress3POBox.TabIndex = 1;
            // 
            // picPicture
            // 
            this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
            this.picPicture.Field = "Picture";
            this.picPicture.Location = new System.Drawing.Point(599, 35);
            this.picPicture.MaximumSize = new System.Drawing.Size(173, 116);
            this.picPicture.MinimumSize = new System.Drawing.Size(173, 116);
            this.picPicture.Name = "picPicture";
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPicture.Properties.NullText = " ";
            this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPicture.Size = new System.Drawing.Size(173, 116);
            this.picPicture.TabIndex = 1;
            // 
            // ItemDetailContainerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemDetailContainerBase";
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailingListOther.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboInYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxOurRevenue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAdditionalDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFunction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNumericBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReversal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVatNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIdentificationNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCompetitor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbPurchaser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSupplier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLineOfBusiness.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmailOptOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenICQBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenMSNBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWWW.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1Street.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1City.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1State.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1PostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1POBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2Street.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2City.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2State.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2PostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2POBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3Street.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3City.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3State.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3PostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress3POBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
