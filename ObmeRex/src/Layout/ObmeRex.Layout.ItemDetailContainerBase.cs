/*
 * Shows and edits one project record: the fields are bound to project columns, and the panel keeps
 * the derived values up to date. Initialize attaches handlers to the parent form's load, save,
 * refresh, related-item and validation events. Edits in the price and expense boxes recalculate
 * profit and margin, and the end-date pickers recompute the delay. Before a save, each amount is
 * converted into a default-currency column. After a save, a stored procedure receives the
 * estimated values, and a new project gets a default team. Validation checks that the dates are in
 * order and that the currency matches the superior project and every sub-project.
 */
namespace ObmeRex.Layout
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using System.Data;
	using System.Drawing;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Repository;
	using jalsaRen.Core.GUI;
	using jalsaRen.Core.GUI.Base;
	using jalsaRen.Core.Data;
	using jalsaRen.Core.Extensions;
	using jalsaRen.Core.GUI.Dialogs;
	using jalsaRen.Core.GUI.Extensions;
	using jalsaRen.Core.FormsCommon;
	using jalsaRen.Core.FormsCommon.Controls;
	using jalsaRen.Core.GUI.Enums;
	using jalsaRen.Core.GUI.Filtering;
	using jalsaRen.Core.GUI.Helpers;
	using jalsaRen.Core.Licence.Enumerations;
	using jalsaRen.Core.GUI.Common;
	using jalsaRen.Core.Helpers;
	using jalsaRen.Core.GUI.Forms;
	using jalsaRen.Core.Interfaces;
	using jalsaRen.Core.Data.Helpers;
	using ObmeRex.Controls;
