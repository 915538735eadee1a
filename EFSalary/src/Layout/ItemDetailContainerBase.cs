/*
 * Drives the salary-rate detail panel whose controls are bound to record fields by the designer
 * code. Initialize hooks three parent-form events: a related-item event that caches the user
 * record, a validation step that blocks a second overlapping default salary for that user, and a
 * pre-save step that stores both cost amounts converted to the default currency. The constructor
 * ties the two currency boxes and the two date edits together, and two initial-state handlers
 * preset the Default checkbox and the workload value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.FormsCommon;

namespace EFSalary.Layout
{
	public partial class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		//currencySynchronizator - sychronizacja kontrolek typu edytor wartości pieniężnej z kontrolkami typu wybór (jalsaRenCurrencyBoxFormSynchronizator)
		private readonly jalsaRenCurrencyBoxFormSynchronizator currencySynchronizator;

		//walidator: dtpValidFrom i dtpValidTo
		private readonly StartDateEndDateValidator startDateEndDateValidator;

		public ItemDetailContainerBase()
		{
			InitializeComponent();

			// Both currency boxes are bound to the same CurrencyEn field, so they are synchronised
			// through this one object.
			currencySynchronizator = new jalsaRenCurrencyBoxFormSynchronizator(this, crbAdditionalCosts, crbPersonalCosts);

			startDateEndDateValidator = new StartDateEndDateValidator(dtpValidFrom, dtpValidTo);
		}

		//ustawia kontrolkę znajdującą się na formatce 
		public override jalsaRenTypeComboBox ItemTypeControl { get { return cboSalaryType; } }

		#region settings

		public override bool CreateRelationWithCurrentUserOnNewItemCreated { get { return false; } }

		#endregion

		#region operations

		protected override void Initialize(IDataItemDetailForm parentForm)
		{
			base.Initialize(parentForm);

			// The handlers are attached only here, so validation and conversion take effect only
			// once the base form has called Initialize.
			parentForm.ValidateItem += OnValidateItem;
			parentForm.BeforeSaved += OnBeforeSaved;
			parentForm.NewRelatedItemCreated += OnNewRelatedItemCreated;
		}

		/// <summary>
		/// User record for the RATE relation. It is set when the related item is created, or looked
		/// up on first validation.
		/// </summary>
		private OutlookItem userItem;

		private void OnValidateItem(object sender, OutlookFormValidationEventArgs e)
		{
			// formatka dodania nowego - pobranie rekordu użytkownika na podstawie relacji
			if (chbDefault.Checked)
			{
				if (userItem == null)
				{
					userItem = new RelationsManager(ItemStore).GetSingleRelatedItem(
						ItemGuid, "Users", "RATE");
				}
				// With no user found, the check is skipped and validation passes.
				if (userItem != null && this.CheckDefaultSalary(ItemStore, userItem.ItemGuid, dtpValidFrom.DateTime, dtpValidTo.DateTime, ItemGuid))
				{
					MessageBoxHelper.Inform(string.Format(this.GetResourceString("DefaultSalaryAlreadyExist"), userItem.FileAs), MessageBoxButtons.OK);
					e.Handled = true;
				}
			}
		}

		private void OnNewRelatedItemCreated(object sender, LinkEventArgs args)
		{
			userItem = ItemStore.LoadItem(args.ParentItemGuid, args.ParentTableName);
		}

		private void OnBeforeSaved(object sender, CancelEventArgs e)
		{
			// Each editable amount is converted at the ValidFrom date and written to its
			// DefaultCurrency field. A read-only box leaves its converted field unchanged.
			new CurrencyConvertErrorHelper(Parent, ItemStore).NotifyOnError(e, currencyHelper =>
				{
					Guid currencyGuid = DataItem.GetGuid("CurrencyEn").Value;
					DateTime date = (DateTime)DataItem["ValidFrom"];

					if (crbAdditionalCosts.IsEditable)
					{
						decimal? d = DataItem.GetDecimal("AdditionalCosts");
						DataItem.SetDecimal("AdditionalCostsDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(d, currencyGuid, date));
					}

					if (crbPersonalCosts.IsEditable)
					{
						decimal?  d = DataItem.GetDecimal("SupergrossSalary");
						DataItem.SetDecimal("SupergrossSalaryDefaultCurrency", currencyHelper.ConvertToDefaultCurrency(d, currencyGuid, date));
					}
				});
		}

		private void OnWorkLoadSetInitialState(object sender, EventArgs e)
		{
			// A stored workload of zero is kept. If there is no DataItem or no stored value, 40 is
			// used.
			if (DataItem?["Workload"] != null) return;

			nbWorkLoad.EditValue = 40;
		}

		private void OnCheckBoxDefaultSetInitialState(object sender, EventArgs e)
		{
            chbDefault.Checked = true;
        }

        //Sprawdza, czy już istnieje już  obowiązujący (aktualny) rekord stawki zatrudnienia o zaznaczonej opcji Domyślny. Zwraca true, jeśli znalazł.
        //<param name="userGuid">Identyfikator użytkownika</param>
        //<param name="validFrom">Data od</param>
        //<param name="validTo">Data do</param>
        bool CheckDefaultSalary(ILocalItemStore itemStore, Guid userGuid, DateTime validFrom, DateTime validTo, Guid itemGuid)
		{
			var filter = "";
			// A From-only check looks for any default salary that ends after validFrom or has no
			// end. A range check looks for one that starts before validTo and either has no end or
			// ends after validFrom, which is the usual interval overlap test. The current item is
			// excluded, so re-saving it does not clash with itself.
			if (validTo == DateTime.MinValue)
				filter = string.Format("[Default] <> 0 " +
													 " AND ({0}.ValidTo > CAST('{1}' AS DateTime) OR {0}.ValidTo IS NULL)" +
													 " AND {0}.ItemID <> '{2}'"
												 , "Salaries", validFrom.ToString("yyyyMMdd"), itemGuid);
			else
				filter = string.Format("[Default] <> 0 " +
													" AND ( ({0}.ValidTo IS NULL AND {0}.ValidFrom < CAST('{2}' AS DateTime)) OR " +
													"   ({0}.ValidTo > CAST('{1}' AS DateTime) AND {0}.ValidFrom < CAST('{2}' AS DateTime)) ) " +
													"AND {0}.ItemID <> '{3}'"
												, "Salaries", validFrom.ToString("yyyyMMdd"), validTo.ToString("yyyyMMdd"), itemGuid);

			var salaries = new RelationsManager(itemStore).GetRelatedItems(
				userGuid, "Salaries", "RATE", filter, null);

			// A single matching record is enough to return true.
			return salaries.DataSetHasData();
		}

		#endregion
	}
}
