/*
 * Reports a field the user lacks permission to import: it starts skipped, its Skip flag is not
 * editable, and it falls back to a fixed resource message.
 */
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class InsufficientPermissionsResult : ImportProcessFailedResultBase
    {
        /// <summary>
        /// This auto-property replaces the base setter, so changing it never touches the item;
        /// NewValue reads null while it stays true.
        /// </summary>
        public override bool Skip { get; set; } = true;

        public InsufficientPermissionsResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string description = null)
            : base(importItemContainer, fieldDefinition, description)
        {
        }

        public override bool IsSkipValueReadOnly
        {
            get { return true; }
        }

        protected override string GetErrorDescription()
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof(MandatoryFieldsValidator).Assembly,
                "Reasons_MissingPermissions");
        }
    }
}
