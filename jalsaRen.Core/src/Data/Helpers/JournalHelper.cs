using System;
using System.Collections.Generic;

using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>
    /// Helper for methods using Journal web elements
    /// </summary>
    public class JournalHelper : ItemWithSuperiorItemRelationsHelperBase
	{
		private readonly List<string> superiorItemFolders = new List<string> { "Leads", "Projects" };

		/// <summary>
		/// Initializes a new instance of the <see cref="JournalHelper" /> class.
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		public JournalHelper(IItemStore itemStore) : base(itemStore, "Journal")
		{
		}

		/// <summary>
		/// Determines whether this instance if <paramref name="folderName"/> is superior folder for Jounal.
		/// </summary>
		/// <param name="folderName">Name of the folder.</param>
		/// <returns>True, when this instance is superior folder to Journal; False otherwise.</returns>
		public bool IsSuperiorItemFolder(string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			return superiorItemFolders.Contains(folderName);
		}

		/// <summary>
		/// Gets the expected relations for book of sale with the superior item.
		/// </summary>
		/// <param name="userGuid">The user GUID.</param>
		/// <param name="journalGuid">The Journal GUID.</param>
		/// <param name="superiorItem">The superior item.</param>
		/// <returns>Array of expected relations</returns>
		public UniqueRelation[] GetSuperiorRelations(Guid userGuid, Guid journalGuid, ItemIdentificator superiorItem)
		{
			if (superiorItem == null)
			{
				throw new ArgumentNullException("superiorItem");
			}
			List<UniqueRelation> results = new List<UniqueRelation>();
			string superiorItemRelation = null;
			Guid? customerGuid = null;
			Guid? contactGuid = null;
			switch (superiorItem.FolderName)
			{
				// The switch decides the relation type to the superior item and which company and
				// contact relations are added as well.
				case "Marketing":
					superiorItemRelation = "MARKETING";
					break;
				case "Leads":
					superiorItemRelation = "SUPERIORITEM";
					LeadsHelper leadsHelper = new LeadsHelper(this.itemStore);
					customerGuid = leadsHelper.GetCustomerGuid(superiorItem.ItemGuid);
					contactGuid = leadsHelper.GetContactPersonGuid(superiorItem.ItemGuid);
					break;
				case "Projects":
					superiorItemRelation = "SUPERIORITEM";
					ProjectsHelper projectsHelper = new ProjectsHelper(this.itemStore);
					customerGuid = projectsHelper.GetCustomerGuid(superiorItem.ItemGuid);
					contactGuid = projectsHelper.GetContactPersonGuid(superiorItem.ItemGuid);
					break;
				case "Companies":
					superiorItemRelation = "COMPANY";
					break;
				// A contact adds its company as well, but no separate contact relation is added,
				// because the item itself is the contact.
				case "Contacts":
					ContactsHelper contactsHelper = new ContactsHelper(this.itemStore);
					customerGuid = contactsHelper.GetRelatedCompanyGuid(superiorItem.ItemGuid);
					superiorItemRelation = "CONTACT";
					break;
				case "Tasks":
					TasksHelper tasksHelper = new TasksHelper(this.itemStore);
					superiorItemRelation = "GENERAL";
					customerGuid = tasksHelper.GetCompanyGuid(superiorItem.ItemGuid);
					contactGuid = tasksHelper.GetContactGuid(superiorItem.ItemGuid);
					// A task's own superior item is also linked to the journal, with a
					// SUPERIORITEM relation.
					ItemIdentificator superiorTaskItem = tasksHelper.GetSuperiorItem(superiorItem.ItemGuid);
					if (superiorTaskItem != null)
					{
						results.Add(new UniqueRelation(journalGuid, superiorTaskItem.ItemGuid, "Journal", superiorTaskItem.FolderName, userGuid, "SUPERIORITEM"));
					}
					break;
				default:
					// Null means the folder is not supported. TryCreateSuperiorRelations turns
					// this into false and saves nothing.
					return null;
			}
			// The direct relation is added after any task superior relation, so for tasks the
			// array holds the task's superior item first.
			results.Add(new UniqueRelation(journalGuid, superiorItem.ItemGuid, "Journal", superiorItem.FolderName, userGuid, superiorItemRelation));
			if (customerGuid != null)
			{
				results.Add(new UniqueRelation(journalGuid, customerGuid.Value, "Journal", "Companies", userGuid, "COMPANY"));
			}
			if (contactGuid != null)
			{
				results.Add(new UniqueRelation(journalGuid, contactGuid.Value, "Journal", "Contacts", userGuid, "CONTACT"));
			}

			return results.ToArray();
		}

		/// <summary>
		/// Tries to creates not-existing relations with superior item.
		/// </summary>
		/// <param name="userGuid">The user GUID.</param>
		/// <param name="journalGuid">The Journal GUID.</param>
		/// <param name="superiorItemIdentificator">The superior item.</param>
		/// <returns>True, when relations is find correctly or was created otherwise, false.</returns>
		public bool TryCreateSuperiorRelations(Guid userGuid, Guid journalGuid, ItemIdentificator superiorItemIdentificator)
		{
			// Relations are saved one by one. A failure partway through leaves the earlier ones
			// saved.
			var relations = GetSuperiorRelations(userGuid, journalGuid, superiorItemIdentificator);
			if (relations == null)
			{
				return false;
			}
			foreach (var relation in relations)
			{
				relation.SaveRelation(itemStore);
			}
			return true;
		}

		#region Static methods

		/// <summary>
		/// Gets the GUID of Enum Item value JournalType - Marketing Response
		/// </summary>
		/// <param name="itemStore">The item store to search in</param>
		/// <returns>the guid of JournalType - Marketing Response value</returns>
		public static Guid GetResponseJournalTypeGuid(Interfaces.ILocalItemStore itemStore)
		{
			return GetResponseJournalTypeGuid(new EnumerationsManager(itemStore, true));
		}

		internal static Guid GetResponseJournalTypeGuid(EnumerationsManager enumerationsManager)
		{
			return enumerationsManager.GetEnumValueItemByName("JournalType - Marketing Response", "JournalType").ItemGuid;
		}

		public DateTime GetFirstAcceptableDate()
		{
			return Convert.ToDateTime(itemStore.ExecuteScalarValuedFunction("GetJournalFirstAcceptableDate"));
		}

		#endregion
	}
}
