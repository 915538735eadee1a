/*
 * Copies field values from a supervised item onto another copy of the same record, column by
 * column, and compares items for conflict handling. The two UpdateUnsynchronizedFields overloads
 * share one path: the short one resolves the folder's table definition and passes its default view
 * to the long one. The long one checks each column against the ignore list, the system flag and
 * the current user's column permissions, then copies the values that differ. The comparison
 * methods hand off to OutlookItemComparer, and IsModifiedBySameUser checks whether both items
 * carry the same modifier.
 */
using System;
using System.Linq;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Data
{
	public class ConflictSupervisor : ConflictSupervisorBase
	{
		private const string MODIFIED_BY_GUID_FIELD_NAME = "ModifiedByGUID";
		private const string OWNER_GUID_FIELD_NAME = "OwnerGUID";

		public ConflictSupervisor(IUserLicenseLocalItemStore itemStore, OutlookItem supervisedItem) : base(itemStore, supervisedItem)
		{
		}

		/// <summary>
		/// Does nothing when the folder has no table definition; otherwise the folder's default
		/// view decides which columns get a permission check.
		/// </summary>
		public void UpdateUnsynchronizedFields(OutlookItem itemToUpdate)
		{
			TableDefinition tableDefinition = ModuleManager.GetTableDefinition(itemStore, supervisedItem.FolderName);

			if (tableDefinition == null)
			{
				return;
			}

			UpdateUnsynchronizedFields(itemToUpdate, tableDefinition.DefaultView);
		}

		public void UpdateUnsynchronizedFields(OutlookItem itemToUpdate, TableView tableView)
		{
			PermissionsManager permissions = PermissionsManager.Create(itemStore);
			// Read once before the loop because the Own case compares it with the current user's
			// GUID; the stored value has to be a boxed Guid for this cast to succeed.
			Guid itemOwner = (Guid)itemToUpdate[OWNER_GUID_FIELD_NAME];

			foreach (string fieldName in supervisedItem.ColumnNames)
			{
				if (OutlookItemComparer.IgnoreFields.Contains(fieldName))
				{
					continue;
				}

				TableColumn tableColumn = GetTableColumn(tableView, fieldName);

				// Columns missing from the view, and system columns, skip the permission check
				// entirely and are still copied when they differ.
				if (tableColumn != null && !tableColumn.IsSystem)
				{
					ColumnPermissionType columnPermissionType = permissions.RequestColumnPermission(itemToUpdate.FolderName, fieldName);

					switch (columnPermissionType)
					{
						case ColumnPermissionType.Readonly:
						case ColumnPermissionType.Invisible:
							continue;

						// Own columns are copied when the current user owns the item, and
						// skipped otherwise.
						case ColumnPermissionType.Own:
							if (itemOwner != permissions.UserGuid)
							{
								continue;
							}

							break;
					}
				}

				bool valuesDiffer;

				// Binary values go through CompareImages, whose result already means the values
				// differ; all other values go through CompareFields, whose result is negated.
				if (supervisedItem[fieldName] is byte[] || itemToUpdate[fieldName] is byte[])
				{
					valuesDiffer = OutlookItemComparer.CompareImages(supervisedItem.GetData(fieldName), itemToUpdate.GetData(fieldName));
				}
				else
				{
					valuesDiffer = !OutlookItemComparer.CompareFields(fieldName, supervisedItem, itemToUpdate);
				}

				if (valuesDiffer)
				{
					itemToUpdate[fieldName] = supervisedItem[fieldName];

					// A changed StateEn also carries PrevStateEn across, whatever the checks above
					// decided for PrevStateEn itself, so the two stay a matching pair.
					if (fieldName == "StateEn")
					{
						itemToUpdate["PrevStateEn"] = supervisedItem["PrevStateEn"];
					}
				}
			}
		}

		/// <summary>
		/// Falls back to GetRequiredColumnParentDefinition, so a column that is not in the view can
		/// still resolve to a definition.
		/// </summary>
		private TableColumn GetTableColumn(TableView tableView, string columnName)
		{
			TableColumn column = tableView.GetColumn(columnName);

			if (column != null)
			{
				return column;
			}

			return tableView.GetRequiredColumnParentDefinition(columnName);
		}

		public bool CompareTo(OutlookItem itemToCompare, bool ignoreBinaryFields = false)
		{
			return OutlookItemComparer.CompareItems(supervisedItem, itemToCompare, ignoreBinaryFields, null);
		}

		/// <summary>
		/// Returns false for a null item; otherwise compares the ModifiedByGUID values by their
		/// string form.
		/// </summary>
		public bool IsModifiedBySameUser(OutlookItem itemToCompare)
		{
			if (itemToCompare == null)
			{
				return false;
			}

			var thisModifiedByGuid = supervisedItem[MODIFIED_BY_GUID_FIELD_NAME].ToString();
			var itemToCompareModifiedByGuid = itemToCompare[MODIFIED_BY_GUID_FIELD_NAME].ToString();

			return thisModifiedByGuid == itemToCompareModifiedByGuid;
		}

		/// <summary>
		/// Static form that always includes binary fields and lets the caller limit which columns
		/// are compared.
		/// </summary>
		public static bool CompareItems(OutlookItem item1, OutlookItem item2, Func<string, bool> shouldCompareColumn = null)
		{
			return OutlookItemComparer.CompareItems(item1, item2, false, shouldCompareColumn);
		}
	}
}
