/*
 * Links imported items to categories. Values in the category field are split on commas and
 * related, with relation type GROUP, to items in the Groups folder.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	public class CreateCategoriesProcessor : CreateOneToManyRelationsProcessor
	{
		protected override string RelatedFolderName => "Groups";

		protected override string RelationType => "GROUP";

		public override char ValuesSeparator => ',';

		public CreateCategoriesProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider) : base(itemStore, fieldsProvider.GetCategoryField())
		{ }

		protected override Guid? CreateMissingItemToBeRelated(string itemName)
		{
			// Returns null without creating a category when the user may not create items in
			// Groups.
			if (!permissionsManager.CanCreateItemsInModule(this.RelatedFolderName)) return null;
			return jalsaRen.Core.Data.CategoriesManager.CreateNewCategory(itemStore,
				itemName, false)?.ItemGuid;
		}
	}
}
