/*
 * Reports an import failure whose message comes from a resource key chosen by the caller, looked
 * up lazily the first time the base class reads ErrorDescription.
 */
using System;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class EnumValueIsInactiveResult : ImportProcessFailedResultBase
    {
        private readonly string errorDescriptionResourceKey;

        public EnumValueIsInactiveResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string errorDescriptionResourceKey)
            : base(importItemContainer, fieldDefinition)
        {
            // The key is checked at construction, so a bad key fails when the result is created
            // rather than later when the message is first read.
            if (string.IsNullOrEmpty(errorDescriptionResourceKey))
                throw new ArgumentException("'errorDescriptionResourceKey' cannot be null or empty.", "errorDescriptionResourceKey");

            this.errorDescriptionResourceKey = errorDescriptionResourceKey;
        }

        protected override string GetErrorDescription()
        {
            return this.GetResourceString(errorDescriptionResourceKey);
        }
    }
}
