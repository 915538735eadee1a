/*
 * Reports an item type that could not be set, always with a caller-supplied message; when
 * canBeFixed is false the error cannot be skipped at all.
 */
using System;
using jalsaRen.Core.DataImporter.Data;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    internal class ItemTypeCouldNotBeSetResult : ImportProcessFailedResultBase
    {
        private readonly bool canBeFixed;

        public ItemTypeCouldNotBeSetResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string errorDescription, bool canBeFixed = true)
            : base(importItemContainer, fieldDefinition, errorDescription)
        {
            if (string.IsNullOrEmpty(errorDescription))
                throw new ArgumentNullException("errorDescription");

            this.canBeFixed = canBeFixed;
        }

        public override bool IsSkipValueReadOnly => !canBeFixed;

        public override bool Skip
        {
            // An unfixable error always reads as not skipped, whatever the base field holds.
            get { return canBeFixed && base.Skip; }
            set
            {
                // Rejects any assignment, even false, so the base setter never restores or
                // reapplies values for it.
                if (!canBeFixed)
                    throw new InvalidOperationException("This error could not be skipped");

                base.Skip = value;
            }
        }
    }
}
