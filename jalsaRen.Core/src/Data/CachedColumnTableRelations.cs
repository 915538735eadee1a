/*
 * Holds a static map from each item folder name to the collection of cached-column relations of
 * that folder's items. From that map it builds, on demand, a reverse view per folder: which item
 * folders have relations whose RelatedTable equals that folder, and with which relation types.
 * GetRelatedItemsReversed scans Collection once per folder name and caches the result in a private
 * dictionary guarded by a lock, so later calls return the stored object. GetFolderDisplayField
 * maps a folder name to its display column and is also called while Collection itself is being
 * initialized, to build a SQL display expression.
 */
using System.Collections.Generic;
using jalsaRen.Core.Collections;
using System.Linq;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
public static class CachedColumnTableRelations
	{
		/// <summary>
		/// Cache of reverse lookups keyed by the folder name passed to GetRelatedItemsReversed. A
		/// value can be null, meaning no item folder relates to that folder. Entries are only added
		/// and never removed, so a result reflects Collection as it was at the first call for that
		/// name.
		/// </summary>
		private static readonly Dictionary<string, ReadOnlyDictionary<string, string[]>> reversedCollection = new Dictionary<string, ReadOnlyDictionary<string, string[]>>();

		#region Public Static Methods and Operators

		/// <summary>
		/// Return dictionary of item tables, in which some items references passed folderName. Related item are retrieved from passed relation Collection with passed relationType
		/// </summary>
		/// <param name="folderName">Folder name</param>
		public static ReadOnlyDictionary<string, string[]> GetRelatedItemsReversed(string folderName)
		{
			// Fast path: a name already cached, including one cached as null, returns without
			// taking the lock.
			if (reversedCollection.ContainsKey(folderName))
				return reversedCollection[folderName];

			// Building the entry and adding it both happen under the lock on the cache itself.
			lock (reversedCollection)
			{
				// Re-checked inside the lock because another caller may have added the name
				// between the first check and getting the lock; without this check, the
				// Dictionary.Add below would throw on the duplicate key.
				if (!reversedCollection.ContainsKey(folderName))
				{
					Dictionary<string, string[]> dict = new Dictionary<string, string[]>();
					// Keys of Collection are distinct, so each item folder is added to dict at
					// most once and dict.Add cannot collide.
					foreach (string itemName in Collection.Keys)
					{
						//EN: Get all fields from differnt Item name folder for particular table e.g. CACHECUSTOMER for all related item folders
						//CZ: Najít všechny položky z jiného Item name folderu, které obsahují do nějaké tabulky záznamy příbuzné s 'Customers'
						var grp = Collection[itemName].Where(x => x.RelatedTable.Equals(folderName));

						// Only folders with at least one matching relation are kept. Their
						// relation types are listed in the collection's order and repeats are
						// kept, so a folder with three relations matching folderName yields a
						// three-element array.
						if (!grp.IsEmpty())
							dict.Add(itemName, grp.Select(x => x.RelationType).ToArray());
					}

					// An empty result is cached as null rather than as an empty dictionary, so
					// callers must check for null; caching it still prevents a rescan for that
					// name.
					reversedCollection.Add(folderName, dict.Count == 0 ? null : new ReadOnlyDictionary<string, string[]>(dict));
				}

				return reversedCollection[folderName];
			}
		}

		/// <summary>
		/// Returns the column used as display text for a folder's items. The string switch is exact
		/// and case-sensitive, so any unlisted or differently cased name, such as "Contacts" or
		/// "companies", gets "FileAs". Collection's Contacts entry uses it to build
		/// RelatedTable.CompanyName + ISNULL(' [' + CAST(RelatedTable.ID AS NVARCHAR(16)) + ']',
		/// ''). In SQL Server this turns name X with ID 5 into 'X [5]'. When ID is NULL, the
		/// bracketed part becomes NULL and ISNULL replaces it with '', leaving just 'X'.
		/// </summary>
		public static string GetFolderDisplayField(string folderName)
		{
			switch (folderName)
			{
				case "Companies":
					return "CompanyName";
				case "Groups":
					return "GroupName";
				case "Documents":
					return "DocName";
				case "Projects":
					return "ProjectName";
				// Tasks and Emails share the Subject column.
				case "Tasks":
				case "Emails":
					return "Subject";
				default:
					return "FileAs";
			}
		}

		#endregion Public Static Methods and Operators

		/// <summary>
		/// Relation definitions per item folder, keyed by folder name. The dictionary's contents
		/// are publicly mutable; GetRelatedItemsReversed reads them, and changes made after a
		/// folder name has been cached are not seen for that name. Several entries under one key
		/// share their first argument and differ only in the second, as with the MEETING_* entries
		/// under Calendar, and the reverse lookup returns all of their relation types together.
		/// </summary>
		public static readonly Dictionary<string, CachedColumnTableRelationCollection> Collection = new Dictionary<string, CachedColumnTableRelationCollection>
		{
			{
				"Bonuses", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Projects", "BONUSPROJECT"),
					new CachedColumnTableRelation("Users", "BONUSPERSON", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Calendar", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Leads", "TASKPARENT"), 
					new CachedColumnTableRelation("Projects", "TASKPARENT"),
					new CachedColumnTableRelation("Companies", "TASKPARENT"),
					new CachedColumnTableRelation("Contacts", "TASKPARENT", false, ',', null, 1280),
					new CachedColumnTableRelation("Marketing", "TASKPARENT"),
					new CachedColumnTableRelation("Companies", "MEETING_ACCEPTED", true, ';'),
					new CachedColumnTableRelation("Contacts", "MEETING_ACCEPTED", true, ';'),
					new CachedColumnTableRelation("Users", "MEETING_ACCEPTED", true, ';'),
					new CachedColumnTableRelation("Companies", "MEETING_DECLINED", true, ';'),
					new CachedColumnTableRelation("Contacts", "MEETING_DECLINED", true, ';'),
					new CachedColumnTableRelation("Users", "MEETING_DECLINED", true, ';'),
					new CachedColumnTableRelation("Companies", "MEETING_NONE", true, ';'),
					new CachedColumnTableRelation("Contacts", "MEETING_NONE", true, ';'),
					new CachedColumnTableRelation("Users", "MEETING_NONE", true, ';'),
					new CachedColumnTableRelation("Companies", "MEETING_TENTATIVE", true, ';'),
					new CachedColumnTableRelation("Contacts", "MEETING_TENTATIVE", true, ';'),
					new CachedColumnTableRelation("Users", "MEETING_TENTATIVE", true, ';')
				}
			}, 
			{
				"Carts", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Leads", "CART"),
					new CachedColumnTableRelation("Projects", "CART"),
					new CachedColumnTableRelation("Companies", "CUSTOMER"),
					new CachedColumnTableRelation("Contacts", "CONTACTPERSON", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Children", new CachedColumnTableRelationCollection 
				{ new CategoriesCachedColumnTableRelation() }
			},
			{
				"Contacts", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Companies", "COMPANY"),
					new CachedColumnTableRelation("Companies", "GENERAL", "RelatedTable." + GetFolderDisplayField("Companies") + " + ISNULL(' [' + CAST(RelatedTable.ID AS NVARCHAR(16)) + ']', '')", true, ',', "_FileAsID" ),
					new CachedColumnTableRelation("Companies", "GENERAL", true, ';'),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Companies", new CachedColumnTableRelationCollection
				{ new CategoriesCachedColumnTableRelation() }
			},
			{
				"Documents", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Projects", "SUPERIORITEM"),
					new CachedColumnTableRelation("Leads", "SUPERIORITEM"),
					new CachedColumnTableRelation("Marketing", "SUPERIORITEM"),
					new CachedColumnTableRelation("Companies", "COMPANY"),
					new CachedColumnTableRelation("Contacts", "CONTACT", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Emails", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Projects", "OUTLOOKPROJECT"),
					new CachedColumnTableRelation("Leads", "OUTLOOKPROJECT"),
					new CachedColumnTableRelation("Marketing", "OUTLOOKPROJECT"),
					new CategoriesCachedColumnTableRelation(),
					new CachedColumnTableRelation("Companies", "GENERAL", true, ';'),
					new CachedColumnTableRelation("Contacts", "GENERAL", true, ';')
				}
			},
			{
				"Goals", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Users", "GOAL", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Goods", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Goods", "SUPERIORGOOD"),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"GoodsInCart", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Projects", "PROJECT"),
					new CachedColumnTableRelation("Leads", "PROJECT")
				}
			},
			{
				"Journal", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Projects", "SUPERIORITEM"),
					new CachedColumnTableRelation("Leads", "SUPERIORITEM"),
					new CachedColumnTableRelation("Companies", "COMPANY"),
					new CachedColumnTableRelation("Contacts", "CONTACT", false, ',', null, 1280),
					new CachedColumnTableRelation("Marketing", "MARKETING"),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Knowledge", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Users", "KNOWLEDGE", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Leads", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Marketing", "MARKETING"),
					new CachedColumnTableRelation("Companies", "CUSTOMER"),
					new CachedColumnTableRelation("Contacts", "CONTACTPERSON", false, ',', null, 1280),
					new CachedColumnTableRelation("Users", "GENERAL", true, ';'),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Marketing", new CachedColumnTableRelationCollection
				{
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Projects", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Companies", "CUSTOMER"),
					new CachedColumnTableRelation("Contacts", "CONTACTPERSON", false, ',', null, 1280),
					new CachedColumnTableRelation("Projects", "SUPERIORPROJECT"),
					new CachedColumnTableRelation("Users", "SUPERVISOR", false, ',', null, 1280),
					new CachedColumnTableRelation("Users", "TEAM", true, ';'),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Salaries", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Users", "RATE", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"SalePrices", new CachedColumnTableRelationCollection
				{
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Tasks", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Projects", "TASKPARENT"),
					new CachedColumnTableRelation("Leads", "TASKPARENT"),
					new CachedColumnTableRelation("Marketing", "TASKPARENT"),
					new CachedColumnTableRelation("Tasks", "TASKPARENT", "RelatedTable.FileAs", false, ',', null, 1280),
					new CachedColumnTableRelation("Projects", "TOPLEVELPROJECT"),
					new CachedColumnTableRelation("Leads", "TOPLEVELPROJECT"),
					new CachedColumnTableRelation("Marketing", "TOPLEVELPROJECT"),
					new CachedColumnTableRelation("Companies", "COMPANY"),
					new CachedColumnTableRelation("Contacts", "CONTACT", false, ',', null, 1280),
					new CachedColumnTableRelation("Users", "TASKDELEGATOR", false, ',', null, 1280),
					new CachedColumnTableRelation("Users", "TASKSOLVER", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Training", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Users", "TRAINING", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"Users", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Users", "SUPERVISOR", false, ',', null, 1280),
				}
			},
			{
				"Vacation", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Users", "VACATION", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation()
				}
			},
			{
				"WorkReports", new CachedColumnTableRelationCollection
				{
					new CachedColumnTableRelation("Projects", "PROJECT"),
					new CachedColumnTableRelation("Leads", "PROJECT"),
					new CachedColumnTableRelation("Users", "PERSON", false, ',', null, 1280),
					new CategoriesCachedColumnTableRelation(),
					new CachedColumnTableRelation("Companies", "GENERAL", true, ';'),
					new CachedColumnTableRelation("Contacts", "GENERAL", true, ';'),
					new CachedColumnTableRelation("Tasks", "TASK")
				}
			}
		};
	}
}
