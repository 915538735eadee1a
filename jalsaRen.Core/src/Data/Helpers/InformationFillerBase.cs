using System;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;


namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Base class for TaskInformationFiller and AppointmentInformationFiller
	/// </summary>
	/// <typeparam name="TItemStore">Type of itemstore</typeparam>
	public abstract class InformationFillerBase<TItemStore> where TItemStore : ILocalItemStore
	{
		#region Fields
		/// <summary>
		/// Ends the prefix that names the superior item, e.g. "Company: ".
		/// </summary>
		private const string TASK_SUBJECT_PREFIX_TERMINATOR = ": ";

		/// <summary>
		/// Itemstore
		/// </summary>
		protected TItemStore itemStore;

		/// <summary>
		/// Superior item
		/// </summary>
		protected OutlookItem superiorItem;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="itemStore">Itemstore</param>
		public InformationFillerBase(TItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			this.itemStore = itemStore;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Updates item parameters
		/// </summary>
		/// <param name="item">Item which has to be updated</param>
		/// <param name="superiorItem">Superior item</param>
		/// <param name="previousSuperiorItem">Previous superior item</param>
		public virtual void UpdateItemParameters(IIndexableDataItem item, OutlookItem superiorItem, OutlookItem previousSuperiorItem = null)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (superiorItem == null)
			{
				throw new ArgumentNullException("superiorItem");
			}

			this.superiorItem = superiorItem;
		}

		/// <summary>
		/// Resets item parameters
		/// </summary>
		/// <param name="item">Item to reset parameters on</param>
		/// <param name="previousSuperiorItem">Previous superior item</param>
		public virtual void ResetItemParameters(IIndexableDataItem item, OutlookItem previousSuperiorItem)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (previousSuperiorItem == null)
			{
				throw new ArgumentNullException("previousSuperiorItem");
			}

			superiorItem = previousSuperiorItem;
		}

		/// <summary>
		/// Determines if subject has a prefix.
		/// </summary>
		/// <param name="item">Appointment/Task</param>
		/// <param name="superiorItem">Superior item</param>
		/// <param name="previousSuperiorItem">Previous superior item</param>
		/// <returns>Value indicating if prefix can be added to subject</returns>
		public virtual bool CanPrefillDataOnItem(IIndexableDataItem item, OutlookItem superiorItem, OutlookItem previousSuperiorItem = null)
		{
			// The subject cell may hold a non-string value, so it is read through
			// Convert.ToString, which gives an empty string for null rather than throwing.
			string originalSubject = Convert.ToString(item[Constants.Column.Subject]);
			string superiorItemSubject = previousSuperiorItem != null
				? GetItemSubject(previousSuperiorItem)
				: null;

			if (!String.IsNullOrEmpty(superiorItemSubject))
			{
				// The old superior item's prefix is removed first so that its own terminator does
				// not count as an existing prefix; only the new superior item's prefix should
				// block prefilling.
				originalSubject = originalSubject.Replace(GetItemSubject(previousSuperiorItem), null);
			}

			// A subject that still contains the terminator after that removal is taken to already
			// carry some prefix, so no new one may be added.
			return originalSubject.IndexOf(TASK_SUBJECT_PREFIX_TERMINATOR) < 0;
		}

		/// <summary>
		/// Gets subject prefix of the superior item, e.g. 'Company: ' or, for an item related to a company, 'Company - Name: '
		/// </summary>
		/// <param name="superiorItem">Superior item</param>
		/// <returns>Item subject</returns>
		protected virtual string GetItemSubject(OutlookItem superiorItem = null)
		{
			if (superiorItem == null)
			{
				superiorItem = this.superiorItem;
			}

			if (superiorItem == null)
			{
				throw new InvalidOperationException("superiorItem cannot be null");
			}

			// Folder names are compared as literal strings here, so a renamed folder falls through
			// to the default branch and gets a name-only prefix.
			switch (superiorItem.FolderName)
			{
				case "Companies":
					{
						return String.Format("{0}: ", superiorItem.GetString(Constants.Column.CompanyName));
					}

				case "Contacts":
				case "Projects":
				case "Leads":
					// Contacts only get the company part when the global setting asks for it;
					// Projects and Leads always try to add it.
					if (superiorItem.FolderName == "Contacts"
						&& new GlobalSettingsManager(itemStore).AddCompanyNameToItemPrefixWhenSuperiorItemIsContact == false)
					{
						return String.Format("{0}: ", superiorItem.GetString(Constants.Column.FileAs, string.Empty));
					}
					var relatedCompanyName = GetRelatedCompanyName(superiorItem);
					// With no related company name the prefix degrades to the item's own file-as
					// name, e.g. "Smith: " instead of "Acme - Smith: ".
					if (string.IsNullOrEmpty(relatedCompanyName))
					{
						return String.Format("{0}: ", superiorItem.GetString(Constants.Column.FileAs, string.Empty));
					}

					return String.Format("{0} - {1}: ", relatedCompanyName, superiorItem.GetString(Constants.Column.FileAs, string.Empty));


				default:
					{
						return String.Format("{0}: ", superiorItem.GetString(Constants.Column.FileAs, string.Empty));
					}
			}
		}

		private string GetRelatedCompanyName(OutlookItem superiorItem)
		{
			// A lead's free-text customer column takes precedence over any company relation, so a
			// lead can show a company name that has no company item behind it.
			if (superiorItem.FolderName == "Leads" && superiorItem.IsValueSet(Constants.Column.Customer, false))
			{
				return superiorItem.GetString(Constants.Column.Customer);
			}

			// The relation type depends on the superior item's folder, so each folder resolves its
			// company through its own relation.
			var relatedCompany = new RelationsManager(itemStore).GetSingleRelatedItem(superiorItem.ItemGuid, Relation.GetCompanyRelationType(superiorItem.FolderName));
			if (relatedCompany == null || !relatedCompany.IsValueSet(Constants.Column.CompanyName, false))
			{
				return null;
			}

			return relatedCompany.GetString(Constants.Column.CompanyName);
		}
		#endregion
	}
}
