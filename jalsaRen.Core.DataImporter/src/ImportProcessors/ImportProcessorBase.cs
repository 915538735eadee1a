/*
 * Base for processors that write mapped Excel values into a business object's fields, typed by T
 * for parsing. Construction reserves the given field definitions for this processor. SatisfiedBy
 * then narrows them to those present in the data or having defaults, and Process walks that
 * narrowed set. For each field, Process checks edit permission, then read-only state and workflow
 * locks, and otherwise hands the field to the subclass's ProcessField, collecting every failure
 * through one callback. TrySetValue validates a value against the database column's type and size
 * before assigning it, and maps the outcome to a success or failure result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Resources;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public abstract class ImportProcessorBase<T> : IImportItemProcessor
    {
        /// <summary>
        /// Store used to read column metadata during validation; both constructors reject null.
        /// </summary>
        protected readonly IUserLicenseLocalItemStore itemStore;

        protected IImportFieldDefinition[] ImportFieldDefinitions { get; private set; }

        public ImportProcessorBase(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition[] importFieldDefinitions)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
            ImportFieldDefinitions = importFieldDefinitions;

            ReserveFields();
        }

        /// <summary>
        /// When no definition is passed, ImportFieldDefinitions stays unset and no field is
        /// reserved.
        /// </summary>
        public ImportProcessorBase(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition importFieldDefinition = null)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
            if (importFieldDefinition == null) return;

            ImportFieldDefinitions = new[] { importFieldDefinition };
            ReserveFields();
        }

        /// <summary>
        /// Overrides returning true make Process skip CheckIfFieldIsNotReadOnly, so every field
        /// passing the permission check goes to ProcessField.
        /// </summary>
        protected virtual bool SuppressReadOnlyCheckOnFieldDuringProcess
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether continue with field processing on error or stop with import process.
        /// Returns always true by default, should be overridden in child classes to force stopping processing on errors.
        /// </summary>
        protected virtual bool ContinueWithFieldProcessingOnError
        {
            get { return true; }
        }

        /// <summary>
        /// Determines whether import field processor contains at least one of its import field definitions.
        /// </summary>
        /// <param name="dataColumns"></param>
        /// <returns>
        /// true if processor contains import field definition whose mapped excel field is present in the data; otherwise, false
        /// </returns>
        public virtual bool SatisfiedBy(DataColumnCollection dataColumns, bool isNewItem)
        {
            if (ImportFieldDefinitions.IsEmpty()) return false;

            List<ImportFieldDefinition> satisfiedFieldDefinitions = new List<ImportFieldDefinition>();

            foreach (ImportFieldDefinition fieldDefinition in ImportFieldDefinitions)
            {
                // Definitions bound to another processor are left to it; unbound ones and this
                // processor's own are considered.
                if (fieldDefinition.Processor != null && fieldDefinition.Processor != this) continue;

                // A field counts when a subclass reports a default value for it, or when it is
                // mapped and the data has that column; && binds tighter than ||, so the
                // default-value case needs no mapping.
                if (HasFieldDefaultValue(fieldDefinition) || !string.IsNullOrEmpty(fieldDefinition.MappedExcelField) && dataColumns.Contains(fieldDefinition.MappedExcelField))
                {
                    satisfiedFieldDefinitions.Add(fieldDefinition);
                }
            }

            // The property is replaced by the filtered set, so a later Process handles only these
            // and a second SatisfiedBy can only narrow further.
            ImportFieldDefinitions = satisfiedFieldDefinitions.ToArray();

            return ImportFieldDefinitions.Length != 0;
        }

        /// <summary>
        /// Subclasses override this to let unmapped fields with defaults pass SatisfiedBy and the
        /// read-only check.
        /// </summary>
        protected virtual bool HasFieldDefaultValue(ImportFieldDefinition importItemField)
        {
            return false;
        }

        /// <summary>
        /// Reserves field definitions for this instance of import processor
        /// to denote that they are dedicated solely for this processor.
        /// </summary>
        private void ReserveFields()
        {
            if (ImportFieldDefinitions.IsEmpty()) return;

            foreach (ImportFieldDefinition fieldDefinition in ImportFieldDefinitions)
            {
                fieldDefinition.ReserveFor(this);
            }
        }

        /// <summary>
        /// Prepare value to be set for specific field definition and then set field value into business object.
        /// </summary>
        /// <param name="itemContainer">Data to process</param>
        /// <param name="failedProcessorResults">Results of processing that failed and need special treat.</param>
        public virtual void Process(ImportItemContainer itemContainer, out ImportProcessFailedResultBase[] failedProcessorResults)
        {
            //Reset errorOccurred flag
            bool errorOccurred = false;
            // Shared with the local AddFailedResult below, which also sets errorOccurred, so
            // failures reported from ProcessField count the same as the checks made here.
            List<ImportProcessFailedResultBase> failedProcessorResultsList = new List<ImportProcessFailedResultBase>();
                    
            foreach (ImportFieldDefinition fieldDefinition in ImportFieldDefinitions)
            {
                // Permission is checked before read-only state, so a field that is both uneditable
                // and read-only is reported only as insufficient permissions.
                if (!CheckEditPermissions(itemContainer, fieldDefinition))
                {
                    AddFailedResult(CreateInsufficientPermissionsResult(itemContainer, fieldDefinition));
                }
                else if (!CheckIfFieldIsNotReadOnly(itemContainer, fieldDefinition))
                {
                    Action lockAction;
                    // Workflow locks are looked up only when the container asks for workflow
                    // actions; IsFieldLockedByWorkflowAction throws if the item is not a workflow
                    // business object.
                    if (itemContainer.ProcessWorkflowActions && IsFieldLockedByWorkflowAction(itemContainer.Item, fieldDefinition.InternalName, out lockAction))
                    {
                        AddFailedResult(new FieldIsLockedByWorkflowActionResult(itemContainer, fieldDefinition, lockAction));
                    }
                    else
                    {
                        // A read-only field with no matching workflow action, or with workflow
                        // processing off, is reported as plain read-only.
                        AddFailedResult(new FieldIsReadOnlyResult(itemContainer, fieldDefinition));
                    }
                }
                else
                {
                    ProcessField(itemContainer, fieldDefinition, AddFailedResult);
                }

                // The break comes after the current field is fully handled, so with continuation
                // off, fields after the first failing one are not processed.
                if (errorOccurred && !ContinueWithFieldProcessingOnError) break;
            }

            failedProcessorResults = failedProcessorResultsList.ToArray();

            void AddFailedResult(ImportProcessFailedResultBase result)
            {
                errorOccurred = true;
                failedProcessorResultsList.Add(result);
            }
        }

        /// <summary>
        /// Subclasses write one field's value and report each failure through the callback instead
        /// of returning it.
        /// </summary>
        protected abstract void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition,
            Action<ImportProcessFailedResultBase> onProcessOperationFailed);

        /// <summary>
        /// Converts a cell string into the processor's value type T.
        /// </summary>
        public abstract bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out T formatedValue);

        /// <summary>
        /// Returns all import field definitions that are not reserved by particular import processors.
        /// </summary>
        /// <param name="definitions">All field definitions</param>
        /// <returns>Field definitions that are not reserved by particular import processors</returns>
        protected static IImportFieldDefinition[] GetUnreserved(IImportFieldDefinition[] definitions)
        {
            // An empty input gives null, not an empty array.
            if (definitions.IsEmpty()) return null;

            // Keeps definitions whose Processor is null; the cast assumes every entry is an
            // ImportFieldDefinition.
            return Array.FindAll(definitions, x => ((ImportFieldDefinition)x).Processor == null);
        }

        public virtual bool TrySetValue(ImportItemContainer itemContainer,
            ImportFieldDefinition fieldDefinition,
            out IImportItemProcessorResult result,
            object newValue = null)
        {
            string invalidFormatErrorDescription;

            // Type and size are validated before the item is touched, so a value that is too long
            // or out of range never reaches TrySetFieldValue; a null value passes this step.
            if (!ValidateValueByDataType(itemContainer.FolderName, fieldDefinition, newValue, out invalidFormatErrorDescription))
            {
                result = CreateInvalidFormatResult(itemContainer, fieldDefinition, invalidFormatErrorDescription);
            }
            else if (itemContainer.Item.TrySetFieldValue(fieldDefinition.InternalName, typeof(T), newValue))
            {
                result = CreateSuccessfulResult(itemContainer);
            }
            else if (newValue.IsNullOrEmptyOrDefault() && itemContainer.Item.IsFieldMandatory(fieldDefinition.InternalName))
            {
                result = CreateRequiredValueIsMissingResult(itemContainer, fieldDefinition);
            }
            else
            {
                result = CreateInvalidFormatResult(itemContainer, fieldDefinition);
            }

            // The result is always assigned, and the return value mirrors its Successful flag.
            return result.Successful;
        }

        protected virtual bool CheckEditPermissions(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition)
        {
            return itemContainer.IsFieldEditable(fieldDefinition);
        }

        private bool CheckIfFieldIsNotReadOnly(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition)
        {
            if (SuppressReadOnlyCheckOnFieldDuringProcess) return true;

            // New items with an empty source cell, and unmapped fields with a default value, pass
            // without consulting the item's read-only state.
            if (itemContainer.Item.IsNewItem && string.IsNullOrEmpty(itemContainer.GetOriginalDataValue(fieldDefinition))) return true;

            if (string.IsNullOrEmpty(fieldDefinition.MappedExcelField) && HasFieldDefaultValue(fieldDefinition)) return true;

            // After those exemptions, the item's own read-only flag decides first, then a
            // SetFieldValue workflow lock when the item supports workflows.
            if (itemContainer.Item.IsFieldReadOnly(fieldDefinition.InternalName))
            {
                return false;
            }

            if (itemContainer.Item is IImportWorkflowBusinessObject workflowBusinessObject)
            {
                return !workflowBusinessObject.IsFieldLockedBySetFieldValueAction(fieldDefinition.InternalName);
            }

            return true;
        }

        private bool ValidateValueByDataType(string folderName, ImportFieldDefinition fieldDefinition, object newValue, out string validationFailedMessage)
        {
            validationFailedMessage = null;

            // Null always validates; whether an empty value is acceptable is left to
            // TrySetFieldValue and the mandatory check in TrySetValue.
            if (newValue == null) return true;

            // SingleOrDefault throws if two columns share the name, and a missing column throws
            // InvalidOperationException.
            DatabaseColumn databaseColumn = itemStore.GetFields(folderName).SingleOrDefault(x => x.ColumnName == fieldDefinition.InternalName);
            if (databaseColumn == null) throw new InvalidOperationException("Could not get '" + fieldDefinition.InternalName + "' field from database");

            switch (databaseColumn.FrameworkDataType)
            {
                case "System.String":
                    // The message is prepared before the check and only matters to callers when
                    // the result is false.
                    validationFailedMessage = string.Format(GetResourceString("ValidationFailedTextIsTooLong"), databaseColumn.Size);
                    // Size -1 accepts any length; otherwise the text form must fit, so Size 50
                    // rejects a 51-character string.
                    return databaseColumn.Size == -1 || databaseColumn.Size >= Convert.ToString(newValue).Length;

                case "System.Decimal":
                    SqlDecimal sqlDecimalValue;

                    // Only decimal and int values are checked; any other boxed type, such as
                    // double or long, fails validation.
                    if (newValue is decimal)
                    {
                        sqlDecimalValue = new SqlDecimal((decimal)newValue);
                    }
                    else if (newValue is int)
                    {
                        sqlDecimalValue = new SqlDecimal((int)newValue);
                    }
                    else
                    {
                        return false;
                    }

                    // Integer digits and fractional digits must each fit. A column with precision
                    // 10 and scale 2 allows 8 and 2, so 123.456 (precision 6, scale 3) passes the
                    // first test but fails because scale 3 exceeds 2.
                    return sqlDecimalValue.Precision - sqlDecimalValue.Scale <= databaseColumn.Precision - databaseColumn.Scale && 
                           sqlDecimalValue.Scale <= databaseColumn.Scale;

                case "System.Boolean":
                case "System.Guid":
                    // These types are accepted without further checks.
                    return true;

                default:
                    // ReSharper disable once SwitchStatementMissingSomeCases
                    switch (databaseColumn.ColumnType)
                    {
                        case "DATE":
                            // DATE accepts any DateTime without a range check.
                            return newValue is DateTime;

                        case "DATETIME":
                            if (newValue is DateTime dateTimeValue)
                            {
                                // DATETIME values must lie within SqlDateTime's range, which is
                                // narrower than DateTime's.
                                return SqlDateTime.MinValue.Value <= dateTimeValue && SqlDateTime.MaxValue.Value >= dateTimeValue;
                            }
                            return false;

                        case "SMALLDATETIME":
                            if (newValue is DateTime smallDateTimeValue)
                            {
                                return Utility.SmallDateTimeMinValue <= smallDateTimeValue && Utility.SmallDateTimeMaxValue >= smallDateTimeValue;
                            }
                            return false;

                        case "TINYINT":
                            // Integer columns use the SQL type's bounds, so TINYINT allows 0 to
                            // 255 and an int 300 fails.
                            return CheckNumberFitsIntoFieldRange(newValue, SqlByte.MinValue.Value, SqlByte.MaxValue.Value);

                        case "SMALLINT":
                            return CheckNumberFitsIntoFieldRange(newValue, SqlInt16.MinValue.Value, SqlInt16.MaxValue.Value);

                        case "INT":
                            return CheckNumberFitsIntoFieldRange(newValue, SqlInt32.MinValue.Value, SqlInt32.MaxValue.Value);

                        case "BIGINT":
                            return CheckNumberFitsIntoFieldRange(newValue, SqlInt64.MinValue.Value, SqlInt64.MaxValue.Value);
                    }

                    // Any other column type throws instead of passing silently.
                    throw new NotImplementedException("Data validation for '" + databaseColumn.ColumnName + "' column failed, validation of '" + databaseColumn.ColumnType + "' data type is not implemented");
            }

            // Local function that reads fieldDefinition and databaseColumn for its log message;
            // bounds are passed as long.
            bool CheckNumberFitsIntoFieldRange(object value, long minValue, long maxValue)
            {
                if (value is byte byteValue) return minValue <= byteValue && maxValue >= byteValue;

                if (value is int intValue) return minValue <= intValue && maxValue >= intValue;

                if (value is long longValue) return minValue <= longValue && maxValue >= longValue;

                // Decimal and float comparisons convert the long bounds implicitly, so fractional
                // values inside the range also pass.
                if (value is decimal decimalValue) return minValue <= decimalValue && maxValue >= decimalValue;

                if (value is float floatValue) return minValue <= floatValue && maxValue >= floatValue;

                // Other boxed types, such as short or double, are logged and rejected.
                Logger.LogWarning(string.Format("Could not validate value '{0}' of field '{1}' as {2}", value, fieldDefinition.InternalName, databaseColumn.ColumnType));
                return false;
            }
        }

        protected ImportItemSuccessfulResult CreateSuccessfulResult(ImportItemContainer itemContainer)
        {
            return new ImportItemSuccessfulResult(itemContainer);
        }

        protected ImportProcessFailedResultBase CreateInsufficientPermissionsResult(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, string description = null)
        {
            return new InsufficientPermissionsResult(itemContainer, fieldDefinition, description);
        }

        protected ImportProcessFailedResultBase CreateInvalidFormatResult(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, string conversionFailedMessage = null)
        {
            return new ValueInvalidFormatResult(itemContainer, fieldDefinition, conversionFailedMessage);
        }

        /// <summary>
        /// Creates result informing that required value for importing field is missing thus item is not valid for import.
        /// </summary>
        /// <param name="itemContainer">Item container</param>
        /// <param name="fieldDefinition">Field definition used for processing</param>
        /// <returns>Import result informing that required value for importing field is missing</returns>
        private RequiredValueIsMissingResult CreateRequiredValueIsMissingResult(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition)
        {
            return new RequiredValueIsMissingResult(itemContainer, fieldDefinition, null);
        }

        private bool IsFieldLockedByWorkflowAction(IImportBusinessObject item, string fieldName, out Action action)
        {
            // Callers must only ask about workflow business objects; any other item throws
            // ArgumentException.
            if (!(item is IImportWorkflowBusinessObject workflowBusinessObject))
                throw new ArgumentException("item parameter object has to be instance of IImportWorkflowBusinessObject");

            Action[] workflowActions = workflowBusinessObject.GetWorkflowActions(true);
            // A null action list yields null and false; otherwise the first action locking this
            // field is returned.
            action = workflowActions?.FirstOrDefault(x => IsLockFieldAction(x, fieldName));
            return action != null;
        }

        protected bool IsFieldMappedToExcelData(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition)
        {
            if (string.IsNullOrEmpty(fieldDefinition.MappedExcelField)) return false;

            // True only when the field is mapped and the container's source table has that column.
            return itemContainer.OriginalData.Table.Columns.Contains(fieldDefinition.MappedExcelField);
        }

        protected string GetResourceString(string resourceKey)
        {
            // Resource strings come from the assembly that declares IImportItemProcessor.
            return StaticCachedResourceStringManager.GetResourceString(typeof(IImportItemProcessor).Assembly, resourceKey);
        }

        internal static bool IsLockFieldAction(Action action, string fieldName)
        {
            // LockItem actions lock LockDatabaseField and SetFieldValue actions lock
            // DatabaseFieldToUpdate; any other type never locks a field.
            switch (action.Type)
            {
                case "LockItem":
                    return action.LockDatabaseField == fieldName;

                case "SetFieldValue":
                    return action.DatabaseFieldToUpdate == fieldName;

                default:
                    return false;
            }
        }
    }
}
