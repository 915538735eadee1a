/*
 * Reports that a related-item lookup for a field matched more than one item. The failure is
 * described with a fixed resource string, and the matching candidates can be proposed as the new
 * value.
 */
using System;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportProcessors;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class AmbiguousRelatedItemResult : ItemRelationOperationFailedResultBase
    {
        public AmbiguousRelatedItemResult(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, Guid[] relatedItems = null)
            : base(itemContainer, fieldDefinition)
        {
            if (!relatedItems.IsEmpty())
            {
                CreateOneToManyRelationsProcessor processor = fieldDefinition.Processor as CreateOneToManyRelationsProcessor;
                if (processor == null) throw new InvalidOperationException("Field processor is of unexpected type");
                // Joins the candidate IDs with the one-to-many processor's separator, so two IDs
                // and ';' give "id1;id2"; any other processor type throws before this.
                newValue = String.Join(processor.ValuesSeparator.ToString(), relatedItems);
            }
        }

        protected override string GetErrorDescription()
        {
            return StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "Reasons_AmbiguousRelatedItemItemFound");
        }
    }
}
