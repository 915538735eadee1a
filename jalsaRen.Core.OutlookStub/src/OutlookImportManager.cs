namespace jalsaRen.Core.OutlookStub
{
	using System;
	using System.Reflection;

	using Core = jalsaRen.Core;
	using OutlookAccess = jalsaRen.Core.OutlookAccess;
	using Data = jalsaRen.Core.Data;
	using GUI = jalsaRen.Core.GUI;
	using Outlook = Microsoft.Office.Interop.Outlook;
	using Resources = jalsaRen.Core.Resources;
	using System.Linq;

	public static partial class OutlookImportManager
	{
		/// <exception cref="System.ArgumentNullException">Throws when <paramref name="itemStore"/> or <paramref name="itemDescriptor"/> or <paramref name="item"/> are NULL-references.</exception>
		/// <exception cref="System.InvalidOperationException">Throws when importing of the item failed.</exception>
		public static ImportResult SynchronizeSynchronously(Core.Interfaces.IUserLicenseLocalItemStore itemStore, OutlookAccess.OutlookItemDescriptor itemDescriptor, OutlookAccess.Interfaces.IItemBase item)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			if (itemDescriptor == null)
			{
				throw new ArgumentNullException("itemDescriptor");
			}

			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			try
			{
				// The factory may return null for an item it cannot handle; that is reported as a
				// plain failure rather than an exception.
				using (var importItem = ImportItemsFactory.GetItem(itemStore, itemDescriptor, item))
				{
					if (importItem == null)
					{
						return ImportResult.Failed;
					}

					// uložení změn v Outlooku
					if (item.IsChanged)
					{
						item.Save();
					}

					ImportResult result = importItem.Process(itemStore);

					// Post-import changes run regardless of the result value; the import item
					// alone decides whether they are needed.
					if (importItem.RequiresPostImportChanges(result))
					{
						importItem.PerformPostImportChanges(item, itemStore);
					}

					return result;
				}
			}
			catch (Exception ex)
			{
				// Any failure, including one from the factory or from saving, is wrapped so the
				// message names the item and folder it came from.
				throw new InvalidOperationException("Unable to import item '" + item.FileAs + "' from folder '" + item.FolderName + "'", ex);
			}
		}

		/// <summary>
		/// Checks if duplicity has been detected and handles the situation.
		/// </summary>
		/// <param name="contact">Item</param>
		/// <param name="application">Outlook object</param>
		/// <returns>True - Duplicit item was found and handled, False - No duplicity found.</returns>
		public static bool ProcessDuplicityImportResult(OutlookAccess.Interfaces.IOutlookApplication application, OutlookAccess.ContactItem contact)
		{
			if (contact == null)
			{
				return false;
			}

			// Automaticka synchronizace - move do adresare duplicit
			if (Core.ApplicationSettings.AutomaticContactSynchronization)
			{
				var duplicitiesFolderName = Core.Resources.StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(OutlookImportManager)), "CONTACT_DUPLICATES_FOLDER_NAME");
				using (var notFilteredContactFolder = application.CreateFolderNextToDefault(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts, duplicitiesFolderName))
				{
					contact.Move(notFilteredContactFolder);
				}

				return true;
			}
			
			// V neautomatickém režimu pokus vypnout auto synchronizaci (v připadě, že je zapnutá)
			if (contact.IsAutoSyncEnabled)
			{
				contact.IsAutoSyncEnabled = false;

				return true;
			}

				// Jinak jenom předat dál.
				return false;
		}

		/// <summary>
		/// The message shown or logged when an item could not be imported: the reason, then the
		/// item's name.
		/// </summary>
		public static string GetImportFailedResultMessage(OutlookAccess.Interfaces.IItemBase item, ImportResult importResult)
		{
			var resourceKey = importResult == ImportResult.Failed_PermissionForbiden ? "MESSAGE_ITEM_CREATION_FORBIDDEN" : "ImportFailed";
			return CachedResourceManager.Instance.GetResourceString(resourceKey) + " " + item?.FileAs;
		}

		public static void ShowImportFailedMessage(OutlookAccess.Interfaces.IItemBase item, ImportResult importResult)
		{
			var message = GetImportFailedResultMessage(item, importResult);
			// Only the person-not-found, duplicity and already-removed results are warnings; every
			// other value, including the success values, shows as an error.
			switch (importResult)
			{
				case ImportResult.Failed_PersonNotFound:
				case ImportResult.Failed_DuplicityFound:
				case ImportResult.Failed_ItemAlreadyRemoved:
					GUI.Common.MessageBoxHelper.Warn(message);
					break;
				case ImportResult.Failed_PermissionForbiden:
				case ImportResult.Failed:
				case ImportResult.Success:
				case ImportResult.Success_NoAction:
				default:
					GUI.Common.MessageBoxHelper.Error(message);
					break;
			}
		}

		/// <summary>
		/// Removes the item synchronously.
		/// </summary>
		/// <returns>Returns <see cref="jalsaRen.Core.ImportResult"/> value of the remove operation.</returns>
		/// <exception cref="System.ArgumentNullException">Throws when <paramref name="itemDescriptor"/> is NULL reference.</exception>
		public static ImportResult RemoveItemSynchronously(Core.Interfaces.IUserLicenseLocalItemStore itemStore, OutlookAccess.OutlookItemDescriptor itemDescriptor)
		{
			if (itemDescriptor == null)
			{
				throw new ArgumentNullException("itemDescriptor");
			}

			// The "Remove" action is added to the caller's descriptor and stays there after the
			// call; Add on a parameter set that already holds "Action" may throw.
			itemDescriptor.Parameters.Add("Action", "Remove");
			
			// No Outlook item is passed for removal, and the result of the factory is used without
			// a null check.
			using (var importItem = ImportItemsFactory.GetItem(itemStore, itemDescriptor, (OutlookAccess.Interfaces.IItemBase)null))
			{
				return importItem.Process(itemStore);
			}
		}
	}
}