using DateTimePickerInitValueType = jalsaRen.Core.GUI.DateTimePickerInitValueType;

    /// <summary>
    /// Extends the core container class of the same name, which supplies DataItem, ItemStore,
    /// ParentItemDetailForm, PermissionsManager and the initialControlsValues table used below.
    /// </summary>
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
		/// <summary>
		/// Built from the start and planned-end pickers in the constructor and then kept for the
		/// life of the container. This class does not call it again.
		/// </summary>
		private readonly StartDateEndDateValidator startDateEndDateValidator;
		/// <summary>
		/// Ties the nine currency boxes to one currency. SetInitialControlsValues uses it to apply
		/// the initial currency of a new item. It stays null in design mode.
		/// </summary>
		private readonly jalsaRenCurrencyBoxFormSynchronizator currencySynchronizator;
		/// <summary>
		/// Written by SetCanUpdatePrice on load and each time either price box is validated. Read
		/// only by SetPrice.
		/// </summary>
		private bool canUpdatePrice;

		/// <summary>
		/// Set from the global settings each time CheckForSlaveProjects runs on load. The true
		/// values shown here only matter before that first load.
		/// </summary>
		private bool countEstimatedOtherExpenses = true;
		private bool countEstimatedPeopleExpenses = true;
		private bool countEstimatedPrice = true;

		private IContainer components;

		#region Controls

		/// <summary>
		/// Each control is created in InitializeComponent. Its Field property names the DataItem
		/// column it shows and edits.
		/// </summary>
		protected jalsaRen.Core.GUI.jalsaRenNumericBox nbxEstimatedWorkHours;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbEstimatedOtherExpenses;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox jalsaRenNBEstimatedMargin;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dtpProjectStart;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbEstimatedPeopleExpenses;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dtpProjectEnd;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbEstimatedPrice;
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cbxPaymentType;
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox jalsaRenECBProjectOrigin;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox tbxHID;
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtProjectName;
		protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboType;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox nbxTotalWorkHours;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbPrice;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbPeopleExpenses;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dtpProjectRealEnd;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbOtherExpenses;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox jalsaRenNBMargin;
		/// <summary>
		/// Has no Field, so its value comes only from SetDelay and is never stored as a column.
		/// </summary>
		protected TextEdit nbxDelay;
		protected SuperiorProjectSingleRelationTextBox srtSuperiorProject;
		protected jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox srtContactPerson;
		protected jalsaRen.Core.FormsCommon.Controls.ParentContactsTextBox srtCustomer;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbLicensePrice;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox jalsaRenNBLicensesCount;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dtpInvoiceDate;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit dtpPaymentDate;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox nbxPaymentMaturity;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit deLastActivity;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit deNextStep;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbEstimatedProfit;
		protected jalsaRen.Core.GUI.jalsaRenCurrencyBox crbProfit;
		protected jalsaRen.Core.GUI.jalsaRenPhotoBox picPicture;
		#endregion

		/// <summary>
		/// InitializeComponent must run first, because both helpers need the controls it creates.
		/// </summary>
		public ItemDetailContainerBase()
		{
			InitializeComponent();
			// Nothing below runs in the designer, so both helper fields stay null there.
			if (DesignMode)
			{
				return;
			}
			startDateEndDateValidator = new StartDateEndDateValidator(dtpProjectStart, dtpProjectEnd);
			// Every listed currency box is tied to one form-wide currency, so all amounts on the
			// project share it.
			currencySynchronizator = new jalsaRenCurrencyBoxFormSynchronizator(this, crbPrice, crbLicensePrice, crbEstimatedPrice,
				crbEstimatedPeopleExpenses, crbEstimatedOtherExpenses, crbOtherExpenses, crbPeopleExpenses, crbEstimatedProfit,
				crbProfit);
		}

		/// <summary>
		/// Exposes the project type combo, which lists the ProjectType enum and does not allow an
		/// empty value.
		/// </summary>
		public override jalsaRenTypeComboBox ItemTypeControl => cboType;

		/// <summary>
		/// No relation to the current user is created when a new project is made here.
		/// </summary>
		public override bool CreateRelationWithCurrentUserOnNewItemCreated => false;

		/// <summary>
		/// Calls the base first, then subscribes the handlers. The handlers stay attached to
		/// parentForm, because this class never removes them.
		/// </summary>
		protected override void Initialize(jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm parentForm)
		{
			base.Initialize(parentForm);
			parentForm.Load += OnParentFormLoad;
			parentForm.BeforeSaved += OnBeforeSaved;
			parentForm.AfterSaved += OnAfterSaved;
			parentForm.AfterRefreshed += OnParentFormRefreshed;
			parentForm.NewRelatedItemCreated += OnNewRelatedItemCreated;
			parentForm.ValidateItem += OnValidateItem;
		}

		/// <summary>
		/// Looks up the team editor through the "TeamRoles"/"ShowEditTeamWizard" functionality keys
		/// and passes the parent detail form under "ParentOutlookForm". The using block disposes
		/// the dialog once it closes.
		/// </summary>
		internal void ShowEditTeamDialog()
		{
			Hashtable args = new Hashtable
			{
				{ "ParentOutlookForm", ParentItemDetailForm }
			};

			using (jalsaRenDialog teamsEditorDialog = FormManager.GetSupportForFunctionality("TeamRoles", "ShowEditTeamWizard", args) as jalsaRenDialog)
			{
				teamsEditorDialog.ShowDialog();
			}
		}

		/// <summary>
		/// Called only from OnAfterSaved for a newly saved project, so DataItem.ItemGuid already
		/// belongs to a stored record. Both optional arguments are passed as null, with the flag
		/// set to true.
		/// </summary>
		private void CreateDefaultTeam()
		{
			new ProjectsHelper(ItemStore)
				.CreateDefaultTeam(
					DataItem.ItemGuid,
					PermissionsManager,
					null,
					null,
					true
				);
		}

		protected override void SetInitialControlsValues()
		{
			// The initial currency is applied before the base sets the other initial values, so
			// the amounts are entered in that currency. It only applies to new items.
			if (ParentItemDetailForm.IsNewItem && initialControlsValues.ContainsKey("CurrencyEn"))
			{
				// The stored value must be a Guid or null. Any other type makes this cast throw
				// InvalidCastException.
				Guid? initialCurrencyGuid = (Guid?) initialControlsValues["CurrencyEn"];
				if (initialCurrencyGuid.HasValue)
				{
					currencySynchronizator.SetCurrency(initialCurrencyGuid);
				}
			}

			base.SetInitialControlsValues();
		}

		/// <summary>
		/// Reads the price state before anything else can change it. It then sets the read-only
		/// state of the estimated boxes from the sub-projects and finally limits which projects the
		/// superior-project picker offers.
		/// </summary>
		private void OnParentFormLoad(object sender, EventArgs e)
		{
			SetCanUpdatePrice();
			// An existing item that already has an HID is marked as changed on load.
			if (!ParentItemDetailForm.DataItemCreated && (DataItem["HID"] != null))
			{
				SetChanged();
			}
			CheckForSlaveProjects();
			// Lists candidate superior projects. It excludes this project and every project linked
			// to it by relation type 30 in direction 2 with this project as ItemGUID1, the same
			// link CheckForSlaveProjects reads as its sub-projects. The item GUID is placed
			// straight into the SQL text.
			srtSuperiorProject.DataFilter = String.Format(
				"((Projects.ItemID NOT IN (SELECT Projects.ItemID FROM Relations INNER JOIN Projects ON Relations.ItemGUID2 = Projects.ItemID WHERE (Relations.RelationTypeID = {1}) AND (Relations.Direction = 2) AND (Relations.ItemGUID1 = '{0}')) ) AND (Projects.ItemID <> '{0}') )",
				DataItem.ItemGuid, 30);
		}

		/// <summary>
		/// Runs before each save. Only here do the default-currency columns get written.
		/// </summary>
		private void OnBeforeSaved(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// FileAs follows the project name on every save.
			DataItem.SetString("FileAs", txtProjectName.Text);

			// The conversion runs through CurrencyConvertErrorHelper, which decides whether and
			// when this delegate is called for the save event. Only editable amount boxes get a
			// new default-currency value. Each amount uses its own "Changed" date, or now if that
			// date is missing.
			Action<CurrencyExchangeRateHelper> onErrorResolved = delegate (CurrencyExchangeRateHelper currencyHelper)
			{
				Guid currencyGuid = DataItem.GetGuid("CurrencyEn").Value;
				// This date, taken from PriceChanged, is used for the price and for both profits,
				// whose boxes track no date of their own.
				DateTime dateTime = DataItem.GetDateTime("PriceChanged", DateTime.Now).Value;

				if (crbEstimatedPrice.IsEditable)
				{
					// The cast accepts a null column, so an empty amount reaches the converter as
					// null.
					decimal? estimatedPrice = (decimal?) DataItem["EstimatedPrice"];
					DateTime estimatedPriceChanged = DataItem.GetDateTime("EstimatedPriceChanged", DateTime.Now).Value;

					DataItem.SetDecimal("EstimatedPriceDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(estimatedPrice, currencyGuid, estimatedPriceChanged));
				}
				if (crbEstimatedOtherExpenses.IsEditable)
				{
					decimal? estimatedOtherExpenses = (decimal?) DataItem["EstimatedOtherExpenses"];
					DateTime estimatedOtherExpensesChanged = DataItem.GetDateTime("EstimatedOtherExpensesChanged", DateTime.Now).Value;

					DataItem.SetDecimal("EstimatedOtherExpensesDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(estimatedOtherExpenses, currencyGuid, estimatedOtherExpensesChanged));
				}
				if (crbEstimatedPeopleExpenses.IsEditable)
				{
					decimal? estimatedPeopleExpenses = (decimal?) DataItem["EstimatedPeopleExpenses"];
					DateTime estimatedPeopleExpensesChanged = DataItem.GetDateTime("EstimatedPeopleExpensesChanged", DateTime.Now).Value;

					DataItem.SetDecimal("EstimatedPeopleExpensesDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(estimatedPeopleExpenses, currencyGuid, estimatedPeopleExpensesChanged));
				}
				if (crbPrice.IsEditable)
				{
					decimal? price = (decimal?) DataItem["Price"];
					DataItem.SetDecimal("PriceDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(price, currencyGuid, dateTime));
				}
				if (crbLicensePrice.IsEditable)
				{
					decimal? licensePrice = (decimal?) DataItem["LicensePrice"];
					DateTime licensePriceChanged = DataItem.GetDateTime("LicensePriceChanged", DateTime.Now).Value;

					DataItem.SetDecimal("LicensePriceDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(licensePrice, currencyGuid, licensePriceChanged));
				}
				if (crbPeopleExpenses.IsEditable)
				{
					decimal? peopleExpenses = (decimal?) DataItem["PeopleExpenses"];
					DateTime peopleExpensesChanged = DataItem.GetDateTime("PeopleExpensesChanged", DateTime.Now).Value;

					DataItem.SetDecimal("PeopleExpensesDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(peopleExpenses, currencyGuid, peopleExpensesChanged));
				}
				if (crbOtherExpenses.IsEditable)
				{
					decimal? otherExpenses = (decimal?) DataItem["OtherExpenses"];
					DateTime otherExpensesChanged = DataItem.GetDateTime("OtherExpensesChanged", DateTime.Now).Value;

					DataItem.SetDecimal("OtherExpensesDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(otherExpenses, currencyGuid, otherExpensesChanged));
				}
				// Both profits are converted at the PriceChanged date, not at the dates of their
				// parts.
				DataItem.SetDecimal("EstimatedProfitDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(crbEstimatedProfit.NumericValue, currencyGuid, dateTime));
				// Both profits come from the box values rather than from DataItem columns, so they
				// match what the calculation methods last showed.
				DataItem.SetDecimal("ProfitDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(crbProfit.NumericValue, currencyGuid, dateTime));
			};

			new CurrencyConvertErrorHelper(ParentForm, ItemStore)
				.NotifyOnError(e, onErrorResolved);
		}

		/// <summary>
		/// Runs after each save, whether the item is new or existing.
		/// </summary>
		private void OnAfterSaved(object sender, jalsaRen.Core.GUI.EventArgs.SaveItemEventArgs e)
		{
			// The values are positional and must keep this order: item GUID, two nulls, then
			// estimated price, other expenses and people expenses. The scalar the procedure
			// returns is not read.
			Object[] parameters = {
								  DataItem.ItemGuid,
								  null,
								  null,
								  DataItem.GetDecimal("EstimatedPrice"),
								  DataItem.GetDecimal("EstimatedOtherExpenses"),
								  DataItem.GetDecimal("EstimatedPeopleExpenses")
							  };
			// After each save, the estimated values are passed to the stored procedure, with the
			// second and third parameters set to null.
			ItemStore.ExecuteScalar("jalsaRenSPLocal_CalculateProjectEstimatedMargin", parameters);

			// The default team is created only on the first save of a new project.
			if (e.IsNewItemSaving)
			{
				CreateDefaultTeam();
			}
		}

		/// <summary>
		/// A refresh recomputes only the actual profit and margin. The estimated pair keeps
		/// whatever values were loaded.
		/// </summary>
		private void OnParentFormRefreshed(object sender, jalsaRen.Core.GUI.EventArgs.FormEventArgs e)
		{
			CalculateMarginAndProfit();
		}

		/// <summary>
		/// Runs when a new item is created as related to another item. Only a parent from the
		/// Projects table is handled.
		/// </summary>
		private void OnNewRelatedItemCreated(object sender, jalsaRen.Core.GUI.EventArgs.LinkEventArgs args)
		{
			// This reacts only to items created from a project.
			if (args.ParentTableName != "Projects")
			{
				return;
			}
			// The superior relation is prefilled only when the licence allows superior projects.
			// It is marked not changed so it does not count as a user edit. Additional fields are
			// copied from the parent project regardless of the licence.
			if (!ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.SubProjects))
			{
				srtSuperiorProject.SetCurrentRelationInfo(args.ParentItemGuid);
				((jalsaRen.Core.GUI.Interfaces.IIsChanged)srtSuperiorProject).MakeNotChanged();
			}
			// Passing true is the only difference from the copy that follows a user's choice of
			// superior project, which uses FormCopyManager with two arguments.
			new ProjectsCopyManager(ItemStore).CopyAddtionalFields(args.ParentItemDataProvider, this, true);
		}

		/// <summary>
		/// Checks run in order: dates, the superior project's currency, the sub-projects'
		/// currencies, then a currency change on a project with a PROJECT_ORIGIN relation. The
		/// first failure sets one message and returns. DateTime.MinValue stands for an empty
		/// picker.
		/// </summary>
		private void OnValidateItem(object sender, jalsaRen.Core.GUI.EventArgs.OutlookFormValidationEventArgs e)
		{
			// Start is rejected only when it is at least one whole day after the real end. A later
			// hour on the same day gives diff.Days of 0 and passes.
			if (dtpProjectStart.DateTime != DateTime.MinValue && dtpProjectRealEnd.DateTime != DateTime.MinValue && dtpProjectStart.DateTime > dtpProjectRealEnd.DateTime)
			{
				// Start of 5 March 10:00 with a real end of 4 March 09:00 gives 1 day 1 hour, so
				// Days is 1 and validation fails. A real end of 4 March 11:00 gives 23 hours, so
				// Days is 0 and it passes.
				TimeSpan diff = dtpProjectStart.DateTime - dtpProjectRealEnd.DateTime;
				if (diff.Days > 0)
				{
					e.SetErrorMessage(GetFormResourceString("PROJECTSTART_OVERDATE"));
					return;
				}
			}
			// Currency checks run only when the price box has a currency selected. The superior
			// project and every sub-project must carry exactly this currency.
			Guid? currency = crbPrice.SelectedCurrencyKey;
			if (currency != null)
			{
				if (srtSuperiorProject.SelectedItemGuid != null)
				{
					// A superior project that no longer loads returns null and is skipped, so only
					// a project that actually loads can block the save.
					OutlookItem superiorProject = ItemStore.LoadItem(srtSuperiorProject.SelectedItemGuid.Value, "Projects");
					if (superiorProject != null)
					{
						if (!AreAllItemHavingTheSameCurrency(currency.Value, new OutlookItem[] { superiorProject }))
						{
							e.SetErrorMessage(GetFormResourceString("SUPERIOR_PROJECT_HAS_DIFFERENT_CURRENCY"));
							return;
						}
					}
				}
				// These are the items linked by the SUPERIORPROJECT relation. An empty array
				// passes the check.
				OutlookItem[] subProjects = GetSubProjects();
				if (!AreAllItemHavingTheSameCurrency(currency.Value, subProjects))
				{
					e.SetErrorMessage(GetFormResourceString("SUBPROJECT_HAS_DIFFERENT_CURRENCY"));
					return;
				}
				// Changing the currency of a saved project that has a PROJECT_ORIGIN relation
				// depends on the global settings. If cart prices are summarised on both projects
				// and leads, the change is refused. If they are summarised on projects only, the
				// user may open the lead to change its currency there, and validation is marked
				// handled either way.
				if (!ParentItemDetailForm.IsNewItem && IsCurrencyChanged(currency.Value) && ItemStore.IsRelationPresent(DataItem.ItemGuid, "PROJECT_ORIGIN"))
				{
					// The settings are read again on each validation, so changes made elsewhere
					// apply at once.
					GlobalSettingsManager globalSettingsManager = new GlobalSettingsManager(ItemStore, null);
					if (globalSettingsManager.SumarizeCartsPricesOnProjects)
					{
						if (globalSettingsManager.SumarizeCartsPricesOnLeads)
						{
							e.SetErrorMessage(this.GetResourceString("WarnProjectCurrencyCannotBeChanged"));
						}
						else
						{
							if (MessageBoxHelper.Ask(this.GetResourceString("WarnLeadCurrencyNeedsToBeChanged"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
							{
								OutlookItem originalLead = new RelationsManager(ItemStore).GetSingleRelatedItem(DataItem.ItemGuid, "PROJECT_ORIGIN");
								if (originalLead.FolderName != "Leads")
								{
									// The PROJECT_ORIGIN relation is expected to point to a Leads
									// record. Any other folder stops the operation with an
									// exception.
									throw new InvalidOperationException("'" + originalLead.FolderName + "' is unexpected folder name of item related to project with 'PROJECT_ORIGIN' relation");
								}
								ParentItemDetailForm.FormManager.OpenRecord(originalLead.ItemGuid, originalLead.FolderName, true);
							}

							// Set whether the user answered Yes or No. On Yes, the lead form is
							// opened as well.
							e.Handled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Recomputes the flag after the user leaves the box. On an existing project with price 0,
		/// typing an estimated price of 500 copies 500 into the price; when focus leaves, the flag
		/// turns false and later estimated edits no longer change the price.
		/// </summary>
		private void crbEstimatedPrice_Validated(object sender, EventArgs e)
		{
			SetCanUpdatePrice();
		}

		/// <summary>
		/// Once the user leaves the price box holding a non-zero value, SetPrice stops overwriting
		/// it on an existing project. Clearing the price back to 0 re-enables the copy.
		/// </summary>
		private void crbPrice_Validated(object sender, EventArgs e)
		{
			SetCanUpdatePrice();
		}

		/// <summary>
		/// Edits made while the form is still loading are ignored, so stored values are not
		/// recalculated when they are read in.
		/// </summary>
		private void crbOtherExpenses_EditValueChanged(object sender, EventArgs e)
		{
			if (!ParentItemDetailForm.FormLoaded)
			{
				return;
			}
			CalculateMarginAndProfit();
		}

		private void crbEstimatedPrice_EditValueChanged(object sender, EventArgs e)
		{
			// A new item is let through even before the form has loaded, so an estimated price set
			// during creation is copied into the price and the totals. Existing items wait for
			// FormLoaded, so loading stored values does not trigger recalculation.
			if (!ParentItemDetailForm.IsNewItem && !ParentItemDetailForm.FormLoaded)
			{
				return;
			}
			SetPrice();
			CalculateEstimatedMarginAndEstimatedProfit();
			CalculateMarginAndProfit();
		}

		/// <summary>
		/// Recomputes only the actual figures. The canUpdatePrice flag is left alone until the box
		/// is validated.
		/// </summary>
		private void crbPrice_EditValueChanged(object sender, EventArgs e)
		{
			if (!ParentItemDetailForm.FormLoaded)
			{
				return;
			}
			CalculateMarginAndProfit();
		}

		/// <summary>
		/// Estimated expenses change only the estimated profit and margin. The price is left alone.
		/// </summary>
		private void crbEstimatedPeopleExpenses_EditValueChanged(object sender, EventArgs e)
		{
			if (!ParentItemDetailForm.FormLoaded)
			{
				return;
			}
			CalculateEstimatedMarginAndEstimatedProfit();
		}

		/// <summary>
		/// Same as the people-expenses handler, but for estimated other expenses.
		/// </summary>
		private void crbEstimatedOtherExpenses_EditValueChanged(object sender, EventArgs e)
		{
			if (!ParentItemDetailForm.FormLoaded)
			{
				return;
			}
			CalculateEstimatedMarginAndEstimatedProfit();
		}

		/// <summary>
		/// Wired to EditValueChangedByUser in InitializeComponent. The prefill in
		/// OnNewRelatedItemCreated goes through SetCurrentRelationInfo instead.
		/// </summary>
		private void srtSuperiorProject_EditValueChangedByUser(object sender, jalsaRen.Core.GUI.EventArgs.ChangedEventArgs e)
		{
			CopyAdditionalFieldsValuesFromSuperiorProject();
		}

		/// <summary>
		/// Wired to the planned-end picker. It recomputes the delay whenever the picker holds a
		/// date.
		/// </summary>
		private void OnProjectEndChanged(object sender, EventArgs e)
		{
			// A cleared planned end is skipped here. SetDelay also empties the delay when the
			// planned end is null.
			if (dtpProjectEnd.EditValue == null)
			{
				return;
			}
			SetDelay();
		}

		/// <summary>
		/// Runs even when the real end is cleared. SetDelay then measures against today instead.
		/// </summary>
		private void OnProjectRealEndChanged(object sender, EventArgs e)
		{
			SetDelay();
		}

		/// <summary>
		/// Wired to the actual people-expenses box and skipped while the form loads.
		/// </summary>
		private void OnPeopleExpensesChanged(object sender, EventArgs eventArgs)
		{
			if(!ParentItemDetailForm.FormLoaded)
            {
				return;
            }

			CalculateMarginAndProfit();
		}

		/// <summary>
		/// Copy values from AF of superior project into AF of current project (parent)
		/// </summary>
		private void CopyAdditionalFieldsValuesFromSuperiorProject()
		{
			// This returns false as soon as any control for an additional field mapped from the
			// source folder already holds a value. The caller then asks before overwriting.
			bool CanCopyIntoAdditionalFields(OutlookItem sourceItem)
			{
				AdditionalFieldsManager additionalFieldsManager = new AdditionalFieldsManager(ItemStore);

				// Each additional field of the source folder is mapped to its counterpart in this
				// folder. Fields without a counterpart are dropped, and each remaining id becomes
				// a control name: id 12 gives "af_12".
				IEnumerable<string> additionalFieldControlNames = additionalFieldsManager.GetFields(sourceItem.FolderName)
				   .Select(sourceAF => additionalFieldsManager.GetAssociatedAdditionalFieldId(sourceItem.FolderName, sourceAF.Id, FolderName))
				   .Where(destinationAFID => destinationAFID != null)
				   .Select(destinationAFID => "af_" + destinationAFID.Value);

				foreach (string afControlName in additionalFieldControlNames)
				{
					// A name with no matching control on this panel is skipped.
					var afFieldControls = Controls.GetFieldControls(afControlName);
					if (!afFieldControls.IsEmpty())
					{
						// if any associated AF control is already filled, copying would overwrite its value
						bool hasFilledAF = afFieldControls.Any(ak => ak.IsFilled);
						if (hasFilledAF)
						{
							return false;
						}
					}
				}
			return true;
			}
			// Nothing is copied when the superior project is cleared.
			if (srtSuperiorProject.SelectedItemGuid != null)
			{
				// The loaded item goes straight into the check, which reads its FolderName.
				OutlookItem superiorProject = ItemStore.LoadItem(srtSuperiorProject.SelectedItemGuid.Value, "Projects");
				if(!CanCopyIntoAdditionalFields(superiorProject))
                {
					DialogResult dialogResult = MessageBoxHelper.Ask(GetFormResourceString("OVERWRITE_ADDITIONAL_FIELDS_BY_SUPERIOR"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (dialogResult != DialogResult.Yes)
					{
						return;
					}
				}
				// The dialog only appears when a filled field would be overwritten. If nothing is
				// filled, the copy proceeds without asking.
				var copyManager = new FormCopyManager(ItemStore);
				copyManager.CopyAddtionalFields(superiorProject, this);
			}
		}

		private void SetCanUpdatePrice()
		{
			// The price counts as untouched only while it is exactly 0. On an existing project,
			// SetPrice copies the estimated price over it only in that state, so a price the user
			// has typed is not replaced.
			canUpdatePrice = (crbPrice.NumericValue == 0);
		}

		private void SetDelay()
		{
			if (dtpProjectEnd.EditValue == null)
			{
				nbxDelay.EditValue = null;
				return;
			}
			int days;
			if (dtpProjectRealEnd.EditValue != null)
			{
				DateTime projectEndDate = dtpProjectRealEnd.DateTime;
				DateTime projectEnd = dtpProjectEnd.DateTime;
				// Taking .Date drops the times: a real end of 14 March 08:00 against a planned end
				// of 10 March 18:00 gives 4 days, not 3.
				days = projectEndDate.Date.Subtract(projectEnd.Date).Days;
			}
			else
			{
				days = DateTime.Now.Date.Subtract(dtpProjectEnd.DateTime.Date).Days;
			}
			// The delay is never negative. With a planned end of 10 March, a real end of 14 March
			// gives 4 and a real end of 8 March gives 0. Without a real end, today is compared
			// with the planned end, so the value grows each day the form is reopened.
			nbxDelay.EditValue = (days < 0) ? 0 : days;
		}

		/// <summary>
		/// Three gates must all pass, in this order: the price may be updated, the price box is
		/// editable, and the DuplicateProjectPrice global setting is on.
		/// </summary>
		private void SetPrice()
		{
			// Existing projects accept the copied price only while canUpdatePrice is set. New
			// projects always accept it.
			if (!ParentItemDetailForm.IsNewItem && !canUpdatePrice)
			{
				return;
			}
			if (!crbPrice.IsEditable)
			{
				return;
			}
			GlobalSettingsManager gsm = new GlobalSettingsManager(ItemStore, null);
			if (!gsm.DuplicateProjectPrice)
			{
				return;
			}
			// The raw EditValue is copied, so a cleared estimated price clears the price too. The
			// copy raises crbPrice_EditValueChanged, which recalculates once the form has loaded.
			crbPrice.EditValue = crbEstimatedPrice.EditValue;
		}

		private void CalculateEstimatedMarginAndEstimatedProfit()
		{
			decimal marginValue = 0;
			decimal profitValue = 0;
			decimal estimatedPrice = crbEstimatedPrice.NumericValue;
			profitValue = estimatedPrice - crbEstimatedOtherExpenses.NumericValue - crbEstimatedPeopleExpenses.NumericValue;
			if (estimatedPrice != 0)
			{
				// Margin is a fraction of the price. For example, a price of 1000 with expenses of
				// 300 + 200 gives a profit of 500 and a margin of 0.5, which the "%" mask shows as
				// 50 %. A zero price leaves the margin at 0 instead of dividing by zero, while the
				// profit can still be negative.
				marginValue = profitValue / estimatedPrice;
			}
			// The profit and margin boxes have no change handlers, so writing to them triggers no
			// further recalculation.
			crbEstimatedProfit.EditValue = profitValue;
			jalsaRenNBEstimatedMargin.EditValue = marginValue;
		}

		/// <summary>
		/// Called on refresh and after changes to the price, either actual expense, or the
		/// estimated price.
		/// </summary>
		private void CalculateMarginAndProfit()
		{
			decimal price = crbPrice.NumericValue;
			decimal marginValue = 0;
			decimal profitValue = 0;
			profitValue = price - crbPeopleExpenses.NumericValue - crbOtherExpenses.NumericValue;
			if (price != 0)
			{
				// This uses the same formula as the estimated margin, but built on the actual
				// price and expenses.
				marginValue = profitValue / price;
			}
			// For example, a price of 800 with people expenses of 900 and other expenses of 100
			// gives a profit of -200 and a margin of -0.25.
			jalsaRenNBMargin.EditValue = marginValue;
			crbProfit.EditValue = profitValue;
		}

		/// <summary>
		/// Copies the three count settings into fields. If any is on, it queries for sub-projects,
		/// using the same relation 30, direction 2 link that the superior-project filter excludes.
		/// </summary>
		private void CheckForSlaveProjects()
		{
			GlobalSettingsManager globalSettings = new GlobalSettingsManager(ItemStore, null);
			countEstimatedOtherExpenses = globalSettings.CountEstimatedOtherExpenses;
			countEstimatedPeopleExpenses = globalSettings.CountEstimatedPeopleExpenses;
			countEstimatedPrice = globalSettings.CountEstimatedPrice;
			// When all three settings are off, no query runs and the estimated boxes keep their
			// editable state.
			if (countEstimatedOtherExpenses || countEstimatedPeopleExpenses || countEstimatedPrice)
			{
				string query = "SELECT Projects.EstimatedPeopleExpenses, Projects.EstimatedOtherExpenses, Projects.EstimatedPrice " +
							"FROM Relations INNER JOIN Projects ON Relations.ItemGUID2 = Projects.ItemID " +
							"WHERE (Relations.RelationTypeID = 30) AND (Relations.Direction = 2) AND (Relations.ItemGUID1 = @SuperiorProjectItemGUID)";

				// Here the item GUID is bound as a parameter, not written into the query text.
				DataSet subProjectsSet = ItemStore.SearchItemsIntoDataSet(query, new[] { new DbQueryParameter("@SuperiorProjectItemGUID", DataItem.ItemGuid) });
				// The estimated boxes become numeric read-only only when sub-projects exist. The
				// global settings decide which of the three totals are counted from them.
				if (!subProjectsSet.DataSetHasData())
				{
					return;
				}
				// NumericPart locks only the amount. A box whose setting is off gets None and
				// stays fully editable.
				crbEstimatedOtherExpenses.ReadOnly = countEstimatedOtherExpenses ? CurrencyBoxReadOnlyType.NumericPart : CurrencyBoxReadOnlyType.None;
				crbEstimatedPeopleExpenses.ReadOnly = countEstimatedPeopleExpenses ? CurrencyBoxReadOnlyType.NumericPart : CurrencyBoxReadOnlyType.None;
				crbEstimatedPrice.ReadOnly = countEstimatedPrice ? CurrencyBoxReadOnlyType.NumericPart : CurrencyBoxReadOnlyType.None;
			}
		}

		/// <summary>
		/// Compares one currency against each item's CurrencyEn column and returns on the first
		/// mismatch.
		/// </summary>
		private bool AreAllItemHavingTheSameCurrency(Guid currencyGuid, OutlookItem[] items)
		{
			// An empty list passes the check, so a project without sub-projects is never blocked
			// here.
			if (items.IsEmpty())
			{
				return true;
			}
			foreach (OutlookItem item in items)
			{
				Guid? itemCurrency = item.GetGuid("CurrencyEn");
				// An item with no currency counts as different, because a null Guid? never equals
				// a Guid.
				if (currencyGuid != itemCurrency)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the Projects items related to this item through SUPERIORPROJECT. OnValidateItem
		/// checks each of them against the chosen currency.
		/// </summary>
		private OutlookItem[] GetSubProjects()
		{
			RelationsManager relManager = new RelationsManager(ItemStore);
			return relManager.GetRelatedItemsAsOutlookItems(DataItem.ItemGuid, "Projects", "SUPERIORPROJECT");
		}

		private bool IsCurrencyChanged(Guid curentCurrencyGuid)
		{
			// Reloads the stored copy of this item, so the comparison is against the saved
			// currency rather than the one being edited.
			OutlookItem item = ItemStore.LoadItem(DataItem);
			if (item == null)
			{
				// If the stored item cannot be loaded, the currency is treated as changed.
				return true;
			}
			Guid? originalCurrencyGuid = item.GetGuid("CurrencyEn");

			// A stored record without a currency also counts as a change.
			return !originalCurrencyGuid.HasValue || originalCurrencyGuid.Value != curentCurrencyGuid;
		}

		/// <summary>
		/// Looks up a resource string for this container through the GetResourceString extension.
		/// </summary>
		private string GetFormResourceString(string resourceKey)
		{
			return this.GetResourceString(resourceKey);
		}

		/// <summary>
		/// Disposes the components container when there is one, then lets the base dispose the
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// BeginInit and SuspendLayout hold back the editors while their properties are set;
		/// EndInit and ResumeLayout release them at the end. Here every change handler used above
		/// gets attached. All nine currency boxes use CurrencyField "CurrencyEn". Every currency
		/// box except the two profit boxes sets TrackDateChanged, which fits the per-amount Changed
		/// dates that OnBeforeSaved reads. The margin boxes use a "%" mask, so a stored fraction of
		/// 0.25 displays as 25 %.
		/// </summary>
		private void InitializeComponent()
		{
			deNextStep = new jalsaRenDateEdit();
			deLastActivity = new jalsaRenDateEdit();
			nbxEstimatedWorkHours = new jalsaRenNumericBox();
			crbEstimatedOtherExpenses = new jalsaRenCurrencyBox();
			jalsaRenNBEstimatedMargin = new jalsaRenNumericBox();
			dtpProjectStart = new jalsaRenDateEdit();
			crbEstimatedPeopleExpenses = new jalsaRenCurrencyBox();
			dtpProjectEnd = new jalsaRenDateEdit();
			crbEstimatedPrice = new jalsaRenCurrencyBox();
			cbxPaymentType = new jalsaRenEnumComboBox();
			jalsaRenECBProjectOrigin = new jalsaRenEnumComboBox();
			tbxHID = new jalsaRenNumericBox();
			txtProjectName = new jalsaRenTextBox();
			cboType = new jalsaRenWorkflowTypeComboBox();
			nbxTotalWorkHours = new jalsaRenNumericBox();
			crbPrice = new jalsaRenCurrencyBox();
			crbPeopleExpenses = new jalsaRenCurrencyBox();
			dtpProjectRealEnd = new jalsaRenDateEdit();
			crbOtherExpenses = new jalsaRenCurrencyBox();
			jalsaRenNBMargin = new jalsaRenNumericBox();
			nbxDelay = new TextEdit();
			srtSuperiorProject = new Controls.SuperiorProjectSingleRelationTextBox();
			srtContactPerson = new jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox();
			srtCustomer = new jalsaRen.Core.FormsCommon.Controls.ParentContactsTextBox();
			crbLicensePrice = new jalsaRenCurrencyBox();
			jalsaRenNBLicensesCount = new jalsaRenNumericBox();
			dtpInvoiceDate = new jalsaRenDateEdit();
			dtpPaymentDate = new jalsaRenDateEdit();
			nbxPaymentMaturity = new jalsaRenNumericBox();
			crbEstimatedProfit = new jalsaRenCurrencyBox();
			crbProfit = new jalsaRenCurrencyBox();
			picPicture = new jalsaRenPhotoBox();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deNextStep).Properties).CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deNextStep).Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deLastActivity).Properties).CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deLastActivity).Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) nbxEstimatedWorkHours.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) jalsaRenNBEstimatedMargin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectStart).Properties).CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectStart).Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectEnd).Properties).CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectEnd).Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) tbxHID.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) txtProjectName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) nbxTotalWorkHours.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectRealEnd).Properties).CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectRealEnd).Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) jalsaRenNBMargin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) nbxDelay.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) jalsaRenNBLicensesCount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpInvoiceDate).Properties).CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpInvoiceDate).Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpPaymentDate).Properties).CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpPaymentDate).Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) nbxPaymentMaturity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit) picPicture.Properties)).BeginInit();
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
			deNextStep.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			deNextStep.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			deNextStep.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
			deNextStep.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			deNextStep.Properties.ReadOnly = true;
			deNextStep.Properties.ShowWeekNumbers = true;
			deNextStep.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			deNextStep.Size = new System.Drawing.Size(203, 20);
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
			deLastActivity.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			deLastActivity.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			deLastActivity.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
			deLastActivity.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			deLastActivity.Properties.ReadOnly = true;
			deLastActivity.Properties.ShowWeekNumbers = true;
			deLastActivity.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			deLastActivity.Size = new System.Drawing.Size(203, 20);
			deLastActivity.TabIndex = 39;
			// 
			// nbxEstimatedWorkHours
			// 
			nbxEstimatedWorkHours.Field = "EstimatedWorkHours";
			nbxEstimatedWorkHours.Location = new System.Drawing.Point(466, 83);
			nbxEstimatedWorkHours.MinimumSize = new System.Drawing.Size(60, 20);
			nbxEstimatedWorkHours.Name = "nbxEstimatedWorkHours";
			nbxEstimatedWorkHours.Properties.Appearance.Options.UseTextOptions = true;
			nbxEstimatedWorkHours.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			nbxEstimatedWorkHours.Properties.Mask.EditMask = "d";
			nbxEstimatedWorkHours.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			nbxEstimatedWorkHours.Properties.Mask.UseMaskAsDisplayFormat = true;
			nbxEstimatedWorkHours.Size = new System.Drawing.Size(161, 20);
			nbxEstimatedWorkHours.TabIndex = 7;
			nbxEstimatedWorkHours.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
			// 
			// crbEstimatedOtherExpenses
			// 
			crbEstimatedOtherExpenses.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbEstimatedOtherExpenses.Appearance.Options.UseBackColor = true;
			crbEstimatedOtherExpenses.CurrencyField = "CurrencyEn";
			crbEstimatedOtherExpenses.EmptyCurrencyTypeAllowed = false;
			crbEstimatedOtherExpenses.Field = "EstimatedOtherExpenses";
			crbEstimatedOtherExpenses.Location = new System.Drawing.Point(466, 131);
			crbEstimatedOtherExpenses.Margin = new System.Windows.Forms.Padding(0);
			crbEstimatedOtherExpenses.Name = "crbEstimatedOtherExpenses";
			crbEstimatedOtherExpenses.Size = new System.Drawing.Size(161, 20);
			crbEstimatedOtherExpenses.TabIndex = 9;
			crbEstimatedOtherExpenses.TrackDateChanged = true;
			crbEstimatedOtherExpenses.EditValueChanged += crbEstimatedOtherExpenses_EditValueChanged;
			// 
			// jalsaRenNBEstimatedMargin
			// 
			jalsaRenNBEstimatedMargin.Field = "EstimatedMargin";
			jalsaRenNBEstimatedMargin.Location = new System.Drawing.Point(461, 176);
			jalsaRenNBEstimatedMargin.MinimumSize = new System.Drawing.Size(60, 20);
			jalsaRenNBEstimatedMargin.Name = "jalsaRenNBEstimatedMargin";
			jalsaRenNBEstimatedMargin.Properties.Appearance.Options.UseTextOptions = true;
			jalsaRenNBEstimatedMargin.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			jalsaRenNBEstimatedMargin.Properties.Mask.EditMask = "###,##0.0# %";
			jalsaRenNBEstimatedMargin.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			jalsaRenNBEstimatedMargin.Properties.Mask.UseMaskAsDisplayFormat = true;
			jalsaRenNBEstimatedMargin.Size = new System.Drawing.Size(155, 20);
			jalsaRenNBEstimatedMargin.TabIndex = 11;
			jalsaRenNBEstimatedMargin.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
			// 
			// dtpProjectStart
			// 
			dtpProjectStart.EditValue = null;
			dtpProjectStart.Field = "ProjectStart";
			dtpProjectStart.InitValue = DateTimePickerInitValueType.None;
			dtpProjectStart.Location = new System.Drawing.Point(466, 35);
			dtpProjectStart.MinimumSize = new System.Drawing.Size(80, 20);
			dtpProjectStart.Name = "dtpProjectStart";
			dtpProjectStart.Properties.Appearance.Options.UseTextOptions = true;
			dtpProjectStart.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			dtpProjectStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dtpProjectStart.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			dtpProjectStart.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
			dtpProjectStart.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			dtpProjectStart.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			dtpProjectStart.Size = new System.Drawing.Size(161, 20);
			dtpProjectStart.TabIndex = 5;
			// 
			// crbEstimatedPeopleExpenses
			// 
			crbEstimatedPeopleExpenses.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbEstimatedPeopleExpenses.Appearance.Options.UseBackColor = true;
			crbEstimatedPeopleExpenses.CurrencyField = "CurrencyEn";
			crbEstimatedPeopleExpenses.EmptyCurrencyTypeAllowed = false;
			crbEstimatedPeopleExpenses.Field = "EstimatedPeopleExpenses";
			crbEstimatedPeopleExpenses.Location = new System.Drawing.Point(466, 107);
			crbEstimatedPeopleExpenses.Margin = new System.Windows.Forms.Padding(0);
			crbEstimatedPeopleExpenses.Name = "crbEstimatedPeopleExpenses";
			crbEstimatedPeopleExpenses.Size = new System.Drawing.Size(161, 20);
			crbEstimatedPeopleExpenses.TabIndex = 8;
			crbEstimatedPeopleExpenses.TrackDateChanged = true;
			crbEstimatedPeopleExpenses.EditValueChanged += crbEstimatedPeopleExpenses_EditValueChanged;
			// 
			// dtpProjectEnd
			// 
			dtpProjectEnd.EditValue = null;
			dtpProjectEnd.Field = "ProjectEnd";
			dtpProjectEnd.Location = new System.Drawing.Point(466, 59);
			dtpProjectEnd.MinimumSize = new System.Drawing.Size(80, 20);
			dtpProjectEnd.Name = "dtpProjectEnd";
			dtpProjectEnd.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			dtpProjectEnd.Properties.Appearance.Options.UseTextOptions = true;
			dtpProjectEnd.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			dtpProjectEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dtpProjectEnd.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			dtpProjectEnd.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
			dtpProjectEnd.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			dtpProjectEnd.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			dtpProjectEnd.Size = new System.Drawing.Size(161, 20);
			dtpProjectEnd.TabIndex = 6;
			dtpProjectEnd.EditValueChanged += OnProjectEndChanged;
			// 
			// crbEstimatedPrice
			// 
			crbEstimatedPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbEstimatedPrice.Appearance.Options.UseBackColor = true;
			crbEstimatedPrice.CurrencyField = "CurrencyEn";
			crbEstimatedPrice.EmptyCurrencyTypeAllowed = false;
			crbEstimatedPrice.Field = "EstimatedPrice";
			crbEstimatedPrice.Location = new System.Drawing.Point(466, 155);
			crbEstimatedPrice.Margin = new System.Windows.Forms.Padding(0);
			crbEstimatedPrice.Name = "crbEstimatedPrice";
			crbEstimatedPrice.Size = new System.Drawing.Size(161, 20);
			crbEstimatedPrice.TabIndex = 10;
			crbEstimatedPrice.TrackDateChanged = true;
			crbEstimatedPrice.EditValueChanged += crbEstimatedPrice_EditValueChanged;
			crbEstimatedPrice.Validated += crbEstimatedPrice_Validated;
			// 
			// cbxPaymentType
			// 
			cbxPaymentType.EnumType = "PaymentType";
			cbxPaymentType.Field = "PaymentTypeEn";
			cbxPaymentType.Location = new System.Drawing.Point(95, 107);
			cbxPaymentType.MinimumSize = new System.Drawing.Size(60, 20);
			cbxPaymentType.Name = "cbxPaymentType";
			cbxPaymentType.Size = new System.Drawing.Size(208, 20);
			cbxPaymentType.TabIndex = 3;
			// 
			// jalsaRenECBProjectOrigin
			// 
			jalsaRenECBProjectOrigin.EnumType = "ProjectOrigin";
			jalsaRenECBProjectOrigin.Field = "ProjectOriginEn";
			jalsaRenECBProjectOrigin.Location = new System.Drawing.Point(95, 131);
			jalsaRenECBProjectOrigin.MinimumSize = new System.Drawing.Size(60, 20);
			jalsaRenECBProjectOrigin.Name = "jalsaRenECBProjectOrigin";
			jalsaRenECBProjectOrigin.Size = new System.Drawing.Size(208, 20);
			jalsaRenECBProjectOrigin.TabIndex = 4;
			// 
			// tbxHID
			// 
			tbxHID.Field = "HID";
			tbxHID.Location = new System.Drawing.Point(95, 59);
			tbxHID.MinimumSize = new System.Drawing.Size(60, 20);
			tbxHID.Name = "tbxHID";
			tbxHID.Properties.Appearance.Options.UseTextOptions = true;
			tbxHID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			tbxHID.Properties.Mask.EditMask = "d";
			tbxHID.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			tbxHID.Properties.Mask.UseMaskAsDisplayFormat = true;
			tbxHID.Properties.MaxLength = 256;
			tbxHID.Properties.ReadOnly = true;
			tbxHID.Size = new System.Drawing.Size(208, 20);
			tbxHID.TabIndex = 1;
			tbxHID.TabStop = false;
			tbxHID.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
			// 
			// txtProjectName
			// 
			txtProjectName.Field = "ProjectName";
			txtProjectName.Location = new System.Drawing.Point(95, 35);
			txtProjectName.MinimumSize = new System.Drawing.Size(60, 20);
			txtProjectName.Name = "txtProjectName";
			txtProjectName.Properties.MaxLength = 256;
			txtProjectName.Size = new System.Drawing.Size(208, 20);
			txtProjectName.TabIndex = 0;
			// 
			// cboType
			// 
			cboType.EmptyValueAllowed = false;
			cboType.EnumType = "ProjectType";
			cboType.Field = "TypeEn";
			cboType.Location = new System.Drawing.Point(95, 83);
			cboType.MinimumSize = new System.Drawing.Size(60, 20);
			cboType.Name = "cboType";
			cboType.Size = new System.Drawing.Size(208, 20);
			cboType.TabIndex = 2;
			// 
			// nbxTotalWorkHours
			// 
			nbxTotalWorkHours.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			nbxTotalWorkHours.Field = "TotalWorkHours";
			nbxTotalWorkHours.Location = new System.Drawing.Point(743, 83);
			nbxTotalWorkHours.MinimumSize = new System.Drawing.Size(60, 20);
			nbxTotalWorkHours.Name = "nbxTotalWorkHours";
			nbxTotalWorkHours.Properties.Appearance.Options.UseTextOptions = true;
			nbxTotalWorkHours.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			nbxTotalWorkHours.Properties.Mask.EditMask = "##############0.00";
			nbxTotalWorkHours.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			nbxTotalWorkHours.Properties.Mask.UseMaskAsDisplayFormat = true;
			nbxTotalWorkHours.Size = new System.Drawing.Size(227, 20);
			nbxTotalWorkHours.TabIndex = 14;
			nbxTotalWorkHours.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
			// 
			// crbPrice
			// 
			crbPrice.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			crbPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbPrice.Appearance.Options.UseBackColor = true;
			crbPrice.CurrencyField = "CurrencyEn";
			crbPrice.EmptyCurrencyTypeAllowed = false;
			crbPrice.Field = "Price";
			crbPrice.Location = new System.Drawing.Point(743, 155);
			crbPrice.Margin = new System.Windows.Forms.Padding(0);
			crbPrice.Name = "crbPrice";
			crbPrice.Size = new System.Drawing.Size(227, 20);
			crbPrice.TabIndex = 17;
			crbPrice.TrackDateChanged = true;
			crbPrice.EditValueChanged += crbPrice_EditValueChanged;
			crbPrice.Validated += crbPrice_Validated;
			// 
			// crbPeopleExpenses
			// 
			crbPeopleExpenses.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			crbPeopleExpenses.CurrencyField = "CurrencyEn";
			crbPeopleExpenses.EmptyCurrencyTypeAllowed = false;
			crbPeopleExpenses.Field = "PeopleExpenses";
			crbPeopleExpenses.Location = new System.Drawing.Point(743, 107);
			crbPeopleExpenses.Margin = new System.Windows.Forms.Padding(0);
			crbPeopleExpenses.Name = "crbPeopleExpenses";
			crbPeopleExpenses.Size = new System.Drawing.Size(227, 20);
			crbPeopleExpenses.TabIndex = 15;
			crbPeopleExpenses.TrackDateChanged = true;
			crbPeopleExpenses.EditValueChanged += OnPeopleExpensesChanged;
			// 
			// dtpProjectRealEnd
			// 
			dtpProjectRealEnd.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			dtpProjectRealEnd.EditValue = null;
			dtpProjectRealEnd.Field = "ProjectRealEnd";
			dtpProjectRealEnd.Location = new System.Drawing.Point(743, 59);
			dtpProjectRealEnd.MinimumSize = new System.Drawing.Size(80, 20);
			dtpProjectRealEnd.Name = "dtpProjectRealEnd";
			dtpProjectRealEnd.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			dtpProjectRealEnd.Properties.Appearance.Options.UseTextOptions = true;
			dtpProjectRealEnd.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			dtpProjectRealEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dtpProjectRealEnd.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			dtpProjectRealEnd.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
			dtpProjectRealEnd.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			dtpProjectRealEnd.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			dtpProjectRealEnd.Size = new System.Drawing.Size(227, 20);
			dtpProjectRealEnd.TabIndex = 13;
			dtpProjectRealEnd.EditValueChanged += OnProjectRealEndChanged;
			// 
			// crbOtherExpenses
			// 
			crbOtherExpenses.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			crbOtherExpenses.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbOtherExpenses.Appearance.Options.UseBackColor = true;
			crbOtherExpenses.CurrencyField = "CurrencyEn";
			crbOtherExpenses.EmptyCurrencyTypeAllowed = false;
			crbOtherExpenses.Field = "OtherExpenses";
			crbOtherExpenses.Location = new System.Drawing.Point(743, 131);
			crbOtherExpenses.Margin = new System.Windows.Forms.Padding(0);
			crbOtherExpenses.Name = "crbOtherExpenses";
			crbOtherExpenses.Size = new System.Drawing.Size(227, 20);
			crbOtherExpenses.TabIndex = 16;
			crbOtherExpenses.TrackDateChanged = true;
			crbOtherExpenses.EditValueChanged += crbOtherExpenses_EditValueChanged;
			// 
			// jalsaRenNBMargin
			// 
			jalsaRenNBMargin.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			jalsaRenNBMargin.Field = "Margin";
			jalsaRenNBMargin.Location = new System.Drawing.Point(732, 176);
			jalsaRenNBMargin.MinimumSize = new System.Drawing.Size(60, 20);
			jalsaRenNBMargin.Name = "jalsaRenNBMargin";
			jalsaRenNBMargin.Properties.Appearance.Options.UseTextOptions = true;
			jalsaRenNBMargin.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			jalsaRenNBMargin.Properties.Mask.EditMask = "###,##0.0# %";
			jalsaRenNBMargin.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			jalsaRenNBMargin.Properties.Mask.UseMaskAsDisplayFormat = true;
			jalsaRenNBMargin.Size = new System.Drawing.Size(221, 20);
			jalsaRenNBMargin.TabIndex = 18;
			jalsaRenNBMargin.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Double;
			// 
			// nbxDelay
			// 
			nbxDelay.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			nbxDelay.Location = new System.Drawing.Point(743, 35);
			nbxDelay.Name = "nbxDelay";
			nbxDelay.Properties.Appearance.Options.UseTextOptions = true;
			nbxDelay.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			nbxDelay.Properties.Mask.EditMask = "d";
			nbxDelay.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			nbxDelay.Properties.Mask.UseMaskAsDisplayFormat = true;
			nbxDelay.Properties.ReadOnly = true;
			nbxDelay.Size = new System.Drawing.Size(227, 20);
			nbxDelay.TabIndex = 12;
			nbxDelay.TabStop = false;
			// 
			// srtSuperiorProject
			// 
			srtSuperiorProject.DisplayMember = "ProjectName";
			srtSuperiorProject.LayoutFolderName = "Projects";
			srtSuperiorProject.LayoutKey = "SuperiorProject";
			srtSuperiorProject.Location = new System.Drawing.Point(123, 296);
			srtSuperiorProject.MinimumSize = new System.Drawing.Size(160, 20);
			srtSuperiorProject.Name = "srtSuperiorProject";
			srtSuperiorProject.PermissionKey = "SuperiorProject";
			srtSuperiorProject.RelationType = "SUPERIORPROJECT";
			srtSuperiorProject.Size = new System.Drawing.Size(180, 20);
			srtSuperiorProject.TabIndex = 21;
			srtSuperiorProject.TableName = "Projects";
			srtSuperiorProject.TooTipTranslate = "ChooseSuperiorProject";
			srtSuperiorProject.EditValueChangedByUser += srtSuperiorProject_EditValueChangedByUser;
			// 
			// srtContactPerson
			// 
			srtContactPerson.DisplayMember = "FileAs";
			srtContactPerson.LayoutFolderName = "Projects";
			srtContactPerson.LayoutKey = "ContactPerson";
			srtContactPerson.Location = new System.Drawing.Point(123, 272);
			srtContactPerson.MinimumSize = new System.Drawing.Size(160, 20);
			srtContactPerson.Name = "srtContactPerson";
			srtContactPerson.ParentRelationTextBox = srtCustomer;
			srtContactPerson.PermissionKey = "ContactPerson";
			srtContactPerson.RelationType = "CONTACTPERSON";
			srtContactPerson.Size = new System.Drawing.Size(180, 20);
			srtContactPerson.TabIndex = 20;
			srtContactPerson.TableName = "Contacts";
			srtContactPerson.TooTipTranslate = "ChooseContactPerson";
			// 
			// srtCustomer
			// 
			srtCustomer.ChildRelationTextBox = srtContactPerson;
			srtCustomer.DisplayMember = "CompanyName";
			srtCustomer.LayoutFolderName = "Projects";
			srtCustomer.LayoutKey = "Customer";
			srtCustomer.Location = new System.Drawing.Point(123, 248);
			srtCustomer.MinimumSize = new System.Drawing.Size(160, 20);
			srtCustomer.Name = "srtCustomer";
			srtCustomer.PermissionKey = "Customer";
			srtCustomer.RelationType = "CUSTOMER";
			srtCustomer.Size = new System.Drawing.Size(180, 20);
			srtCustomer.TabIndex = 19;
			srtCustomer.TableName = "Companies";
			srtCustomer.TooTipTranslate = "ChoseCustomer";
			// 
			// crbLicensePrice
			// 
			crbLicensePrice.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			crbLicensePrice.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbLicensePrice.Appearance.Options.UseBackColor = true;
			crbLicensePrice.CurrencyField = "CurrencyEn";
			crbLicensePrice.EmptyCurrencyTypeAllowed = false;
			crbLicensePrice.Field = "LicensePrice";
			crbLicensePrice.Location = new System.Drawing.Point(734, 272);
			crbLicensePrice.Margin = new System.Windows.Forms.Padding(0);
			crbLicensePrice.Name = "crbLicensePrice";
			crbLicensePrice.Size = new System.Drawing.Size(236, 20);
			crbLicensePrice.TabIndex = 26;
			crbLicensePrice.TrackDateChanged = true;
			// 
			// jalsaRenNBLicensesCount
			// 
			jalsaRenNBLicensesCount.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			jalsaRenNBLicensesCount.Field = "LicensesCount";
			jalsaRenNBLicensesCount.Location = new System.Drawing.Point(734, 248);
			jalsaRenNBLicensesCount.MinimumSize = new System.Drawing.Size(60, 20);
			jalsaRenNBLicensesCount.Name = "jalsaRenNBLicensesCount";
			jalsaRenNBLicensesCount.Properties.Appearance.Options.UseTextOptions = true;
			jalsaRenNBLicensesCount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			jalsaRenNBLicensesCount.Properties.Mask.EditMask = "d";
			jalsaRenNBLicensesCount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			jalsaRenNBLicensesCount.Properties.Mask.UseMaskAsDisplayFormat = true;
			jalsaRenNBLicensesCount.Size = new System.Drawing.Size(236, 20);
			jalsaRenNBLicensesCount.TabIndex = 25;
			jalsaRenNBLicensesCount.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
			// 
			// dtpInvoiceDate
			// 
			dtpInvoiceDate.EditValue = null;
			dtpInvoiceDate.Field = "InvoiceIssueDate";
			dtpInvoiceDate.Location = new System.Drawing.Point(423, 248);
			dtpInvoiceDate.MinimumSize = new System.Drawing.Size(80, 20);
			dtpInvoiceDate.Name = "dtpInvoiceDate";
			dtpInvoiceDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			dtpInvoiceDate.Properties.Appearance.Options.UseTextOptions = true;
			dtpInvoiceDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			dtpInvoiceDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dtpInvoiceDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			dtpInvoiceDate.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
			dtpInvoiceDate.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			dtpInvoiceDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			dtpInvoiceDate.Size = new System.Drawing.Size(204, 20);
			dtpInvoiceDate.TabIndex = 22;
			// 
			// dtpPaymentDate
			// 
			dtpPaymentDate.EditValue = null;
			dtpPaymentDate.Field = "InvoicePaymentDate";
			dtpPaymentDate.Location = new System.Drawing.Point(423, 296);
			dtpPaymentDate.MinimumSize = new System.Drawing.Size(80, 20);
			dtpPaymentDate.Name = "dtpPaymentDate";
			dtpPaymentDate.Properties.Appearance.Options.UseTextOptions = true;
			dtpPaymentDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			dtpPaymentDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dtpPaymentDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			dtpPaymentDate.Properties.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 997);
			dtpPaymentDate.Properties.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			dtpPaymentDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			dtpPaymentDate.Size = new System.Drawing.Size(204, 20);
			dtpPaymentDate.TabIndex = 24;
			// 
			// nbxPaymentMaturity
			// 
			nbxPaymentMaturity.Field = "PaymentMaturity";
			nbxPaymentMaturity.Location = new System.Drawing.Point(423, 272);
			nbxPaymentMaturity.MinimumSize = new System.Drawing.Size(60, 20);
			nbxPaymentMaturity.Name = "nbxPaymentMaturity";
			nbxPaymentMaturity.Properties.Appearance.Options.UseTextOptions = true;
			nbxPaymentMaturity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			nbxPaymentMaturity.Properties.Mask.EditMask = "d";
			nbxPaymentMaturity.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			nbxPaymentMaturity.Properties.Mask.UseMaskAsDisplayFormat = true;
			nbxPaymentMaturity.Size = new System.Drawing.Size(204, 20);
			nbxPaymentMaturity.TabIndex = 23;
			nbxPaymentMaturity.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
			// 
			// crbEstimatedProfit
			// 
			crbEstimatedProfit.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbEstimatedProfit.Appearance.Options.UseBackColor = true;
			crbEstimatedProfit.CurrencyField = "CurrencyEn";
			crbEstimatedProfit.EmptyCurrencyTypeAllowed = false;
			crbEstimatedProfit.Field = "EstimatedProfit";
			crbEstimatedProfit.Location = new System.Drawing.Point(466, 179);
			crbEstimatedProfit.Name = "crbEstimatedProfit";
			crbEstimatedProfit.Size = new System.Drawing.Size(161, 20);
			crbEstimatedProfit.TabIndex = 41;
			crbEstimatedProfit.TrackDateChanged = false;
			// 
			// crbProfit
			// 
			crbProfit.Appearance.BackColor = System.Drawing.Color.Transparent;
			crbProfit.Appearance.Options.UseBackColor = true;
			crbProfit.CurrencyField = "CurrencyEn";
			crbProfit.EmptyCurrencyTypeAllowed = false;
			crbProfit.Field = "Profit";
			crbProfit.Location = new System.Drawing.Point(743, 179);
			crbProfit.Name = "crbProfit";
			crbProfit.Size = new System.Drawing.Size(227, 20);
			crbProfit.TabIndex = 41;
			crbProfit.TrackDateChanged = false;
			// 
			// picPicture
			// 
			picPicture.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
			picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
			picPicture.Field = "Picture";
			picPicture.Name = "picPicture";
			picPicture.Properties.Appearance.BackColor = Color.Transparent;
			picPicture.Properties.Appearance.Options.UseBackColor = true;
			picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			picPicture.Properties.NullText = " ";
			picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
			picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			picPicture.TabIndex = 1;
			// 
			// ItemDetailContainerBase
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Name = "ItemDetailContainerBase";
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deNextStep).Properties).CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deNextStep).Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deLastActivity).Properties).CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) deLastActivity).Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) nbxEstimatedWorkHours.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) jalsaRenNBEstimatedMargin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectStart).Properties).CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectStart).Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectEnd).Properties).CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectEnd).Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) tbxHID.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) txtProjectName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) nbxTotalWorkHours.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectRealEnd).Properties).CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpProjectRealEnd).Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) jalsaRenNBMargin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) nbxDelay.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) jalsaRenNBLicensesCount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpInvoiceDate).Properties).CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpInvoiceDate).Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpPaymentDate).Properties).CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((jalsaRen.Core.GUI.Common.Editors.ClearableControls.ClearableDateEdit) dtpPaymentDate).Properties).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) nbxPaymentMaturity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) ((DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit) picPicture.Properties)).EndInit();
			ResumeLayout(false);
		}
    }
}
