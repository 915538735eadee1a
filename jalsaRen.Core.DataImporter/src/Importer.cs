/*
 * Imports spreadsheet rows as store items inside one store transaction. A DataTable, either passed
 * in or read through a data reader, is cleaned by the preprocessors and loaded into the items
 * factory. Each item container it yields then runs through the ordered processor chain and the
 * workflow and mandatory-field validators, and it is saved only if it added no new failures.
 * ImportProcessFailed subscribers may resolve failures afterwards, and the resolved items are
 * saved then. The transaction is committed if at least one item stayed free of failures and rolled
 * back otherwise, and any exception is mapped to a typed import result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Exceptions;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportProcessors;
using jalsaRen.Core.DataImporter.ImportResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.Preprocessors;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter
{
    public sealed class Importer : IImporter
    {
        /// <summary>
        /// RemoveSummaryRowsPreprocessor compares this value, ignoring case, with the "#" cell of
        /// the table's last row.
        /// </summary>
        public const string SUMMARY_ROW_GUID = "83A2482F-E5C0-4CED-9094-211264D59EFF";
        /// <summary>
        /// Column that RemoveSummaryRowsPreprocessor reads when looking for the summary row.
        /// </summary>
        public const string SIMPLIFIED_MAPPING_ITEM_ID_COLUMN_NAME = "#";
        private readonly IProgressReporter progressReporter;
        private readonly List<IPreprocessor> preprocessors;
        private readonly ImportItemsFactory importItemsFactory;
        private readonly List<IImportItemProcessor> importItemProcessors;
        private readonly ItemStoreTransactionFacade transactionFacade;
        private readonly IImportFieldsProvider fieldsProvider;
        private readonly IUserLicenseLocalItemStore itemStore;
        /// <summary>
        /// Starts as true in the constructor and can only be turned off through the property by an
        /// admin; ProcessImportItemProcessors reads the field directly.
        /// </summary>
        private bool processWorkflowActions;

        public Importer(IUserLicenseLocalItemStore itemStore, IProgressReporter progressReporter,
                        IImportFieldsProvider fieldsProvider, ImportItemsFactory importItemsFactory,
                        IEnumerable<IPreprocessor> preprocessors = null,
                        IEnumerable<IImportItemProcessor> customImportItemProcessors = null)
        {
            this.progressReporter = progressReporter;
            this.importItemsFactory = importItemsFactory;
            this.fieldsProvider = fieldsProvider;
            this.itemStore = itemStore;

            transactionFacade = new ItemStoreTransactionFacade(itemStore);
            // The built-in preprocessors run first, in this order, and custom ones are appended
            // after them, so custom preprocessors see a table with empty rows and a trailing
            // summary row already removed.
            this.preprocessors = new List<IPreprocessor>
            {
                new RemoveEmptyRowsPreprocessor(fieldsProvider),
                new RemoveSummaryRowsPreprocessor(),
                new RemoveItemChangedColumnWhenUpdatingPreprocessor(itemStore, fieldsProvider)
            };

            if (preprocessors != null)
                this.preprocessors.AddRange(preprocessors);

            importItemProcessors = new List<IImportItemProcessor>
            {
                new PrivateItemFieldProcessor(itemStore, fieldsProvider),
                new CopyBooleanFieldsData(itemStore, fieldsProvider),
                new CopyTextFieldsData(itemStore, fieldsProvider),
                new CopyNumericFieldsData(itemStore, fieldsProvider),
                new CopyDateTimeFieldsData(itemStore, fieldsProvider),
                new CopyEnumerationFieldsData(itemStore, fieldsProvider),
                new CopyMultiValuesEnumerationFieldsProcessor(itemStore, fieldsProvider),
                new CopyForeignKeyFieldsProcessor(itemStore, fieldsProvider),
                new CreateCategoriesProcessor(itemStore, fieldsProvider),
                new CreateRelationsToCompaniesProcessor(itemStore, fieldsProvider),
                new CreateRelationsProcessor(itemStore, fieldsProvider),
                new PhoneNumberFieldsImportProcessor(itemStore, fieldsProvider),
                new FillCurrencyProcessor(itemStore, fieldsProvider),
                new DefaultCurrencyFieldsProcessor(itemStore, fieldsProvider)
            };

            if (customImportItemProcessors != null)
                importItemProcessors.AddRange(customImportItemProcessors.Where(x => !(x is WorkflowFieldsProcessor)));

            // It must sit at index 0, because ProcessImportItemProcessors takes First() as the
            // workflow validator and throws if that is not a WorkflowFieldsProcessor.
            importItemProcessors.Insert(0, new WorkflowFieldsProcessor(itemStore, fieldsProvider, true));
            processWorkflowActions = true;
        }

        #region IImporter Members

        public event EventHandler<ImportProcessFailedArgs> ImportProcessFailed;
        public event EventHandler<ImportExceptionCustomProcessArgs> CustomProcessImportException;

        public bool CreateCompanyWhileImportingContacts { get; set; }

        public bool ProcessWorkflowActions
        {
            get { return processWorkflowActions; }
            // Setting the current value returns early without a permission check; only switching
            // workflow actions off needs admin group membership, and switching them back on is
            // allowed for anyone.
            set
            {
                if (processWorkflowActions == value)
                    return;

                if (!value && !PermissionsManager.Create(itemStore).IsInAdminGroup)
                    throw new InvalidOperationException("Only Admin user can skip execution of workflow actions.");

                processWorkflowActions = value;
            }
        }

        /// <summary>
        /// A read failure is logged and reported as an unknown-reason result without starting a
        /// transaction; a table that was read is disposed once the import returns.
        /// </summary>
        public IImportResult Import(IImportDataReader dataReader, string excelDataTableName)
        {
            DataTable data;
            try
            {
                data = dataReader.ReadData(excelDataTableName);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error occured during excel file data reading", ex);
                return new UnknownReasonFailImportResult();
            }

            using (data)
            {
                return Import(data);
            }
        }

        public IImportResult Import(DataTable data)
        {
            // This check is outside the try block, so a missing row-number column throws to the
            // caller instead of being turned into a result, and no transaction has been started.
            if (!data.Columns.Contains(ExcelDataReader.RowNumberColumnName))
                throw new InvalidOperationException("Data table has to contain '" + ExcelDataReader.RowNumberColumnName + "' column");

            transactionFacade.BeginTransaction();
            try
            {
                ImportProcessFailedResultBase[] failedImportProcessorResults;
                ImportProcessFailedResultBase[] ignoredFailedImportProcessorResults;
                int allItemsCount;
                ImportData(data, fieldsProvider, out failedImportProcessorResults, out ignoredFailedImportProcessorResults, out allItemsCount);

                // Several failures on one item count it once. For example, 10 rows with 5 failures
                // spread over 3 items give 3, so 10 > 3 commits the items that were saved; with 0
                // rows, 0 > 0 is false and the transaction rolls back.
                int allFailedItemsCount =
                    failedImportProcessorResults.Select(x => x.ProcessedItem).Distinct().Count();

                //Doing some workaround. No matter which option is selected to continue - this batch of data IS correct and can be imported.
                //So we'll just assume that TransactionCommit should be used and not rollback.
                if (allItemsCount > allFailedItemsCount)
                    transactionFacade.CommitTransaction();
                else
                    transactionFacade.RollbackTransaction(); //No need to commit when the transaction is returning to the start point.

                // allItemsCount is taken after preprocessing, so a sheet that held only empty or
                // summary rows ends here.
                if (allItemsCount == 0)
                    return new NoItemsToImportImportResult();

                // With no ImportProcessFailed subscriber, any failed or ignored result makes the
                // import report invalid items, and the result carries only the failed results,
                // even when valid items were committed above.
                if (ImportProcessFailed == null && failedImportProcessorResults.Length + ignoredFailedImportProcessorResults.Length > 0)
                    return new ImportFailedWithInvalidItemsImportResult(failedImportProcessorResults);

                return new SuccessImportResult(allItemsCount, failedImportProcessorResults, ignoredFailedImportProcessorResults);
            }
            catch (Exception ex)
            {
                transactionFacade.RollbackTransaction();
                return ProcessImportException(ex);
            }
        }

        private IImportResult ProcessImportException(Exception exception)
        {
            ImportExceptionCustomProcessArgs customProcessArgs = null;
            // A subscriber gets the first chance and can supply its own result by setting Handled;
            // otherwise known exception types map to specific results.
            CustomProcessImportException?.Invoke(this, customProcessArgs = new ImportExceptionCustomProcessArgs(exception));

            if (customProcessArgs?.Handled == true)
                return customProcessArgs.Result;

            if (exception is FailedToOpenImportDataFileException)
                return new FailedToOpenDataFileImportResult();

            if (exception is InsufficientPermissionsException permissionsException)
                return new InsufficientModulePermissionsImportResult(permissionsException.FolderName, permissionsException.PermissionRule);

            if (exception is InvalidItemIdException invalidItemIdException)
                return new InvalidItemIdImportResult(invalidItemIdException.InvalidItemGuid);

            // An exception whose innermost cause is a thread abort is not logged but still returns
            // the unknown-reason result.
            var optionalInnerException = exception.GetBaseException();
            if (!(optionalInnerException is System.Threading.ThreadAbortException))
                Logger.LogError("Unknown error occurred during import from Excel file.", exception);

            return new UnknownReasonFailImportResult();
        }

        private void ImportData(DataTable data, IImportFieldsProvider importFieldsProvider, out ImportProcessFailedResultBase[] failedImportProcessorResults,
                                out ImportProcessFailedResultBase[] ignoredFailedImportProcessorResults, out int allItemsCount)
        {
            // The workflow processor takes the public setting for this run before any item is
            // processed.
            var workflowFieldsProcessor = importItemProcessors.OfType<WorkflowFieldsProcessor>().SingleOrDefault();
            if (workflowFieldsProcessor != null)
                workflowFieldsProcessor.ProcessWorkflowActions = ProcessWorkflowActions;

            foreach (var preprocessor in preprocessors)
                preprocessor.Process(data);

            importItemsFactory.LoadData(data);
            // The count is taken after the preprocessors have removed rows, so it matches what the
            // factory received.
            allItemsCount = data.Rows.Count;
            var failedImportProcessorResultsList = new List<ImportProcessFailedResultBase>();
            var ignoredFailedImportProcessorResultsList = new List<ImportProcessFailedResultBase>();

            int processedItemsCount;
            ImportItemContainer itemContainer;
            while (importItemsFactory.GetNextImportItemContainerToImport(importFieldsProvider, ProcessWorkflowActions, CreateCompanyWhileImportingContacts, out itemContainer, out processedItemsCount))
            {
                int failedProcessorResultsBeforeCount = failedImportProcessorResultsList.Count;
                ProcessImportItemProcessors(failedImportProcessorResultsList, ignoredFailedImportProcessorResultsList, data, itemContainer);
                // Only failures added for this item block its save; results routed to the ignored
                // list do not.
                if (failedImportProcessorResultsList.Count == failedProcessorResultsBeforeCount)
                    itemContainer.SaveItem();

                // A null FileAs converts to an empty string, and the ?? keeps the progress label
                // non-null.
                var fileAs = Convert.ToString(itemContainer.Item["FileAs"]) ?? String.Empty;
                progressReporter.ReportProgress(processedItemsCount, fileAs);
            }

            if (failedImportProcessorResultsList.Count > 0)
            {
                // Failures are offered to a subscriber, which resolves them and raises
                // InvalidDataProcessed on the args to signal that it has finished.
                ImportProcessFailedArgs processCustomImportProcessFailedArgs = null;
                bool invalidDataProcessed = false;
                var importProcessFailedHandler = ImportProcessFailed;
                if (importProcessFailedHandler != null)
                {
                    processCustomImportProcessFailedArgs = new ImportProcessFailedArgs(failedImportProcessorResultsList, allItemsCount);
                    processCustomImportProcessFailedArgs.InvalidDataProcessed += (sender, e) => invalidDataProcessed = true;
                    importProcessFailedHandler(this, processCustomImportProcessFailedArgs);
                }

                if (processCustomImportProcessFailedArgs != null)
                {
                    // Blocks the import, polling every 250 ms, until the subscriber's handler
                    // raises InvalidDataProcessed, possibly from another thread.
                    while (!invalidDataProcessed)
                        System.Threading.Thread.Sleep(250);

                    // An item is saved here only when every failure recorded for it has been
                    // resolved; its results are then removed, so the remaining list and the commit
                    // decision count only unresolved items.
                    var itemsWithoutErrors = failedImportProcessorResultsList.GroupBy(x => x.ProcessedItem).Where(errorsByItem => !errorsByItem.Any(x => !x.IsResolved)).ToArray();
                    foreach (var itemWithoutErrors in itemsWithoutErrors)
                    {
                        itemWithoutErrors.Key.SaveItem();
                        failedImportProcessorResultsList.RemoveAll(x => x.ProcessedItem == itemWithoutErrors.Key);
                    }
                }
            }

            failedImportProcessorResults = failedImportProcessorResultsList.ToArray();
            ignoredFailedImportProcessorResults = ignoredFailedImportProcessorResultsList.ToArray();

            // Progress goes to 100 before the caller commits or rolls back.
            progressReporter.ReportProgress(100, this.GetResourceString("ImportFinalizing"));
        }

        private void ProcessImportItemProcessors(List<ImportProcessFailedResultBase> failedImportProcessorResults,
                                                 List<ImportProcessFailedResultBase> ignoredFailedImportProcessorResultsList,
                                                 DataTable data, ImportItemContainer item)
        {
            foreach (var importItemProcessor in importItemProcessors)
            {
                // A processor runs only if it accepts the table's columns and the item's
                // new-or-existing state; the failures of each processor are routed through the
                // local helper below.
                if (!importItemProcessor.SatisfiedBy(data.Columns, item.Item.IsNewItem))
                    continue;

                ImportProcessFailedResultBase[] failedProcessorResults;
                importItemProcessor.Process(item, out failedProcessorResults);
                if (!failedProcessorResults.IsEmpty())
                    ProcessFailedProcessorResults(failedProcessorResults);
            }

            // Workflow validation runs after all processors have filled the item, so it checks the
            // final field values.
            if (processWorkflowActions)
            {
                var workfowValidator = importItemProcessors.First() as WorkflowFieldsProcessor;
                if (workfowValidator == null)
                    throw new InvalidOperationException("Workflow fields processor has to be first processor in import fields processor collection");

                ImportProcessFailedResultBase[] failedValidationResults;
                if (!workfowValidator.Validate(item, out failedValidationResults))
                    ProcessFailedProcessorResults(failedValidationResults);
            }

            // Mandatory-field failures are skipped when a failure with the same Excel row number
            // and field is already in the failed list, which avoids reporting one cell twice. The
            // ignored list is not checked.
            var mandatoryFieldsValidator = new MandatoryFieldsValidator(itemStore, fieldsProvider, item);
            ImportProcessFailedResultBase[] mandatoryFieldsValidationResults;
            if (!mandatoryFieldsValidator.Validate(out mandatoryFieldsValidationResults))
                foreach (var mandatoryFieldsValidationResult in mandatoryFieldsValidationResults)
                    if (!IsFieldAlreadyIncluded(failedImportProcessorResults, mandatoryFieldsValidationResult))
                        ProcessFailedProcessorResult(mandatoryFieldsValidationResult);


            bool IsFieldAlreadyIncluded(List<ImportProcessFailedResultBase> existingResults, ImportProcessFailedResultBase validationResult)
            {
                return existingResults
                    .Any(existingResult => validationResult.ExcelRowNumber == existingResult.ExcelRowNumber && validationResult.FieldDefinition == existingResult.FieldDefinition);
            }


            void ProcessFailedProcessorResults(ImportProcessFailedResultBase[] failedResults)
            {
                failedResults.ForEach(result => ProcessFailedProcessorResult(result));
            }

            void ProcessFailedProcessorResult(ImportProcessFailedResultBase failedProcessorResult)
            {
                // A result goes to the ignored list only when it both allows a warning and has a
                // read-only skip value; any other result counts as a failure that blocks the
                // item's save.
                if (failedProcessorResult.CanBeIgnoredWithWarning && failedProcessorResult.IsSkipValueReadOnly)
                {
                    ignoredFailedImportProcessorResultsList.Add(failedProcessorResult);
                    return;
                }

                failedImportProcessorResults.Add(failedProcessorResult);
            }
        }

        #endregion
    }
}
