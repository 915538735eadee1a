/*
 * Chooses the XML generator for an item and drives its export to a Word file. CreateGenerator
 * validates its arguments and loads the transformation definition for the item's folder. It then
 * picks a generator by folder, and for carts by transformation version. GenerateFile builds the
 * XML and runs the XSLT into the generator's file path. When the caller allows it and the global
 * settings enable it, GenerateFile imports the result as a document and returns the imported path.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using System.Linq;

namespace jalsaRen.Core.Transformations.Wml
{
	public static class WmlXmlGeneratorFactory
	{
		public static WmlXmlGeneratorBase CreateGenerator(IUserLicenseLocalItemStore itemStore, XsltTransformationItem transformationItem,
			OutlookItem item)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			if (transformationItem == null)
			{
				throw new ArgumentNullException("transformationItem");
			}

			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			var xsltTransformationsManager = new XsltTransformationsManager(itemStore, item.FolderName);
			// The definition is loaded before the folder switch, so it is read even for a folder
			// that then throws.
			var transformationDefinition = xsltTransformationsManager.LoadTransformationDefinition(transformationItem.ItemGuid);
			switch (item.FolderName)
			{
				case "Carts":
					return CreateGeneratorByTransformationVersion(itemStore, transformationItem, transformationDefinition, item);
				case "Companies":
					return new CompanyXmlGenerator(itemStore, transformationDefinition, item);
				case "Contacts":
					return new ContactXmlGenerator(itemStore, transformationDefinition, item);
				case "Journal":
					return new JournalXmlGenerator(itemStore, transformationDefinition, item);
				case "Projects":
					return new ProjectXmlGenerator(itemStore, transformationDefinition, item);
				case "Leads":
					return new LeadXmlGenerator(itemStore, transformationDefinition, item);

				default:
					// Any folder other than the six listed throws NotImplementedException.
					throw new NotImplementedException();
			}
		}

		private static WmlXmlGeneratorBase CreateGeneratorByTransformationVersion(IUserLicenseLocalItemStore itemStore, XsltTransformationItem transformationItem, string transformationDefinition,
			OutlookItem item)
		{
			// Version 1 yields a ProposalXmlGenerator and version 2 a CartXmlGenerator; any other
			// value throws NotImplementedException.
			switch (transformationItem.TransformationVersion)
			{
				case 1:
					return new ProposalXmlGenerator(itemStore, transformationDefinition, item);
				case 2:
					return new CartXmlGenerator(itemStore, transformationDefinition, item);

				default:
					throw new NotImplementedException();
			}
		}

		public static string GenerateFile(IUserLicenseLocalItemStore itemStore, XsltTransformationItem transformationItem, OutlookItem item,
			bool allowToAutomaticallyImportGeneratedFileAsDocument = true)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			if (transformationItem == null)
			{
				throw new ArgumentNullException("transformationItem");
			}
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			var generator = CreateGenerator(itemStore, transformationItem, item);
			var xml = generator.CreateXmlDocument(transformationItem.XmlNamespace);
			var wordFileName = generator.GetFileFullPath();

			try
			{
				// Only the transform is guarded; failures while creating the generator or the XML
				// propagate to the caller.
				XsltTransformer.Transform(generator.Transformation, xml, wordFileName);
			}
			catch (Exception exception)
			{
				// Unexpected errors: log them
				Logger.LogError(
					String.Format("Could not export item with ItemGuid = '{0}' via '{1}' transformation to file '{2}' file",
						item.ItemGuid, transformationItem.Name, wordFileName), exception);

				// A failed transform is logged and reported as null, so callers must handle a null
				// path.
				return null;
			}

			// The generated file path is returned as is when the caller disallows import or the
			// settings turn it off.
			if (!allowToAutomaticallyImportGeneratedFileAsDocument ||
				!new GlobalSettingsManager(itemStore, null).AutomaticallySaveExportedWordDocuments)
			{
				return wordFileName;
			}

			var importer = new DocumentImporter(itemStore, wordFileName, item);
			importer.Save();

			// An import that yields no documents throws. Otherwise the value of the first imported
			// document is returned, not the generated file name.
			if (!importer.ImporterDocuments.Any())
			{
				throw new InvalidOperationException("No documents were imported");
			}

			// Return document path of the first document
			return importer.ImporterDocuments.First().Value;
		}
	}
}
