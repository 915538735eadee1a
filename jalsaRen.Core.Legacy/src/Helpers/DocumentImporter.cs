/*
 * Imports files from disk as items of the "Documents" folder. Each path is copied locally, given
 * an optional image preview and a GDPR flag, then saved in its own transaction. The saved item is
 * linked to the current user and, when set, to an email and a parent item. The constructors fix
 * the inputs and resolve the parent. Save or DoSaveDocumentsAction then walks the paths in
 * dictionary order, reports progress, and records each new item GUID with its local path in
 * ImporterDocuments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Xml.Base;
using System.Drawing;
using static jalsaRen.Core.Helpers.ImagePreviewHelperBase;

namespace jalsaRen.Core.Helpers
{
	public class DocumentImporter
	{
		#region Delegates

		private delegate void SetProgressTextChanged(string text);

		#endregion

		#region Constructors

		public DocumentImporter(IUserLicenseLocalItemStore itemStore, string documentPath,
			ItemIdentificator parentItemIdentificator = null, Guid? emailGuid = null, bool forceKeepOffline = false)
			: this(itemStore, new Dictionary<string, bool>{{ documentPath, false }}, parentItemIdentificator, emailGuid, forceKeepOffline)
		{
		}

		/// <summary>
		/// Every path gets GDPR false; a path listed twice makes ToDictionary throw
		/// ArgumentException before the main constructor runs.
		/// </summary>
		public DocumentImporter(IUserLicenseLocalItemStore itemStore, string[] documents,
			ItemIdentificator parentItemIdentificator = null, Guid? emailGuid = null, bool forceKeepOffline = false)
			: this(itemStore, documents.ToDictionary(x => x, y => false), parentItemIdentificator, emailGuid, forceKeepOffline)
		{ }

		/// <summary>
		/// Keys are file paths and values are the GDPR flag written to each item. With an email,
		/// the parent comes from the email's superior item, and stays null if there is none.
		/// </summary>
		public DocumentImporter(IUserLicenseLocalItemStore itemStore, Dictionary<string, bool> documents,
			ItemIdentificator parentItemIdentificator = null, Guid? emailGuid = null, bool forceKeepOffline = false)
		{
			#region Validation

			if( emailGuid != null && parentItemIdentificator != null )
				throw new ArgumentException("parentItemIdentificator cannot be specified when emailGuid is not null", "emailGuid");

			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			#endregion // Validation

			this.itemStore = itemStore;

			this.documents = documents;
			importedDocuments = new Dictionary<Guid, string>(documents.Count);
			this.emailGuid = emailGuid;

			userGuid = itemStore.UserGuid;
			this.forceKeepOffline = forceKeepOffline;

			if (!emailGuid.HasValue)
			{
				this.parentItemIdentificator = parentItemIdentificator;
				return;
			}

			EmailsHelper helper = new EmailsHelper(itemStore);
			ItemIdentificator superiorItemId = helper.GetSuperiorItemIdentificator(this.emailGuid.Value);
			if( superiorItemId != null)
				this.parentItemIdentificator = superiorItemId;
		}

		#endregion Constructors

		#region Public Properties

		public IDictionary<Guid, string> ImporterDocuments
		{
			get { return importedDocuments; }
		}

		#endregion Public Properties

		#region Public Methods

		public virtual void Save()
		{
			DoSaveDocumentsAction(new NoProgressReporter());
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Saving uses the store from CreateItemStore, which is disposed when the loop ends. File
		/// copying and preview settings use the store given to the constructor.
		/// </summary>
		protected void DoSaveDocumentsAction(IProgressReporter reporter)
		{
			using (IUserLicenseLocalItemStore itemStore = CreateItemStore())
			{
				reporter.ReportProgress(0, string.Empty);

				int i = 0;
				foreach (KeyValuePair<string, bool> document in documents)
				{
					Guid documentGuid = Guid.NewGuid();
					OutlookItem outlookItem = new OutlookItem(documentGuid, "Documents");

					string localDocumentPath;
					// File copying and preview generation run outside RunInTransaction; only
					// SaveDocument's writes run inside it.
					PrepareDocumentOutlookItem(document, outlookItem, out localDocumentPath);

					TransactionRepeater repeater = new TransactionRepeater(itemStore);
					repeater.RunInTransaction(() =>
					{
						SaveDocument(itemStore, outlookItem);
						return true;
					});

					// i is incremented before dividing, so the last document reports 100. With 3
					// documents the steps are 33, 67, 100; with 8 the first is 12.5, which
					// Math.Round's default to-even rounding makes 12.
					reporter.ReportProgress(
						(int)Math.Round(((double)(++i)/documents.Count*100), 0),
						document.Key );

					// Added only after the transaction call returns, so if an exception leaves the
					// loop, only earlier documents are listed.
					importedDocuments.Add(documentGuid, localDocumentPath);
				}
			}

		}

		protected virtual IUserLicenseLocalItemStore CreateItemStore()
		{
			return DataStorage.CreateCachedItemStore(false);
		}

		private void SaveDocument(IUserLicenseLocalItemStore itemStore, OutlookItem document)
		{
			itemStore.SaveItem( document );
			// Imported documents are always kept offline.
			AttachmentUtility.SetAttachmentOfflineState((ILocalItemStore)itemStore, document.ItemGuid, document.FolderName, OfflineDocumentsStates.OFFLINE);

			new RelationWithCurrentUserCreator(itemStore).Create(document);

			if (emailGuid.HasValue)
			{
				// The document first receives copies of the email's relations, then a GENERAL
				// relation from the email to itself.
				CopyRelations(itemStore, document);
				new Relation(emailGuid.Value, document.ItemGuid, "Emails", "Documents", userGuid, "GENERAL").SaveRelation(itemStore);
			}

			if (parentItemIdentificator == null)
			{
				return;
			}

			DocumentsHelper helper = new DocumentsHelper(itemStore);
			// A direct GENERAL relation to the parent is written only when
			// TryCreateSuperiorRelations returns false.
			if (!helper.TryCreateSuperiorRelations(userGuid, document.ItemGuid, parentItemIdentificator))
			{
				new Relation(parentItemIdentificator, document, userGuid, "GENERAL").SaveRelation(itemStore);
			}
		}

		/// <summary>
		/// For each relation definition of the document's folder, finds the email's relations to
		/// that definition's table and re-creates each from the document to the same side-2 item,
		/// keeping its relation type.
		/// </summary>
		private void CopyRelations(ILocalItemStore itemStore, OutlookItem document)
		{
			foreach (RelationItem relation in ModuleManager.GetRelationItemsDefinition(document.FolderName).Items)
			{
				byte objectTypeId = ObjectTypeItem.ObjectTypeId(itemStore, relation.TableName);
				OutlookItem[] items = FindDistinctRelation(itemStore, emailGuid.Value, objectTypeId, relation.AddExistRelationRelationType);

				if (items.IsEmpty())
				{
					continue;
				}

				foreach (OutlookItem item in items)
				{
					byte relObjectTypeId = (byte)item["ObjectTypeID2"];
					new Relation(
						document.ItemGuid, (Guid)item["ItemGUID2"],
						document.FolderName, ObjectTypeItem.ObjectTypeName(itemStore, relObjectTypeId),
						userGuid, (string)item["RelationType"]).SaveRelation(itemStore);
				}
			}
		}

		/// <summary>
		/// Keeps only rows whose ItemGUID1 is the given item, so ItemGUID2 names the other side.
		/// Returns null when the manager finds nothing, and an empty array when no row starts at
		/// the item.
		/// </summary>
		private OutlookItem[] FindDistinctRelation(ILocalItemStore itemStore, Guid itemGuid,
			byte relatedOjectTypeId, string relationType)
		{
			OutlookItem[] items = new Core.Data.RelationsManager(itemStore).GetRelationItems(itemGuid, relatedOjectTypeId, relationType, false);
			if (items.IsEmpty())
			{
				return null;
			}

			List<OutlookItem> items1 = new List<OutlookItem>(items.Length / 2);

			foreach (OutlookItem item in items)
			{
				Guid outlookItemGuid = (Guid)item["ItemGUID1"];
				if (outlookItemGuid == itemGuid)
				{
					items1.Add(item);
				}
			}

			return items1.ToArray();
		}

		private void PrepareDocumentOutlookItem(KeyValuePair<string, bool> document, OutlookItem outlookItem, out string localDocumentPath)
		{
			string documentPath = document.Key;
			bool docIsGDPR = document.Value;

			FileSystem.FillDocumentInfo(documentPath, outlookItem);
			FileSystem.CopyToTemp( outlookItem.ItemGuid, documentPath );
			localDocumentPath = AttachmentUtility.CopyFileToDocumentLocalFolder( this.itemStore, documentPath, outlookItem, forceKeepOffline);
			// The preview reads the local copy, or the source path when the copy path is null. It
			// is scaled to ItemPreviewMaxHeight, and the stored width and height are the
			// thumbnail's.
			if (ImagePreviewHelper.TryGetImageFromFile(localDocumentPath ?? documentPath, out System.Drawing.Image image))
			{
				var globalSettingsManager = new GlobalSettingsManager(itemStore);
				image = GetThumbnailFromImage(image, globalSettingsManager.ItemPreviewMaxHeight);

				outlookItem["Preview"] = GetByteArrayFromImage(image);
				outlookItem["PreviewWidth"] = image.Width;
				outlookItem["PreviewHeight"] = image.Height;
			}

			outlookItem["GDPR"] = docIsGDPR;

			ItemManager.SetCreatedItemCompulsoryFields(outlookItem, userGuid);
			ItemManager.SetChangedItemCompulsoryFields(outlookItem, userGuid);
		}

		#endregion Private Methods

		#region Protected Fields

		protected readonly IUserLicenseLocalItemStore itemStore;
		protected readonly ItemIdentificator parentItemIdentificator;
		protected readonly Guid? emailGuid;
		protected readonly Guid userGuid;

		protected readonly Dictionary<string, bool> documents;
		protected readonly Dictionary<Guid, string> importedDocuments;

		protected readonly bool forceKeepOffline;

		#endregion Protected Fields
	}
}
