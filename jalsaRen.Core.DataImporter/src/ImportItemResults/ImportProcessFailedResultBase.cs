using System;
using System.Data;
using System.Reflection;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportProcessors;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    /// <summary>
    /// Represents wrapper around data import processor that failed to process record.
    /// </summary>
    public abstract class ImportProcessFailedResultBase : IImportItemProcessorResult
    {
        #region Fields
        
        /// <summary>
        /// Has "backing" field for <see cref="ExcelColumnName"/> property.
        /// </summary>
        private string excelColumnName;

        /// <summary>
        /// Has "backing" field for <see cref="OriginalExcelValue"/> property.
        /// </summary>
        private string originalExcelValue;

        /// <summary>
        /// Has "backing" field for <see cref="ErrorDescription"/> property.
        /// </summary>
        protected string errorDescription;

        /// <summary>
        /// Represent original value before any change was made,
        /// is used to rollback same value later when user sets "<see cref="Skip"/>" to true.
        /// <remarks>
        /// It is null for relation fields.
        /// </remarks>
        /// </summary>
        private readonly object originalValue;

        /// <summary>
        /// Shared with subclasses: the container whose item and relations are changed when Skip or
        /// NewValue changes.
        /// </summary>
        protected readonly ImportItemContainer importItemContainer;
        /// <summary>
        /// Backing value for NewValue; it is kept while Skip is true so clearing Skip can assign it
        /// again.
        /// </summary>
        protected object newValue;
        protected bool skip;
        #endregion

        #region Ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportProcessFailedResultBase"/> class.
        /// </summary>
        /// <param name="importItemContainer">Item that is being processed.</param>
        /// <param name="fieldDefinition">Field that was being imported.</param>
        /// <param name="errorDescription">Error description.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when at least one of the parameters are null.</exception>
        public ImportProcessFailedResultBase(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string errorDescription = null)
        {
            // Both arguments are checked before anything reads from them, because the relation
            // check below dereferences fieldDefinition and importItemContainer.Item.
            if (importItemContainer == null)
                throw new ArgumentNullException("importItemContainer");
            if (fieldDefinition == null)
                throw new ArgumentNullException("fieldDefinition");

            this.importItemContainer = importItemContainer;
            FieldDefinition = fieldDefinition;
            this.errorDescription = errorDescription;

            // Relation fields keep originalValue null, since skipping them resets relations
            // instead of restoring a field value.
            if (!fieldDefinition.IsRelationField)
                originalValue = importItemContainer.Item[fieldDefinition.InternalName];
        }
        #endregion

        #region Properties
        /// <summary>
        /// when set to <c>true</c> - when <see cref="Skip"/> was changed to <c>false</c> - <see cref="NewValue"/> is assigned to the <see cref="ProcessedItem"/>.
        /// </summary>
        protected virtual bool AssignNewValueToDataObjectImmediatelyOnChange => true;

        /// <summary>
        /// Gets a value indicating whether import has been successfully completed.
        /// </summary>
        /// <value><c>true</c> if import item processor has completed with success; otherwise, <c>false</c>.</value>
        public bool Successful => false;

        /// <summary>
        /// Gets the import field definition.
        /// </summary>
        public ImportFieldDefinition FieldDefinition { get; }

        /// <summary>
        /// Gets the field name which has failed to be imported.
        /// </summary>
        public virtual string FieldName => string.IsNullOrEmpty(FieldDefinition.DisplayName) ? FieldDefinition.InternalName : FieldDefinition.DisplayName;

        /// <summary>
        /// Gets the index of the excel column that was failed to be imported.
        /// </summary>
        /// <value>The index of the excel column.</value>
        public int ExcelColumnIndex
        {
            get
            {
                int result;
                // MappedExcelField is expected to be one prefix character followed by a number, so
                // "F3" gives 3. A null or empty mapping throws on Substring, and a non-numeric
                // tail logs an error and gives -1.
                if (int.TryParse(FieldDefinition.MappedExcelField.Substring(1), out result))
                    return result;

                Logger.LogError("Could not obtain index of column from import data.");
                return -1;
            }
        }

        /// <summary>
        /// Gets the name of the excel column.
        /// </summary>
        /// <value>The name of the excel column.</value>
        public string ExcelColumnName
        {
            get
            {
                // Null or empty mappings are returned as they are and are never cached, so the
                // translation below only ever sees a real column name.
                if (string.IsNullOrEmpty(FieldDefinition.MappedExcelField))
                    return FieldDefinition.MappedExcelField;

                // The translated name is cached on first read; a later change to MappedExcelField
                // is not picked up.
                return excelColumnName ?? (excelColumnName = ExcelDataReader.TranslateOleDbAdapterColumnNameToExcelColumnName(FieldDefinition.MappedExcelField));
            }
        }

        /// <summary>
        /// Gets the row number of the excel worksheet.
        /// </summary>
        /// <value>The row number.</value>
        public long ExcelRowNumber
        {
            get { return importItemContainer.ExcelRowNumber; }
        }

        /// <summary>
        /// Gets the original value from excel file.
        /// </summary>
        /// <value>The original excel value that was failed to be imported (null if cell was empty).</value>
        public string OriginalExcelValue => originalExcelValue ?? (originalExcelValue = importItemContainer.GetOriginalDataValue(FieldDefinition));


        /// <summary>
        /// Gets the error description.
        /// </summary>
        public string ErrorDescription => errorDescription ?? (errorDescription = GetErrorDescription());

        /// <summary>
        /// Gets or sets a value indicating whether user want to skip this field.
        /// </summary>
        /// <value><c>true</c> if this field should be skipped; otherwise, <c>false</c>.</value>
        public virtual bool Skip
        {
            get { return skip; }
            // Setting false assigns the remembered newValue to the item again. Setting true undoes
            // the change: relation fields reset their relations and plain fields get originalValue
            // back.
            set
            {
                skip = value;

                // Subclasses that apply the value some other way (for example through workflow)
                // only record the flag here.
                if (!AssignNewValueToDataObjectImmediatelyOnChange)
                    return;

                if (value == false)
                    NewValue = newValue;
                else if (FieldDefinition.IsRelationField)
                    importItemContainer.ResetRelations(importItemContainer.Item.ItemGuid, FieldDefinition.RelationType);
                else if (!Equals(importItemContainer.Item[FieldDefinition.InternalName], originalValue))
                    importItemContainer.Item[FieldDefinition.InternalName] = originalValue;
            }
        }

        /// <summary>
        /// Gets or sets the new value for the field that was failed to be imported.
        /// </summary>
        /// <value>The new value.</value>
        /// <exception cref="System.InvalidOperationException">Thrown when value inserted is not valid.</exception>
        public virtual object NewValue
        {
            // While skipped, NewValue reads as null even though newValue is kept.
            get { return Skip ? null : newValue; }
            set
            {
                IImportItemProcessorResult error;
                // A missing required value is tolerated: the raw value is still written to the
                // field so the user can go on editing. Any other processor failure throws, and
                // newValue then stays unchanged.
                if (AssignNewValueToDataObjectImmediatelyOnChange && !FieldDefinition.Processor.TrySetValue(importItemContainer, FieldDefinition, out error, value))
                {
                    if (error is RequiredValueIsMissingResult)
                    {
                        importItemContainer.Item.GetField(FieldDefinition.InternalName).Value = value;
                    }
                    else
                    {
                        throw new InvalidOperationException(this.GetResourceString("InvalidValueInserted"));
                    }
                }

                // This also runs when the assignment is deferred, so the value is always
                // remembered.
                newValue = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is resolved.
        /// </summary>
        /// <value><c>true</c> if this instance is resolved; otherwise, <c>false</c>.</value>
        public virtual bool IsResolved
        {
            get
            {
                // A field counts as resolved once it is skipped or holds a non-empty, non-default
                // value.
                return Skip || !NewValue.IsNullOrEmptyOrDefault();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is skip value read only.
        /// </summary>
        /// <value><c>true</c> if this instance is skip value read only; otherwise, <c>false</c>.</value>
        public virtual bool IsSkipValueReadOnly
        {
            // A new item cannot skip a Mandatory or Unique field, because the item would then be
            // saved without it.
            get { return ProcessedItem.Item.IsNewItem && IsFieldMandatory(); }
        }

        /// <summary>
        /// Indicates that this issue may be ignored with warning and is not blocker for successfull import.
        /// </summary>
        public virtual bool CanBeIgnoredWithWarning
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the original excel data which are parsed to <see cref="ProcessedItem"/>.
        /// </summary>
        /// <value>The excel data.</value>
        public DataRow ExcelData
        {
            get { return importItemContainer.OriginalData; }
        }

        /// <summary>
        /// Gets the data item being processed (field of <see cref="FieldDefinition"/> field).
        /// </summary>
        /// <value>The data item being processed.</value>
        public ImportItemContainer ProcessedItem
        {
            get { return importItemContainer; }
        }

        /// <summary>
        /// Gets or sets unique editor cache identifier to distinguish cached editors from each other.
        /// </summary>
        /// <value>The editor cache identifier.</value>
        public virtual string EditorCacheIdentifier
        {
            get { return GetType().Name; }
        }
        #endregion

        /// <summary>
        /// Validates the new value against the field of the processed item.
        /// </summary>
        /// <param name="newValue">New value for the field.</param>
        public virtual bool Validate(string newValue)
        {
            object formatedValue;
            if (TryGetFormatedValue(FieldDefinition, newValue, out formatedValue))
            {
                return ProcessedItem.Item.Validate(FieldDefinition.TableColumn.ColumnName, formatedValue, true);
            }
            return false;
        }

        /// <exception cref="NotImplementedException">Thrown when mandatory type is unknown.</exception>
        private bool IsFieldMandatory()
        {
            var mandatoryType = GetFieldMandatoryType();
            switch (mandatoryType)
            {
                case ColumnMandatoryType.Mandatory:
                case ColumnMandatoryType.Unique:
                    return true;

                case ColumnMandatoryType.None:
                case ColumnMandatoryType.MandatoryBasedOnItemState:
                case ColumnMandatoryType.Optional:
                    return false;

                default:
                    throw new NotImplementedException("'mandatoryType' is unknown mandatory type");
            }
        }

        public ColumnMandatoryType GetFieldMandatoryType()
        {
            return ProcessedItem.Item.GetFieldMandatoryType(FieldDefinition.InternalName);
        }

        /// <summary>
        /// Sets the new value of excel sheet cell that will be substituted for processing in ImportWorker.
        /// We use it so when failed key would be loaded first we can load the rest of the items.
        /// </summary>
        public void SetNewOriginalExcelValue(string newValue)
        {
            originalExcelValue = newValue;
        }

        /// <summary>
        /// Subclasses must override this unless they always pass errorDescription to the
        /// constructor; the result is cached by ErrorDescription.
        /// </summary>
        protected virtual string GetErrorDescription()
        {
            throw new NotImplementedException("GetErrorDescription method has to be implemented when 'errorDescription' constructor parameter was not specified");
        }

        /// <summary>
        /// Boolean and numeric processors are called directly. Any other processor is reached by
        /// reflection on a public TryParseValue(string, ImportFieldDefinition, out object) method,
        /// and the parsed value comes back through methodParameters[2].
        /// </summary>
        private static bool TryGetFormatedValue(ImportFieldDefinition fieldDefinition, string newValue, out object formatedValue)
        {
            switch (fieldDefinition.Processor)
            {
                case CopyBooleanFieldsData copyBoolProcessor:
                    var copyReturnValue = copyBoolProcessor.TryParseValue(newValue, fieldDefinition, out var outVal);
                    formatedValue = outVal;
                    return copyReturnValue;

                case CopyNumericFieldsData copyNumProcessor:
                    var copyNumReturnValue = copyNumProcessor.TryParseValue(newValue, fieldDefinition, out var outNum);
                    formatedValue = outNum;
                    return copyNumReturnValue;

                default:
                    try
                    {
                        var processor = fieldDefinition.Processor;
                        var tryParseMethod = processor.GetType().GetMethod(nameof(CopyBooleanFieldsData.TryParseValue));
                        if (tryParseMethod == null)
                            throw new InvalidOperationException($"'{processor.GetType().Name}' import item processor does not implement TryParseValue method");

                        var methodParameters = new object[] { newValue, fieldDefinition, null };
                        var returnValue = (bool)tryParseMethod.Invoke(processor, methodParameters);

                        formatedValue = returnValue ? methodParameters[2] : null;
                        return returnValue;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Could not get formated value.", ex);
                        formatedValue = null;
                        return false;
                    }
            }

        }
    }
}
