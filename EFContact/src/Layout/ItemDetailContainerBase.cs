/*
 * Backs a contact detail panel. The constructor groups the business address editors into one
 * wrapper that the address-copy calls fill in. It also hooks company selection so that picking a
 * company copies that company's web page and address into the contact. Before a save, the Prefix
 * and Suffix text is filled from the chosen enumeration entries, and the save is stopped if a
 * matching contact already exists. After a new contact is saved, a categorize dialog is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;

namespace EFContact.Layout
{
	/// <summary>
	/// Represents the panel control containing form controls
	/// </summary>
	[EditingSet(EditingSet.System)]
	public partial class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		#region Construction and destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemDetailContainerBase"/> class.
		/// </summary>
		public ItemDetailContainerBase()
		{
			InitializeComponent();

			// This must come after InitializeComponent, because the wrapper takes the business
			// address controls that InitializeComponent creates.
			this.businessAddressControlsWrapper = new AddressControlsWrapper(this.txtBusinessStreet, this.txtBusinessCity,
				this.txtBusinessState, this.txtBusinessPostalCode, this.cboBusinessCountry, this.txtBusinessPoBox);

			// Only the EditValueChangedByUser event of the company box is used to start copying
			// the company's web page and address.
			this.srtCompany.EditValueChangedByUser += this.OnCompanyEditValueChangedByUser;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the combo box with item type.
		/// </summary>
		public override jalsaRenTypeComboBox ItemTypeControl
		{
			get { return this.cboType; }
		}

		#endregion

		#region Overriden methods

		/// <summary>
		/// Called before the form is saved.
		/// </summary>
		/// <param name="detailForm">The detail form.</param>
		/// <param name="e">The event args.</param>
		protected override void OnBeforeSave(IDataItemDetailForm detailForm, CancelEventArgs e)
		{
			// This runs before the duplicate check, so the Prefix and Suffix text is written into
			// the data item even when the save is then cancelled.
			this.UpdatePrefixAndSuffix();

			string duplicatedContactFullName;
			Guid? duplicatedContactGuid;
			// If no duplicate is reported, the method returns and the save goes ahead.
			if (!new ContactsHelper(this.ItemStore).IsContactDuplicate(this.ParentItemDetailForm.DataItem, out duplicatedContactFullName, out duplicatedContactGuid))
			{
				return;
			}

			DialogResult result = MessageBoxHelper.Ask(
				this,
				string.Format(this.GetResourceString("SAME_CONTACT_EXISTS"), duplicatedContactFullName),
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1
			);

			if (result == DialogResult.Yes)
			{
				// A Yes answer opens the existing contact in a new window. It is found through the
				// folder name of the current form and the guid of the duplicate.
				WindowManager.OpenWindow(((ILinkableDataItemContainer)this.ParentItemDetailForm).FolderName, duplicatedContactGuid.Value, null);
			}

			// The save is cancelled on every path that reaches this line, whatever the user
			// answered.
			e.Cancel = true;
		}

		protected override void OnAfterSaved(IDataItemDetailForm detailForm, SaveItemEventArgs e)
		{
			if (e.IsNewItemSaving)
			{
				// This runs only for the first save of a new item. It offers to categorize just
				// this contact's guid.
				CategorizeContacts.ShowCategorizeDialog(this.ItemStore, new Guid[] { ((ILinkableDataItemContainer)this.ParentItemDetailForm).ItemGuid }, false);
			}
		}

		protected override void OnNewRelatedItemCreated(IDataItemDetailForm detailForm, LinkEventArgs args)
		{
			// Related items created under any other parent table leave the panel unchanged.
			if (args.ParentTableName != @"Companies")
			{
				return;
			}

			jalsaRen.Core.Data.OutlookItem parentItem = this.ItemStore.LoadItem(args.ParentItemGuid, args.ParentTableName);

			this.businessAddressControlsWrapper.CopyAddressFrom(parentItem,
				CopyAddressHelperBase.GetSourceAddressPrefix(this.ItemStore, args.ParentTableName), true);

			// Unlike the user-selection path, this overwrites the web page without any check or
			// prompt.
			this.txtWWW.Text = parentItem.GetString(OutlookFieldNames.WebPage);
		}

		#endregion

		#region Event handlers

		private void OnCompanyEditValueChangedByUser(object sender, ChangedEventArgs e)
		{
			// The handler returns when no guid is selected or when an unbound item is chosen,
			// because there is no stored company to load.
			if (!this.srtCompany.SelectedItemGuid.HasValue || this.srtCompany.IsUnboundItemSelected)
			{
				return;
			}

			jalsaRen.Core.Data.OutlookItem selectedCompany = this.ItemStore.LoadItem(this.srtCompany.SelectedItemGuid.Value, this.srtCompany.SelectedItemFolderName);

			if (this.CanCopyWebPage(selectedCompany))
			{
				this.txtWWW.Text = selectedCompany.GetString(OutlookFieldNames.WebPage);
			}

			// The address is copied only when the helper's CanCopy allows it. That check is done
			// after the web page step, so it does not affect the web page.
			CopyAddressHelper helper = new CopyAddressHelper(this.ItemStore, selectedCompany, this.businessAddressControlsWrapper, jalsaRen.Core.Constants.Tables.Contacts);
			if (!helper.CanCopy())
			{
				return;
			}

			helper.Copy();
		}

		private bool CanCopyWebPage(jalsaRen.Core.Data.OutlookItem companyItem)
		{
			// The web page is not copied when the field is read-only or hidden in the layout.
			if (!this.txtWWW.IsEditable || this.IsControlHidden(this.txtWWW))
			{
				return false;
			}

			string selectedCompanyWebPage = companyItem.GetString(OutlookFieldNames.WebPage);
			if (string.IsNullOrEmpty(selectedCompanyWebPage))
			{
				return false;
			}

			// Four cases are checked in order. If the company's page is empty or already matches
			// the field, nothing is copied. If the field is empty, the page is copied without
			// asking. Otherwise the user is asked before the current text is replaced.
			if (this.txtWWW.Text == selectedCompanyWebPage)
			{
				return false;
			}

			if (string.IsNullOrEmpty(this.txtWWW.Text))
			{
				return true;
			}

			return MessageBoxHelper.Ask(
				string.Format(this.GetResourceString("PromptUpdateWebPageByCompany"), companyItem.FileAs, this.CompanyName),
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1
			) == DialogResult.Yes;
		}

		#endregion

		#region Private methods

		private void UpdatePrefixAndSuffix()
		{
			jalsaRen.Core.Data.OutlookItem item = this.ParentItemDetailForm.DataItem;

			// The method does nothing if neither enumeration field is set. It does not build an
			// EnumerationsManager in that case.
			if (item[OutlookFieldNames.PrefixEn] == null && item[OutlookFieldNames.SuffixEn] == null)
			{
				return;
			}

			EnumerationsManager manager = new EnumerationsManager(this.ItemStore, true);

			// Each text field is set only when its enumeration guid is not null. A cleared
			// enumeration leaves the earlier Prefix or Suffix text as it was.
			if (item[OutlookFieldNames.PrefixEn] != null)
			{
				item[OutlookFieldNames.Prefix] = manager.GetEnumValue(item.GetGuid(OutlookFieldNames.PrefixEn).Value, "PrefixType");
			}

			if (item[OutlookFieldNames.SuffixEn] != null)
			{
				item[OutlookFieldNames.Suffix] = manager.GetEnumValue(item.GetGuid(OutlookFieldNames.SuffixEn).Value, "SuffixType");
			}
		}

		/// <summary>
		/// Gets a value indicating whether this control is hidden.
		/// </summary>
		/// <param name="control">The control to be checked.</param>
		/// <returns>
		/// True if this control is hidden in layout. Otherwise false.
		/// </returns>
		/// <exception cref="T:System.ArgumentNullException">
		/// 	<paramref name="control"/> is <see langword="null"/>.
		/// </exception>
		private bool IsControlHidden(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException(@"control");
			}

			return control.GetLayoutControlItem(false).IsHidden;
		}

		#endregion
	}
}
