using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    /// <summary>
    /// Represents result of the field processing
    /// that failed due to the fact that field is missing, but is mandatory (due to <see cref="ColumnMandatoryType.Mandatory"/> or <see cref="ColumnMandatoryType.Unique"/>).
    /// </summary>
    public class RequiredValueIsMissingResult : ImportProcessFailedResultBase
    {
        private readonly ColumnMandatoryType mandatoryType;
        private readonly string folderName;
        private string columnName;

        public RequiredValueIsMissingResult(ColumnMandatoryType mandatoryType, ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string folderName = null)
			: base(importItemContainer, fieldDefinition)
        {
			// These checks repeat the base constructor's and never fire, because the base call has
			// already thrown for null.
			if (importItemContainer == null)
				throw new ArgumentNullException("importItemContainer");
			if (fieldDefinition == null)
				throw new ArgumentNullException("fieldDefinition");

	        this.mandatoryType = mandatoryType;
            this.folderName = folderName;
	    }

        /// <summary>
        /// Defaults to Mandatory, which is one of the two mandatory types GetErrorDescription
        /// accepts.
        /// </summary>
        public RequiredValueIsMissingResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string folderName = null)
            : this(ColumnMandatoryType.Mandatory, importItemContainer, fieldDefinition, folderName)
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is skip value read only.
        /// Can't be changed for new items.
        /// </summary>
        /// <value><c>true</c> if this instance is skip value read only; otherwise, <c>false</c>.</value>
        public override bool IsSkipValueReadOnly
        {
            // Unlike the base rule, this depends only on whether the item is new, not on the
            // field's mandatory type.
            get { return importItemContainer.Item.IsNewItem; }
        }

        public override string FieldName
        {
            get
            {
                // Computed once; the module suffix, as in "Name (Contacts)", tells apart fields
                // with the same name from different modules.
                if (columnName == null)
                {
                    columnName = base.FieldName;

                    if (folderName != null)
                    {
                        var moduleName = Modules.ModuleManager.GetModuleFriendlyName(folderName);
                        columnName = $"{columnName} ({moduleName})";
                    }
                }

                return columnName;
            }
        }

        protected override string GetErrorDescription()
        {
            // Only Mandatory and Unique have texts. Any other type throws when ErrorDescription is
            // first read.
            switch (mandatoryType)
            {
                case ColumnMandatoryType.Mandatory:
                    return GetResourceString("Reasons_ValueCanNotBeEmpty");
                case ColumnMandatoryType.Unique:
                    return GetResourceString("Reasons_ValueMustBeFilledAndUnique");
                default:
                    throw new NotImplementedException(string.Format("'{0}' is unexpected mandatory rule type", mandatoryType));
            }
        }

        internal static string GetResourceString(string resourceKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof(MandatoryFieldsValidator).Assembly, resourceKey);
        }
    }
}
