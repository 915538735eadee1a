using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportProcessors;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
	/// <summary>
	/// Represents the result of the data import process
	/// that failed to establish relation to given record.
	/// </summary>
	/// <see cref="CreateOneToManyRelationsProcessor"/>
    /// <see cref="ItemRelationOperationFailedResultBase"/>
    public class RelatedItemNotFoundResult : ItemRelationOperationFailedResultBase
    {
		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="RelatedItemNotFoundResult"/> class.
		/// </summary>
		/// <param name="itemContainer">Item to which other item was supposed to be related to.</param>
		/// <param name="relationField">Import field that is responsible for the value that is an issue.</param>
		/// <exception cref="ArgumentNullException">Thrown when at least one of the parameters are null.</exception>
        public RelatedItemNotFoundResult(ImportItemContainer itemContainer, ImportFieldDefinition relationField)
            : base(itemContainer, relationField)
        {
        }
		#endregion

		/// <summary>
		/// Gets the description what was wrong with imported field
		/// </summary>
		protected override string GetErrorDescription()
		{
			// A valid related folder name shows the friendly item name; otherwise the field's
			// display name is used.
			string itemRelatedToName = !string.IsNullOrEmpty(FieldDefinition.RelatedTable) && ObjectTypeItem.IsFolderNameCorrect(FieldDefinition.RelatedTable) ? Modules.ModuleManager.GetItemFriendlyName(FieldDefinition.RelatedTable) : FieldDefinition.DisplayName;
			var filteredItemsText = this.GetResourceString("Reasons_NoRelatedItemFound");
			// The name is lower-cased unless the resource text begins with the placeholder, so it
			// reads naturally in the middle of a sentence.
			string adjustedItemRelatedToName = filteredItemsText.StartsWith("{0}") ? itemRelatedToName : itemRelatedToName.ToLower();

			return string.Format(filteredItemsText, adjustedItemRelatedToName);
		}
    }
}
