using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportProcessors;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    /// <summary>
    /// Instance of this class describes current state of field that is being imported.
    /// Field is associated with specified column index of worksheet in excel file.
    /// </summary>
    /// <remarks>Represent failed register of the data import.</remarks>
    public class ValueNotFoundInTheModuleResult : ImportProcessFailedResultBase
    {
        private readonly string value;
        private readonly string folderName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueNotFoundInTheModuleResult"/> class.
        /// </summary>
        /// <param name="importItemContainer">Data item being processed.</param>
        /// <param name="field">The field that is being imported.</param>
        /// <param name="missingValue">The value that could not be found within the module.</param>
        /// <param name="folderName">Name of the folder to which relation is being established.</param>
        /// <param name="relatedItems">Identifiers of items that give info to created/matched items.</param>
        /// <exception cref="ArgumentNullException">Thrown when at least one of the parameters are null.</exception>
        public ValueNotFoundInTheModuleResult(ImportItemContainer importItemContainer, ImportFieldDefinition field, string missingValue, string folderName,
            Guid[] relatedItems = null)
            : base(importItemContainer, field)
        {
            // With related item identifiers given, the joined list becomes the pre-filled new
            // value, for example two GUIDs joined with the processor's separator. This is only
            // allowed for a one-to-many relations processor.
            if (!relatedItems.IsEmpty())
            {
                var relationsProcessor = field.Processor as CreateOneToManyRelationsProcessor;
                if (relationsProcessor == null)
                    throw new InvalidOperationException("Field processor is of unexpected type");

                // newValue is set directly without going through NewValue, so nothing is written
                // to the item during construction.
                newValue = string.Join(relationsProcessor.ValuesSeparator.ToString(), relatedItems);
            }

            value = missingValue;
            this.folderName = folderName;
        }

        /// <summary>
        /// Gets the description what was wrong with imported field
        /// </summary>
        protected override string GetErrorDescription()
        {
            // Empty arguments are only reported when the description is first read, not at
            // construction.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException("value");

            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");            

            string filteredItemsText = StaticCachedResourceStringManager.GetResourceString(typeof(ValueNotFoundInTheModuleResult).Assembly, "Reasons_ValueNotFoundInTheModule");
            // Lower-cased unless the text starts with the placeholder.
            var keyName = filteredItemsText.StartsWith("{0}") ? ModuleManager.GetItemFriendlyName(folderName) : ModuleManager.GetItemFriendlyName(folderName).ToLower();

            return string.Format(filteredItemsText, keyName);
        }
    }
}
