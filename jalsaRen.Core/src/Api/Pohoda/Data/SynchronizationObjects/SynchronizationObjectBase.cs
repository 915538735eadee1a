using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Services;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using Enumerations = jalsaRen.Core.Api.Pohoda.Enumerations;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
  /// <summary>
  /// Base class for Pohoda synchronization objects
  /// </summary>
  public abstract class SynchronizationObjectBase
  {
    #region Fields

    protected const string LAST_CHANGE_POHODA_ITEM_FIELD_NAME = "DatSave";
    protected const string ITEM_CREATED_POHODA_ITEM_FIELD_NAME = "DatCreate";

    protected readonly IClientVersionAwareItemStore itemStore;
    protected readonly PohodaSynchronizationSettingsProviderBase settingsProvider;
    protected readonly IPohodaDataProvider dataProvider;
    protected readonly Enumerations.SynchronizationObject synchronizationObject;
    protected string synchronizationFolderName;
    private PohodaSynchronizationOutlookItemsFactory synchronizationOutlookItemsFactory;
    private ParameterDefinition[] customParameterFields;
    protected readonly Dictionary<string, DataColumn> pohodaSynchronizationFields = new Dictionary<string, DataColumn>();

    #endregion

    //SynchronizationObjectBase
    #region Constructors

    internal SynchronizationObjectBase(
      Enumerations.SynchronizationObject synchronizationObject,
      string synchronizationFolderName,
      int synchronizationOrder,
      PohodaSynchronizationSettingsProviderBase settingsProvider,
      IPohodaDataProvider dataProvider)
    {
      // An empty folder name is rejected as well as null, and both throw ArgumentNullException.
      if (string.IsNullOrEmpty(synchronizationFolderName))
      {
        throw new ArgumentNullException("synchronizationFolderName");
      }

      if (settingsProvider == null)
      {
        throw new ArgumentNullException("settingsProvider");
      }

      if (dataProvider == null)
      {
        throw new ArgumentNullException("dataProvider");
      }

      this.synchronizationObject = synchronizationObject;
      this.synchronizationFolderName = synchronizationFolderName;
      this.settingsProvider = settingsProvider;
      this.dataProvider = dataProvider;
      this.SynchronizationOrder = synchronizationOrder;
      
      // The item store is read once here; later changes to the provider's store are not picked up
      // by this object.
      this.itemStore = settingsProvider.ItemStore;
    }

    #endregion


    //ItemStore intialization
    #region States and related methods

    /// <summary>
    /// Gets a value that tells whether the synchronization object has been initialized.
    /// </summary>
    public bool IsInitialized { get; protected set; }

    /// <summary>
    /// Tries to initialize the synchronization object and returns a value that indicates whether initialization was successful, returns error message if exception occurs.
    /// </summary>
    /// <param name="errorMessage">An error message that describes encountered problem.</param>
    /// <returns>true if initialization is successful; otherwise, false.</returns>
    public bool TryInitialize(out string errorMessage)
    {
      errorMessage = null;

      try
      {
        this.Initialize();
      }
      catch (Exception ex)
      {
        Logger.LogError(
          "Initialization of " + this.Name + " SynchronizationObject could not be done. Error occured : " + ex.Message,
          ex);

        errorMessage = ex.Message;
      }

      // When an exception is caught, IsInitialized is still false, so the method returns false and
      // errorMessage holds the exception's message.
      return this.IsInitialized;
    }

    /// <summary>
    /// Initializes the SynchronizationObject
    /// </summary>
    public void Initialize()
    {
      // Calling Initialize twice throws, because the synchronization fields would otherwise be
      // added to the dictionary a second time and fail on duplicate keys.
      if (this.IsInitialized)
      {
        throw new InvalidOperationException("Synchronization object is already initialized");
      }

      var pohodaLocalization = dataProvider.GetPohodaLocalization();
      EnumerationsManager enumerationsManager = GetEnumerationsManager(this.itemStore, pohodaLocalization);

      this.synchronizationOutlookItemsFactory = new PohodaSynchronizationOutlookItemsFactory(this.itemStore,
                                                                                             enumerationsManager,
                                                                                             pohodaLocalization);

      InitializePohodaSynchronizationFields();
      // The flag is set only after all steps succeed, so a failure part way through leaves the
      // object uninitialized.
      this.IsInitialized = true;
    }

    #endregion


    //Overrideable methods, properties, fields
    #region

    /// <summary>
    /// Gets the name of the <see cref="SynchronizationObjectBase" /> - represents unique name of synchronization materialization table in IS.
    /// </summary>
    public virtual string Name
    {
      get
      {
        return Enum.GetName(typeof(Enumerations.SynchronizationObject), this.synchronizationObject);
      }
    }

    /// <summary>
    /// Gets value that indicates type of the <see cref="SynchronizationObjectBase" /> where the <see cref="Name" /> of
    /// <see cref="SynchronizationObjectBase" /> is string representation of the <see cref="SynchronizationObjectType" />
    /// </summary>
    public Enumerations.SynchronizationObject SynchronizationObjectType
    {
      get
      {
        return synchronizationObject;
      }
    }

    /// <summary>
    /// Gets value that indicates whether field - Pohoda Id mapping is administrable.
    /// </summary>
    public virtual bool IsMappingCustomizable
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets the value that indicates whether manual import of items from this synchronization object to Pohoda can be performed by the user.
    /// </summary>
    public virtual bool CanPerformManualImportToPohoda
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets the value that indicates whether items from this synchronization object can be imported to Pohoda.
    /// </summary>
    public virtual bool CanImportToPohoda
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets the value that indicates whether items from this synchronization object can be imported from Pohoda.
    /// </summary>
    public virtual bool CanImportFromPohoda
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets the value that indicates whether items can be distributed between accounting units in Pohoda, in such case additional field <see cref="PohodaSynchronizationFieldNames.Server_PohodaAccountingUnit"/> is created for this synchronization object and import from Pohoda is filtered by accounting units.
    /// <remarks>Default is true (separate distribution tables</remarks>
    /// </summary>
    protected virtual bool ArePohodaItemsDistributedBetweenAccountingUnits
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets the value that indicates to which position in synchronization sequence this object is relation.
    /// </summary>
    public int SynchronizationOrder { get; private set; }

    /// <summary>
    /// Gets the name of folder in IS where are stored the data materialized from this <see cref="SynchronizationObjectBase"/>
    /// </summary>
    public string SynchronizationFolderName
    {
      get
      {
        return this.synchronizationFolderName;
      }
    }

    /// <summary>
    /// Gets the SQL filter set for this <see cref="SynchronizationObjectBase"/> which is used when importing data from Pohoda to IS.
    /// </summary>
    public string SynchronizationFilterImportFromPohoda
    {
      get
      {
        return this.settingsProvider.GetSynchronizationObjectGlobalSettingValue(this.Name, Enumerations.SynchronizationObjectGlobalSettingNames.Filter, false) as string;
      }
    }

    /// <summary>
    /// Gets the SQL filter set for this <see cref="SynchronizationObjectBase"/> which is used when importing data from IS to Pohoda.
    /// </summary>
    public string SynchronizationFilterImportToPohoda
    {
      get
      {
        return this.settingsProvider.GetSynchronizationObjectGlobalSettingValue(this.Name, Enumerations.SynchronizationObjectGlobalSettingNames.Filter, true) as string;
      }
    }

    /// <summary>
    /// Gets the value that indicates the parent object of custom parameters.
    /// </summary>
    protected virtual Models.Types.CustomParameterParentCollectionType CustomParameterCollectionType
    {
      get
      {
        return Models.Types.CustomParameterParentCollectionType.FormParameter;
      }
    }

    /// <summary>
    /// Gets list of fields which will not be imported from Pohoda
    /// </summary>
    protected virtual string[] IgnoredPohodaSynchronizationFields
    {
      get
      {
        return new string[0];
      }
    }

    /// <summary>
    /// Gets the name of column containing pohoda Id in database view <see cref="Constants.PohodaDatabaseContext.Views.VwPohodaSynchronizationObjectData"/> 
    /// </summary>
    protected virtual string PohodaIdColumnName
    {
      get
      {
        return "ID";
      }
    }

    #endregion

    /// <summary>
    /// Gets the value that indicates whether items can be imported from IS to Pohoda (import changes).
    /// </summary>
    public bool IsImportToPohodaActive
    {
      get 
      {
        return (bool)settingsProvider.GetSynchronizationObjectGlobalSettingValue(this.Name, Enumerations.SynchronizationObjectGlobalSettingNames.Active, true);
      }
    }

    /// <summary>
    /// Gets the value that indicates whether items can be imported from Pohoda to IS (export changes).
    /// </summary>
    public bool IsImportFromPohodaActive
    {
      get
      {
        return (bool)settingsProvider.GetSynchronizationObjectGlobalSettingValue(this.Name, Enumerations.SynchronizationObjectGlobalSettingNames.Active, false);
      }
    }

    /// <summary>
    /// Gets factory to work with synchronization outlook items belonging to this <see cref="SynchronizationObjectBase"/>.
    /// </summary>
    protected PohodaSynchronizationOutlookItemsFactory SynchronizationOutlookItemsFactory
    {
      get
      {
        this.CheckInitialization();
        return this.synchronizationOutlookItemsFactory;
      }
    }

    //Additional and Pohoda synchronization fields
    #region Additional and Pohoda synchronization fields

    /// <summary>
    /// Gets the additional synchronization fields -will be used when table in IS is created.
    /// </summary>
    /// <param name="additionalSynchronizationFields">The additional synchronization fields will be added to Pohoda
    /// import/export and/or created in database.</param>
    /// <param name="ignoredFields">The synchronization fields which will not be imported from Pohoda.</param>
    public virtual void GetAdditionalSynchronizationFields(out Dictionary<string, ISynchronizationField>
                                                               additionalSynchronizationFields,
                                                           out string[] ignoredFields)
    {
      this.SynchronizationOutlookItemsFactory.GetAdditionalSynchronizationFields(
        this.synchronizationFolderName,
        out additionalSynchronizationFields,
        out ignoredFields);
    }

    /// <summary>
    /// Gets list of synchronization fields with appropriate <see cref="DataColumn"/> definitions (names and data types).
    /// </summary>
    public DataColumn[] PohodaSynchronizationFields
    {
      get
      {
        this.CheckInitialization();
        // Copies of the columns are returned so that callers cannot change the column definitions
        // stored here.
        return this.pohodaSynchronizationFields.Values.Select(x => x.Clone()).ToArray();
      }
    }

    /// <summary>
    /// Initializes the pohoda synchronization fields.
    /// </summary>
    private void InitializePohodaSynchronizationFields()
    {
      this.customParameterFields = this.dataProvider.GetPohodaCustomParameters(this.GetPohodaAgendaTypeCode(), this.CustomParameterCollectionType);

      DataTable synchronizationObjectDataStructure = this.dataProvider.GetDataSturcture(this.synchronizationObject);      
      foreach (DataColumn dataColumn in synchronizationObjectDataStructure.Columns)
      {
        var columnName = dataColumn.ColumnName;
        if (this.IgnoredPohodaSynchronizationFields.Contains(columnName))
        {
          continue;
        }

        // Custom parameters of type "list" are left out of the synchronization fields, so they are
        // not offered for mapping and their values are not exported.
        if (this.customParameterFields != null && this.customParameterFields.Length > 0 && this.customParameterFields.FirstOrDefault(x => x.Name == columnName)?.Type == "list")
        {
          continue;
        }

        // Dictionary.Add throws on a duplicate key, so a structure with two columns of the same
        // name makes initialization fail.
        this.pohodaSynchronizationFields.Add(columnName, dataColumn);
      }
    }

    #endregion

    //Utility methods
    #region

    /// <summary>
    /// Checks whether the item is initialized
    /// </summary>
    protected void CheckInitialization()
    {
      if (!this.IsInitialized)
      {
        throw new InvalidOperationException("'" + this.Name + "' SynchronizationObject was not initialized");
      }
    }

    #endregion


    //Import from Pohoda
    #region Import from Pohoda

    /// <summary>
    /// Imports items from Pohoda.
    /// </summary>
    /// <param name="reporter">[Optional] <see cref="IProgressReporter" /> used for sending progress messages so that operation progress can be bound for example to progress bar in UI.</param>
    public void ImportFromPohoda(IProgressReporter reporter = null)
    {
      this.ImportFromPohodaInternal(reporter: reporter);
    }

    /// <summary>
    /// Imports items from Pohoda internal.
    /// </summary>
    /// <param name="filter">The SQL filter.</param>
    /// <param name="reporter">[Optional] <see cref="IProgressReporter" /> used for sending progress messages so that operation progress can be bound for example to progress bar in UI.</param>
    /// <param name="deleteItems">if set to <c>true</c> items will be deleted if they are not present in Pohoda.</param>
    /// <param name="setLastSynchronized">if set to <c>true</c> last synchronization time tracked for this SynchronizationObject will be saved.</param>
    protected virtual void ImportFromPohodaInternal(
      string filter = null,
      IProgressReporter reporter = null,
      bool deleteItems = true,
      bool setLastSynchronized = true)
    {
      this.CheckInitialization();

      // Deletion runs before any rows are updated and reads the data source on its own, so items
      // removed from Pohoda are gone from the folder before the update pass starts.
      if (deleteItems)
      {
        this.ProceedDeletedItems(filter, reporter);
      }

      if (reporter != null)
      {
        this.ReportProgress(reporter, GetResourceString("PohodaSynchronizationPreparingData"), 0);
      }

      // When no mappings exist, the method returns early and the last synchronization time is not
      // updated, even though deletion may already have run.
      var mappingItems = this.GetMappingItems();
      if (mappingItems.IsEmpty())
      {
        return;
      }

      using (DataView pohodaSynchronizationObjectData = this.GetPohodaSynchronizationObjectData(filter))
      {
        int i = 0;
        int dataViewCount = pohodaSynchronizationObjectData.Count;

        // We will iterate over array, because we will not change the DataSource (add or update) and we will have (maybe) much fewer iterations
        DataRow[] dataTableRows = pohodaSynchronizationObjectData.ToTable().Select();
        var synchronizedAccountingUnit = this.settingsProvider.SynchronizedAccountingUnit;
        var lastSynchronized = this.GetLastSynchronized();

        if (!dataTableRows.IsEmpty())
        {
          foreach (DataRow pohodaItem in dataTableRows)
          {
            var pohodaItemId = this.GetPohodaItemIdentifier(pohodaItem);

            if (reporter != null)
            {
              // The progress is taken from the count before the increment. With 4 rows the values
              // are 0, 25, 50, 75, so 100 is never reported here.
              this.ReportProgress(reporter, this.GetPohodaItemDescription(pohodaItem, mappingItems), i++ * 100 / dataViewCount);
            }

            if (!this.IsPohodaItemChanged(pohodaItem, lastSynchronized))
            {
              continue;
            }

            var itemExpendableFromIS = this.GetSynchronizationOulookItem(pohodaItemId, synchronizedAccountingUnit, pohodaItem);
            // Passes the caller's deleteItems choice on to the item, so an import that keeps items
            // also does not let the item delete anything.
            itemExpendableFromIS.CanDeleteItem = deleteItems;

            string pohodaFieldName = null;
            try
            {
              foreach (MappingItem mappingItem in mappingItems)
              {
                pohodaFieldName = mappingItem.MappedField;
                var fieldValue = this.GetPohodaFieldValue(pohodaItem, pohodaFieldName);

                string parentObjectName, fieldSignature;
                SynchronizationHelper.GetFieldIdentificators(mappingItem.Field, itemExpendableFromIS, out parentObjectName, out fieldSignature);

                // A field without a signature is only logged; the code still goes on to format and
                // set the value with an empty signature.
                if (string.IsNullOrEmpty(fieldSignature))
                {
                  Logger.LogWarning("'" + mappingItem.Field + "' is unrecognized fieldSignature, value won't be set");
                }

                this.FormatValueFromPohoda(parentObjectName, fieldSignature, ref fieldValue);
                itemExpendableFromIS.SetFieldValue(fieldSignature, null, fieldValue);
              }
            }
            catch (System.Threading.ThreadAbortException)
            {
              throw;
            }
            catch (PohodaMissingValueException ex)
            {
              //compulsory attribute is NULL or from Pohoda and we cannot set it to IS (see Issues)
              Logger.LogWarning(ex.Message);
              continue;
            }
            catch (Exception ex)
            {
              Logger.LogError(
                string.Format(
                  "Error occured in processing of Pohoda item with ID = '{0}', in '{1}' field, value = '{2}'",
                  pohodaItemId,
                  pohodaFieldName,
                  pohodaItem.GetColumnValueNormalized(pohodaFieldName)),
                ex);

              // Any other exception stops the whole import after it is logged, so
              // SetLastSynchronized is not reached for this run.
              throw;
            }

            // The item is saved only if it passes the duplicity check against the rows of this run
            // and the before-save hook returns true.
            if (itemExpendableFromIS.CheckForDuplicity(dataTableRows) &&
                this.OnBeforeSaveChangesToItemStore(itemExpendableFromIS, pohodaItem))
            {
              itemExpendableFromIS.SaveChangesToItemStore(mappingItems);
            }
          }
        }
      }

      // This timestamp is stored only after every row has been processed without an exception that
      // ends the import.
      if (setLastSynchronized)
      {
        this.SetLastSynchronized();
      }
    }

    /// <summary>
    /// Called before item is saved to item store. Sets system Pohoda fields on item.
    /// </summary>
    protected virtual bool OnBeforeSaveChangesToItemStore(SynchronizationOulookItemBase outlookItem, DataRow pohodaItem)
    {
      return outlookItem.OnBeforeSaveChangesToItemStore();
    }

    /// <summary>
    /// Gets the field value from Pohoda data. Raised for every field mapped for synchronization.
    /// </summary>
    /// <param name="pohodaItem">The pohoda item.</param>
    /// <param name="pohodaFieldName">Name of the pohoda field.</param>
    /// <returns>field value</returns>
    protected virtual object GetPohodaFieldValue(DataRow pohodaItem, string pohodaFieldName)
    {
      return pohodaItem.GetColumnValueNormalized(pohodaFieldName);
    }

    /// <summary>
    /// Determines whether Pohoda item is changed
    /// </summary>
    /// <param name="pohodaItem">The pohoda item.</param>
    /// <param name="lastSynchronized">The last synchronized.</param>
    /// <returns><c>true</c> if pohoda item is changed; otherwise, <c>false</c>.</returns>
    protected virtual bool IsPohodaItemChanged(DataRow pohodaItem, DateTime? lastSynchronized)
    {
      // DatSave is used first and DatCreate second; a row with neither is treated as MinValue, so
      // it is processed only when there has never been a synchronization.
      var lastChange = pohodaItem.GetDateTime(LAST_CHANGE_POHODA_ITEM_FIELD_NAME) ?? pohodaItem.GetDateTime(ITEM_CREATED_POHODA_ITEM_FIELD_NAME) ?? DateTime.MinValue;
      // The comparison uses >=, so an item saved exactly at the last synchronization time is
      // processed again rather than skipped. With no last synchronization time, every item counts
      // as changed, because MinValue >= MinValue.
      return lastChange >= (lastSynchronized ?? DateTime.MinValue);
    }

    /// <summary>
    /// Deletes the items, which are not present in Pohoda
    /// </summary>
    /// <param name="filter">SQL filter, which is used when importing from Pohoda (SynchronizationFilterImportFromPohoda setting is not used in this case - because custom filter may be used)</param>
    /// <param name="reporter">[Optional] <see cref="IProgressReporter" /> used for sending progress messages so that operation progress can be bound for example to progress bar in UI.</param>
    private void ProceedDeletedItems(string filter, IProgressReporter reporter = null)
    {
      DataSet synchronizedItems = this.GetSynchronizedItems();
      // When nothing has been synchronized yet, the Pohoda data is not queried at all.
      if (!synchronizedItems.DataSetHasData())
      {
        return;
      }

      // Pohoda Ids of items present in Pohoda
      HashSet<int> pohodaIdentificators;
      using (DataView pohodaSynchronizationObjectData = this.GetPohodaSynchronizationObjectData(filter))
      {
        var filteredDataRows = pohodaSynchronizationObjectData.ToTable().Select();
        // A Pohoda row with a null Id throws here, through GetPohodaItemIdentifier, and so stops
        // the deletion.
        pohodaIdentificators = new HashSet<int>(filteredDataRows.Select(x => this.GetPohodaItemIdentifier(x)));
      }

      // Items to be removed
      var itemsToBeDeleted = synchronizedItems.GetDataTable().Select()
                         .Where(x => !pohodaIdentificators.Contains((int)x["Server_PohodaId"]))
                         .Select(x => new KeyValuePair<Guid, int>((Guid)x["ItemGUID"], (int)x["Server_PohodaId"]))
                         .ToArray();

      if (itemsToBeDeleted.IsEmpty())
      {
        return;
      }

      int itemsChanged = 0;
      int itemsTotalCount = itemsToBeDeleted.Length;

      string removingDeletedItemMessage = this.GetResourceString("PohodaSynchronizationRemovingDeletedItem");
      foreach (KeyValuePair<Guid, int> itemToBeDeleted in itemsToBeDeleted)
      {
        if (reporter != null)
        {
          // The counter is incremented before the division, so with 4 items the progress values
          // are 25, 50, 75 and 100.
          this.ReportProgress(reporter, string.Format(removingDeletedItemMessage, itemToBeDeleted.Value, ++itemsChanged, itemsTotalCount), itemsChanged * 100 / itemsTotalCount);
        }

        this.OnDeleteItem(itemToBeDeleted);
      }
    }

    /// <summary>
    /// Gets the WHERE condition of SQL query used to select all items of this synchronization object which have been synchronized.
    /// </summary>
    /// <param name="queryParameters">Collection of query parameter values </param>
    /// <returns>WHERE condition of SQL query </returns>
    protected virtual string GetSynchronizedItemsFilterCondition(out List<DbQueryParameter> queryParameters)
    {
      queryParameters = new List<DbQueryParameter>(); //for future improving of interface
      var filter = "Server_PohodaId IS NOT NULL";

      // When items are not split between accounting units, rows with a null unit match the current
      // unit through ISNULL; rows that belong to another unit are left out.
      if (!this.ArePohodaItemsDistributedBetweenAccountingUnits)
      {
        // Se Server_PohodaAccountingUnit will be null if item does not haven an another form than standard form (e.g. invoice could have a proforma form)
        filter = "ISNULL(Server_PohodaAccountingUnit, @AccountingUnit) = @AccountingUnit AND " + filter;
        queryParameters.Add(new DbQueryParameter("@AccountingUnit", settingsProvider.SynchronizedAccountingUnit));
      }

      return filter;
    }

    /// <summary>
    /// Gets the synchronized items
    /// </summary>
    /// <returns>items</returns>
    private DataSet GetSynchronizedItems()
    {
      string filterCondition;
      List<DbQueryParameter> queryParameters;
      filterCondition = this.GetSynchronizedItemsFilterCondition(out queryParameters);

      // returns primary keys of items
      return this.itemStore.SearchItemsIntoDataSet(filterCondition, this.synchronizationFolderName, queryParameters, this.GetDeleteOrder());
    }

    /// <summary>
    /// Gets the sort expression used when selecting not imported items from the IS
    /// </summary>
    /// <returns>
    /// The sort expression used when selecting not imported items from the IS
    /// </returns>
    protected virtual string GetDeleteOrder()
    {
      return "ItemCreated DESC";
    }

    /// <summary>
    /// Gets the <see cref="SynchronizationOulookItemBase"/> representing data storage of item which has been synchronized with Pohoda.
    /// <param name="pohodaId">Pohoda Id</param>
    /// <param name="accountingUnit">Pohoda accounting unit code</param>
    /// <param name="sourceData">Source data from Pohoda (used when new empty item should be created)</param>
    /// </summary>
    protected virtual SynchronizationOulookItemBase GetSynchronizationOulookItem(int pohodaId, string accountingUnit, DataRow sourceData)
    {
      SynchronizationOulookItemBase outlookItem;
      if (this.SynchronizationOutlookItemsFactory.TryLoadOutlookItem(out outlookItem, this.SynchronizationFolderName, sourceData, accountingUnit, pohodaId))
      {
        return outlookItem;
      }

      return this.OnCreateNewSynchronizationOulookItem(pohodaId, accountingUnit, sourceData);
    }

    /// <summary>
    /// Create new <see cref="SynchronizationOulookItemBase"/> object representing data storage of item which has been synchronized with Pohoda.
    /// <param name="pohodaId">Pohoda Id</param>
    /// <param name="accountingUnit">Pohoda accounting unit code</param>
    /// <param name="sourceData">Source data from Pohoda (used when new empty item should be created)</param>
    /// </summary>
    internal virtual SynchronizationOulookItemBase OnCreateNewSynchronizationOulookItem(int pohodaId, string accountingUnit, DataRow sourceData)
    {
      return this.SynchronizationOutlookItemsFactory.CreateNewOutlookItem(this.SynchronizationFolderName, sourceData, accountingUnit, pohodaId);
    }

    /// <summary>
    /// Occurs when item to be deleted has been found that does not exist in Pohoda.
    /// </summary>
    /// <param name="itemToBeDeleted">Key is ItemGUId and Value is Pohoda Id</param>
    protected virtual void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
    {
      Logger.LogDebug(string.Format("Delete item is being called on item with ItemGUID = '{0}', Pohoda ID = '{1}' from folder {2}", itemToBeDeleted.Key, itemToBeDeleted.Value, this.synchronizationFolderName));

      this.itemStore.DeleteItemWithRelations(itemToBeDeleted.Key, this.synchronizationFolderName);
    }

    /// <summary>
    /// Gets the data query result for this <see cref="SynchronizationObjectBase"/>
    /// </summary>
    /// <param name="sqlFilterString">The SQL filter string (optional, overrides current filter settings for this <see cref="SynchronizationObjectBase"/>.</param>
    /// <returns>The data query result for this <see cref="SynchronizationObjectBase"/></returns>
    public DataTable PreviewDataForImportFromPohoda(string sqlFilterString)
    {
      return this.GetPohodaSynchronizationObjectData(sqlFilterString).ToTable();
    }

    /// <summary>
    /// Gets the pohoda synchronization object data.
    /// </summary>
    /// <param name="sqlFilterString">The SQL filter string.</param>
    /// <returns>The data query result for this <see cref="SynchronizationObjectBase"/></returns>
    private DataView GetPohodaSynchronizationObjectData(string sqlFilterString = null)
    {
      // The stored setting is used only when no filter is passed in; an explicit filter replaces
      // it completely, it is not combined with it.
      if (string.IsNullOrEmpty(sqlFilterString))
      {
        var settingsAsString = (string)this.settingsProvider.GetSynchronizationObjectGlobalSettingValue(this.Name, Enumerations.SynchronizationObjectGlobalSettingNames.Filter, false);
        if (!string.IsNullOrEmpty(settingsAsString))
        {
          sqlFilterString = settingsAsString.GetItemDataDisplayText("SQLFilter");
        }
      }

      DataView dataView = new DataView(dataProvider.GetData(this.synchronizationObject));
      if (!string.IsNullOrEmpty(sqlFilterString))
      {
        // RowFilter uses DataColumn expression syntax, not SQL, and an invalid expression throws
        // when it is assigned.
        dataView.RowFilter = sqlFilterString;
      }

      return dataView;
    }

    /// <summary>
    /// Gets the Pohoda Id.
    /// </summary>
    /// <param name="pohodaItem">The pohoda item.</param>
    /// <returns>pohoda Id</returns>
    protected int GetPohodaItemIdentifier(DataRow pohodaItem)
    {
      var pohodaItemId = pohodaItem.GetInteger(this.PohodaIdColumnName);
      if (!pohodaItemId.HasValue)
      {
        throw new InvalidOperationException("Pohoda Id cannot be null");
      }

      return pohodaItemId.Value;
    }

    /// <summary>
    /// Gets the text which is used for informational purposes to display the item being imported.
    /// </summary>
    /// <param name="pohodaItem">The Pohoda item.</param>
    /// <param name="mappingItems">The mapping items.</param>
    /// <returns>text which is used for informational purposes to display the item being imported</returns>
    protected virtual string GetPohodaItemDescription(DataRow pohodaItem, MappingItem[] mappingItems)
    {
      // The first mapping whose field ends with "FileAs" is used as the display text; otherwise
      // SText is shown, falling back to the ID.
      var mappingItem = mappingItems.FirstOrDefault(x => x.Field.EndsWith("FileAs"));
      if (mappingItem == null)
      {
        return pohodaItem.GetString("SText", "Item Id = " + pohodaItem.GetString("ID"));
      }

      return pohodaItem.GetString(mappingItem.MappedField);
    }

    /// <summary>
    /// Formats the value from Pohoda.
    /// </summary>
    /// <param name="folderName">Name of the folder - in case of additional fields the IndexableDataItem.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="value">The value.</param>
    private void FormatValueFromPohoda(string folderName, string fieldName, ref object value)
    {
      if (value == null)
      {
        return;
      }

      // Only additional fields are formatted; all other values are passed through unchanged.
      if (AdditionalFieldsManager.IsAdditionalFieldColumn(fieldName)) //additional field
      {
        AdditionalFieldsManager additionalFieldsManager = new AdditionalFieldsManager(this.itemStore);
        var additionalFieldItem = additionalFieldsManager.GetAdditionalFieldItem(folderName, fieldName);

        // in case additional field is member of database view, its value cannot be changed, but
        // we have to cover this case in order to avoid possibility of IS crashes
        if (additionalFieldItem == null)
        {
          Logger.LogWarning("Could not format value for field '" + fieldName + "', additional field item definition is missing.");
          return;
        }

        // A date-only additional field keeps just the date part; a DateTime of 14:30 on a given
        // day is stored as that day at midnight.
        if (additionalFieldItem.Type == AdditionalFieldType.DateEdit && !additionalFieldItem.GetIsDateTime())
        {
          var fieldValue = value; //ensure that there will be no object reference overwriting (affects DataRow value)
          if (fieldValue is DateTime)
          {
            value = ((DateTime)fieldValue).Date;
          }
          else
          {
            Logger.LogWarning("Could not format value for field '" + fieldName + "', value is of unexpected data type.");
            return;
          }
        }
      }
    }

    /// <summary>
    /// Reports the progress.
    /// </summary>
    /// <param name="reporter">The <see cref="IProgressReporter"/>.</param>
    /// <param name="progressText">The progress text.</param>
    /// <param name="percentCompleted">The percent completed.</param>
    private void ReportProgress(IProgressReporter reporter, string progressText, int percentCompleted)
    {
      reporter.ReportProgress(percentCompleted, progressText);
    }

    #endregion


    //Import to Pohoda
    #region Import to Pohoda

    /// <summary>
    /// Determines whether [can perform Pohoda synchronization on item] [the specified item identificator].
    /// <param name="itemIdentificator">The item identificator.</param>
    /// </summary>
    /// <returns>
    ///   <c>true</c> if [can perform Pohoda synchronization on item] [the specified item identificator]; otherwise, <c>false</c>.
    /// </returns>
    internal virtual bool CanPerformImportToPohodaOnItem(IItemIdentificator itemIdentificator)
    {
      // Both the capability of the object and the Active setting must be on; the folder check
      // below applies only after that.
      if (!this.CanImportToPohoda || !this.IsImportToPohodaActive)
      {
        return false;
      }

      // items can be uploaded to Pohoda only from the corresponding folder, rejects e.g. implicit uploads of family person records
      return itemIdentificator.FolderName == this.synchronizationFolderName;
    }

    /// <summary>
    /// Imports the items which matches the filter to Pohoda.
    /// </summary>
    /// <param name="customDefaultFilter">Custom filter</param>
    /// <param name="reporter">[Optional] <see cref="IProgressReporter" /> used for sending progress messages so that operation progress can be bound for example to progress bar in UI.</param>
    public PohodaImportResponse[] ImportToPohoda(string customDefaultFilter = null, IProgressReporter reporter = null)
    {
      IItemIdentificator[] itemsForImport = SynchronizationHelper.GetItemsForImportToPohoda(this, this.settingsProvider.ItemStore, customDefaultFilter);
      if (itemsForImport.IsEmpty())
      {
        // When there is nothing to import, null is returned rather than an empty array.
        return null;
      }

      var results = this.ImportToPohoda(itemsForImport, reporter);
      return results;
    }

    /// <summary>
    /// Import defined item to Pohoda.
    /// </summary>
    /// <param name="itemIdentificator">Item identificator.</param>
    public PohodaImportResponse ImportToPohoda(IItemIdentificator itemIdentificator)
    {
      if (itemIdentificator == null)
      {
        throw new ArgumentNullException("itemIdentificator");
      }

      var results = this.ImportToPohoda(new[] {itemIdentificator});
      if (results.IsEmpty())
      {
        return null;
      }

      return results.First();
    }

    /// <summary>
    /// Imports the items to Pohoda.
    /// </summary>
    /// <param name="itemIdentificators">The item identificators (identifies items in IS).</param>
    /// <param name="reporter">[Optional] <see cref="IProgressReporter" /> used for sending progress messages so that operation progress can be bound for example to progress bar in UI.</param>
    protected virtual PohodaImportResponse[] ImportToPohoda(IItemIdentificator[] itemIdentificators, IProgressReporter reporter = null)
    {
      this.CheckInitialization();
      if (itemIdentificators == null)
      {
        throw new ArgumentNullException("itemIdentificators");
      }

      // Returns null both for an empty input and when nothing passes the filters, so callers must
      // check for null as well as for empty.
      if (itemIdentificators.Length == 0)
      {
        return null;
      }

      if (reporter != null)
      {
        this.ReportProgress(reporter, GetResourceString("PohodaSynchronizationPreparingData"), 0);
      }

      var mappingItems = this.GetMappingItems();
      if (mappingItems.IsEmpty())
      {
        return null;
      }

      if (reporter != null)
      {
        this.ReportProgress(reporter, GetResourceString("PohodaSynchronizationObtainingCustomParameters"), 0);
      }

      int itemsChanged = 0;
      int itemsTotalCount = itemIdentificators.Length;
      List<PohodaImportData> itemsToBeImported = new List<PohodaImportData>();
      foreach (var itemIdentificator in itemIdentificators)
      {
        string filter = this.GetTranslatedFilterForImportToPohoda(itemIdentificator);
        // Each item is checked on its own against the translated filter; an item outside the
        // filter is skipped without a log entry.
        if (!this.CheckSynchronizationFilterCriterias(itemIdentificator, filter))
        {
          continue;
        }

        SynchronizationOulookItemBase sourceItem = this.GetOutlookItem(itemIdentificator);
        if (!this.CheckItemFolderName(sourceItem))
        {
          continue;
        }

        var outlookItem = sourceItem.GetSimpleOutlookItem();
        if (!this.IsItemValidForImport(outlookItem))
        {
          Logger.LogDebug(string.Format("Item with ItemGUID = '{0}' would not be imported to Pohoda because it is not valid for import.", sourceItem.ItemGuid));
          continue;
        }

        if (reporter != null)
        {
          // Progress is reported before the item is built, so with 4 valid items the values are 0,
          // 25, 50, 75.
          this.ReportProgress(reporter, sourceItem.FileAs, itemsChanged++ * 100 / itemsTotalCount);
        }

        var dataPack = this.CreateNewPohodaItemForImport(sourceItem);

        foreach (MappingItem mappingItem in mappingItems)
        {
          string parentObjectName, fieldSignature;
          SynchronizationHelper.GetFieldIdentificators(mappingItem.Field, outlookItem, out parentObjectName, out fieldSignature);

          // if we have GUID of record from different object than our synchronization object we will skip such record (implicit object uploads)
          if (parentObjectName != this.synchronizationFolderName && parentObjectName != sourceItem.FolderName)
          {
            continue;
          }

          // fix of a situation when user deletes a field in additional information (in this case we already have the field in Pohoda and we want to export null value)
          if (!sourceItem.ContainsField(fieldSignature) && !sourceItem.IsRelationField(fieldSignature))
          {
            continue;
          }

          // The indexer throws KeyNotFoundException when a mapped field is not among the
          // synchronization fields, for example an ignored field or a "list" custom parameter.
          var dataColumn = this.pohodaSynchronizationFields[mappingItem.MappedField];
          object fieldValue = sourceItem.GetFieldValue(fieldSignature, dataColumn);

          try
          {
            this.SetPohodaFieldValue(dataPack, outlookItem, mappingItem.MappedField, fieldValue);
          }
          catch (Exception ex)
          {
            // The failure is logged, and it is logged again inside SetPohodaFieldValue when it
            // comes from the internal setter. The rethrow stops the whole batch.
            this.OnSetPohodaFieldValueFailed(mappingItem.MappedField, fieldValue, ex);
            throw;
          }
        }

        this.OnAfterItemDataProcessed(dataPack, outlookItem);

        var pohodaId = sourceItem.GetInteger("Server_PohodaId");
        itemsToBeImported.Add(new PohodaImportData(this.synchronizationObject, this.SerializeDataToXmlDocument(dataPack), sourceItem, pohodaId));
      }

      if (itemsToBeImported.Count == 0)
      {
        return null;
      }

      if (reporter != null)
      {
        this.ReportProgress(reporter, GetResourceString("PohodaSynchronizationWaitingForResponse"), 100);
      }

      // All collected items are sent in one call, and the responses are processed only after that
      // call returns.
      var importResults = this.dataProvider.ImportData(this.synchronizationObject, itemsToBeImported.ToArray());

      if (reporter != null)
      {
        this.ReportProgress(reporter, GetResourceString("PohodaSynchronizationProcessingResponse"), 100);
      }

      // The Pohoda Ids that come back are written to the items here.
      this.ProcessResponses(importResults);
      return importResults;
    }

    /// <summary>
    /// Previews the data for import to Pohoda.
    /// </summary>
    /// <param name="sqlFilterString">The SQL filter string.</param>
    /// <returns>DataTable with the items from IS filtered by filter</returns>
    public virtual DataTable PreviewDataForImportToPohoda(string sqlFilterString)
    {
      return this.settingsProvider.ItemStore.SearchItemsIntoDataSet(sqlFilterString, this.SynchronizationFolderName).GetDataTable();
    }

    /// <summary>
    /// Gets <see cref="SynchronizationOulookItemBase">ooutlook item</see>
    /// </summary>
    /// <param name="itemIdentificator">The item identificator.</param>
    /// <returns>Outlook item</returns>
    protected virtual SynchronizationOulookItemBase GetOutlookItem(IItemIdentificator itemIdentificator)
    {
      return this.SynchronizationOutlookItemsFactory.LoadItem(itemIdentificator);
    }

    /// <summary>
    /// Checks the synchronization filter criterias.
    /// </summary>
    /// <param name="itemIdentificator">The identificator of the item which is checked.</param>
    /// <param name="filter">The filter which should be checked.</param>
    /// <returns><c>true</c> if item input is checked successfully, otherwise <c>false</c>.</returns>
    protected virtual bool CheckSynchronizationFilterCriterias(IItemIdentificator itemIdentificator, string filter)
    {
      if (string.IsNullOrEmpty(filter))
      {
        return true;
      }

      // The filter given by the user is wrapped in parentheses, so an OR inside it cannot escape
      // the item key condition.
      filter = this.itemStore.GetPrimaryKeyColumnName() + " = @ItemGuid AND (" + filter + ")";
      var dbParameters = new DbQueryParameter("@ItemGuid", itemIdentificator.ItemGuid).ConvertToArray();
      return this.itemStore.CountItems(filter, itemIdentificator.FolderName, dbParameters) > 0;
    }

    /// <summary>
    /// Checks name of the folder of the item.
    /// </summary>
    /// <param name="itemIdentificator">The identificator of the item which is checked.</param>
    /// <returns><c>true</c> if item folder name is correct, otherwise <c>false</c>.</returns>
    protected virtual bool CheckItemFolderName(IItemIdentificator itemIdentificator)
    {
      if (itemIdentificator.FolderName != this.synchronizationFolderName)
      {
        Logger.LogWarning(itemIdentificator.FolderName + " is unsupported item folder name");
        return false;
      }

      return true;
    }

    /// <summary>
    /// Occurs on when item data is processed.
    /// </summary>
    /// <param name="dataPack">The data pack.</param>
    /// <param name="outlookItem">The outlook item.</param>
    protected virtual void OnAfterItemDataProcessed(DataPack dataPack, OutlookItem outlookItem)
    {
    }

    /// <summary>
    /// Determines whether item is valid for the import to pohoda.
    /// </summary>
    /// <param name="item">The item to be imported to pohoda.</param>
    /// <returns>
    /// <c>true</c> if [is item valid for import] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    protected virtual bool IsItemValidForImport(OutlookItem item)
    {
      int? pohodaId = item.GetInteger("Server_PohodaId");
      if (!pohodaId.HasValue)
      {
        // An item without a Pohoda Id is new and always valid. An item with an Id is valid only
        // while that Id still exists in Pohoda.
        return true;
      }

      return this.dataProvider.CheckPohodaItemExistence(
        this.synchronizationObject,
        Convert.ToString(pohodaId),
        "ID");
    }

    /// <summary>
    /// Processes the responses.
    /// </summary>
    /// <param name="responses">The responses.</param>
    private void ProcessResponses(PohodaImportResponse[] responses)
    {
      foreach (var response in responses)
      {
        switch (response.State)
        {
          case Enumerations.PohodaResultState.Ok:

            this.OnAfterSuccessfulImport(response);
            break;

          case Enumerations.PohodaResultState.Warning:
          case Enumerations.PohodaResultState.Error:

            // A warning is treated as success only when an Id came back; errors, and warnings
            // without an Id, are just logged.
            if (response.State == Enumerations.PohodaResultState.Error || !response.PohodaID.HasValue)
            {
              Logger.LogWarning(string.Format("{0} item with itemGuid = '{1}' could not be imported to Pohoda. {2}", response.FolderName, response.ItemGuid, response.GetErrorDescription()));
              continue;
            }

            // PohodaResultState.Warning --> PohodaID won't be null if item's PohodaID has been filled (could be a case of automated export of discussion, notes or RSS) 
            Logger.LogWarning(string.Format("{0} item with itemGuid = '{1}' was imported to Pohoda with following warning. {2}", response.FolderName, response.ItemGuid, response.GetErrorDescription()));
            this.OnAfterSuccessfulImport(response);

            break;

          default:

            // Any other state throws, so responses after it in the array are not processed.
            throw new InvalidOperationException(string.Format("'{0}' is unknown PohodaResultState", response.State));
        }
      }
    }

    /// <summary>
    /// Occurs on when import was successful.
    /// </summary>
    /// <param name="response">The response.</param>
    protected virtual void OnAfterSuccessfulImport(PohodaImportResponse response)
    {
      // Value is read without a check; in the success state a missing PohodaID throws
      // InvalidOperationException.
      this.OnSetPohodaSystemFieldsOnItem(response.GetItemIdentificator(), response.PohodaID.Value);
    }

    /// <summary>
    /// Occurs on when item input must be saved into the IS and Pohoda system fields need to be set.
    /// </summary>
    /// <param name="item">Item identifier.</param>
    /// <param name="pohodaId">Pohoda ID.</param>
    protected virtual void OnSetPohodaSystemFieldsOnItem(IItemIdentificator item, int pohodaId)
    {
      SynchronizationHelper.SetPohodaSystemFieldsOnItem(this.settingsProvider, item, pohodaId);
    }

    #endregion


    //Set field on Pohoda import item
    #region Set field on Pohoda import item

    /// <summary>
    /// Sets the custom parameter value.
    /// </summary>
    /// <param name="customParametersContainer">The custom parameters container.</param>
    /// <param name="customParameterField">The custom parameter field.</param>
    /// <param name="pohodaFieldSignature">The Pohoda field signature.</param>
    /// <param name="value">The value.</param>
    protected void SetCustomParameterValue(CustomParametersObjectBase customParametersContainer, ParameterDefinition customParameterField, string pohodaFieldSignature, object value)
    {
      // A null value is skipped, so a custom parameter cannot be cleared from here; the null
      // branches in the switch below are never reached.
      if (value == null)
      {
        return;
      }

      if (customParametersContainer == null)
      {
        throw new InvalidOperationException("CustomParametersHeaderObject is not specified although there are custom parameters specified for '" + this.Name + "' synchronization object");
      }

      var customParameter = new CustomParameter {Name = pohodaFieldSignature};
      switch (customParameterField.Type)
      {
        case "text":
          // value as string gives null for any non-string value, so only string values are written
          // to text and memo parameters.
          customParameter.TextValue = Utility.FormatStringForXml(value as string, customParameterField.Length, true);
          break;
        case "memo":
          customParameter.MemoValue = Utility.FormatStringForXml(value as string, customParameterField.Length, true);
          break;
        case "boolean":
          customParameter.BooleanValue = value == null ? (bool?)null : Convert.ToBoolean(value);
          break;
        case "currency":
          customParameter.CurrencyValue = value == null ? (decimal?)null : Convert.ToDecimal(value);
          break;
        case "number":
          customParameter.NumberValue = value == null ? (decimal?)null : Convert.ToDecimal(value);
          break;
        case "integer":
          customParameter.IntegerValue = value == null ? (int?)null : Convert.ToInt32(value);
          break;
        case "datetime":
          customParameter.DatetimeValue = value == null ? (DateTime?)null : Convert.ToDateTime(value);
          break;
        default:
          throw new InvalidOperationException("'" + customParameterField.Type + "' is unsupported type of Pohoda custom parameter");
      }

      customParametersContainer.CustomParameters.Add(customParameter);
    }

    /// <summary>
    /// Sets the pohoda field value.
    /// <remarks>If record is mapped to custom parameter (e.g. stitek), value has to be set like this 'CustomParameter.stitek'</remarks>
    /// </summary>
    /// <param name="dataPack">The data pack.</param>
    /// <param name="outlookItem">The outlook item.</param>
    /// <param name="pohodaFieldSignature">The pohoda field signature.</param>
    /// <param name="value">The value to set.</param>
    /// <param name="skipCustomParameters">if set to <c>true</c> save only on dataPack implicit properties, do not set custom parameters and do not set to item source cart</param>
    protected void SetPohodaFieldValue(DataPack dataPack, OutlookItem outlookItem, string pohodaFieldSignature, object value, bool skipCustomParameters = false)
    {
      // Custom parameters take priority over the field setter; a name found among the custom
      // parameters is never sent to SetPohodaFieldValueInternal.
      var customParameterField = this.customParameterFields.FirstOrDefault(x => x.Name == pohodaFieldSignature);
      if (customParameterField != null)
      {
        if (skipCustomParameters) //do not save custom parameters
        {
          return;
        }

        // The base implementation returns null, which makes SetCustomParameterValue throw for any
        // non-null value, so subclasses that use custom parameters must override it.
        var customParametersContainer = this.GetCustomParametersContainerObject(dataPack);
        this.SetCustomParameterValue(customParametersContainer, customParameterField, pohodaFieldSignature, value);
        return;
      }

      // if value cannot be set to an available pohodaFieldSignature, the failure is logged here to ensure traceability of such situation
      try
      {
        this.SetPohodaFieldValueInternal(dataPack, outlookItem, pohodaFieldSignature, value);
      }
      catch (Exception ex)
      {
        this.OnSetPohodaFieldValueFailed(pohodaFieldSignature, value, ex);
        throw;
      }
    }

    /// <summary>
    /// Sets the pohoda field value internal.
    /// </summary>
    /// <param name="dataPack">The data pack.</param>
    /// <param name="outlookItem">The outlook item.</param>
    /// <param name="pohodaFieldSignature">The pohoda field signature.</param>
    /// <param name="value">The value.</param>
    protected abstract void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string pohodaFieldSignature, object value);

    #endregion


    //Create Pohoda item for Import to Pohoda
    #region Create Pohoda item for Import to Pohoda

    /// <summary>
    /// Serializes the data to XML document.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>serialized XML data document</returns>
    protected XmlDocument SerializeDataToXmlDocument(DataPack data)
    {
      var xmlDocument = new XmlDocument();

      var serializer = new XmlSerializer(typeof(DataPack));
      // The writer and the reader below must use the same encoding, or non-ASCII characters are
      // corrupted when the text is read back.
      var encoding = Encoding.GetEncoding("windows-1250");
      using (Stream stream = new MemoryStream())
      {
        using (var xmlWriter = new XmlTextWriter(stream, encoding))
        {
          var namespaces = new XmlSerializerNamespaces();
          namespaces.Add("dat", "http://www.stormware.cz/schema/version_2/data.xsd");
          namespaces.Add("typ", "http://www.stormware.cz/schema/version_2/type.xsd");
          namespaces.Add("adb", "http://www.stormware.cz/schema/version_2/addressbook.xsd");
          namespaces.Add("inv", "http://www.stormware.cz/schema/version_2/invoice.xsd");
          namespaces.Add("ord", "http://www.stormware.cz/schema/version_2/order.xsd");
          namespaces.Add("con", "http://www.stormware.cz/schema/version_2/contract.xsd");
          namespaces.Add("ftr", "http://www.stormware.cz/schema/version_2/filter.xsd");

          xmlWriter.Formatting = Formatting.Indented;
          serializer.Serialize(xmlWriter, data, namespaces);

          // Pohoda name spaces replace
          stream.Position = 0;
          using (StreamReader streamReader = new StreamReader(stream, encoding))
          {
            string serializedData = streamReader.ReadToEnd();
            // XmlSerializer writes the root element without a prefix; the root is renamed to the
            // "dat" prefix here, which resolves only because the "dat" namespace is registered
            // above. Changing that prefix or the root element name breaks this replace silently.
            serializedData = serializedData.Replace("</dataPack>", "</dat:dataPack>").Replace("<dataPack ", "<dat:dataPack ");

            xmlDocument.LoadXml(serializedData);
            return xmlDocument;
          }
        }
      }
    }

    /// <summary>
    /// Creates the new Pohoda item for Import to Pohoda.
    /// </summary>
    /// <param name="outlookItem">The outlook item.</param>
    protected abstract DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem);

    /// <summary>
    /// Gets the custom parameters container. <see cref="CustomParametersObjectBase" /> can be Header or Item.
    /// </summary>
    /// <param name="dataPack">The data pack.</param>
    /// <returns>object with custom parameters</returns>
    protected virtual CustomParametersObjectBase GetCustomParametersContainerObject(DataPack dataPack)
    {
      return null;
    }

    /// <summary>
    /// Gets the type code of Pohoda agenda.
    /// </summary>
    /// <returns>type code of Pohoda agenda</returns>
    protected string GetPohodaAgendaTypeCode()
    {
      switch (this.synchronizationObject)
      {
        // Any value not listed here falls through to return null.
        case Enumerations.SynchronizationObject.Contacts:
        case Enumerations.SynchronizationObject.Companies:
          return "adresar";
        case Enumerations.SynchronizationObject.Contracts:
          return PohodaAgendaType.Contracts;
        case Enumerations.SynchronizationObject.Goods:
          return "zasoby";
        case Enumerations.SynchronizationObject.Invoices:
        case Enumerations.SynchronizationObject.InvoiceItems:
          return "faktury";
        case Enumerations.SynchronizationObject.Orders:
        case Enumerations.SynchronizationObject.OrderItems:
          return "objednavky";
        case Enumerations.SynchronizationObject.Proposals:
        case Enumerations.SynchronizationObject.ProposalItems:
          return "nabidky";
        case Enumerations.SynchronizationObject.SalesVouchers:
        case Enumerations.SynchronizationObject.SalesVoucherItems:
          return "prodejky";
      }

      return null;
    }

    #endregion


    //Additional SynchronizationObject methods
    #region Additional SynchronizationObject methods

    /// <summary>
    /// Gets the mapping items.
    /// </summary>
    /// <param name="synchronizationObject">The synchronization object. If null the current synchronization object is used.</param>
    /// <returns>Mapping items.</returns>
    public MappingItem[] GetMappingItems(string synchronizationObject = null)
    {
      string filter = "SynchronizationType = @SynchronizationType AND SynchronizationObjectName = @SynchronizationObjectName";
      DbQueryParameter[] queryParameters = new[] {new DbQueryParameter("@SynchronizationType", 0), new DbQueryParameter("@SynchronizationObjectName", synchronizationObject ?? this.Name)};
      // Mappings whose MappedField starts with "RelTp" sort as 2, above system mappings (1) and
      // other mappings (0), so they are always processed first. For example RelTp, then System =
      // true, then System = false.
      string sortExpression = "CASE WHEN MappedField LIKE 'RelTp%' THEN 2 ELSE CAST([System] AS TINYINT) END DESC"; // RelTp must be exported first (RelTp has PohodaAttributesType.updateOnout].)
      OutlookItem[] mappings = this.itemStore.SearchItems(filter, "Mappings", queryParameters, sortExpression);

      if (mappings.IsEmpty())
      {
        // Returns null rather than an empty array; the callers check for this with IsEmpty.
        return null;
      }

      MappingItem[] mappingItems = new MappingItem[mappings.Length];
      int arrayPosition = 0;
      foreach (var mappingItem in mappings)
      {
        // A mapping whose System field is null counts as false.
        mappingItems[arrayPosition++] = new MappingItem(mappingItem.GetString("Field"), mappingItem.GetString("MappedField"), mappingItem.GetBoolean("System", false).Value);
      }

      return mappingItems;
    }

    /// <summary>
    /// Gets the SQL filter string which is translated to filter for Import to Pohoda.
    /// <param name="itemIdentificator">The item identificator of the IS item which should be imported to Pohoda. Could be null. Restricts filter by this item.</param>
    /// </summary>
    /// <remarks>
    /// Problem description:
    /// SQL queries on the IS are expected to be executed for dear FOLDER and its using alias dear. E.g.
    ///   [dear].[Title] = 'quality'
    /// but in Pohoda synchronization we are using TABLE name (like Contacts or Invoices*) in this filter
    ///   [Contacts].[Title] = 'quality'
    /// in object model we are using term folder, because in IS we are using folder as syntax for data storage
    /// we can not simply replace the filter e.g. -[Contacts]-.[Title] = [dear].[Title] because Pohoda has in some object same fields which are different types
    /// like Invoices -body- is multicolumn and InvoiceItems -body- is on first level (see issue #8133)
    /// </remarks>
    protected string GetTranslatedFilterForImportToPohoda(IItemIdentificator itemIdentificator)
    {
      return this.GetTranslatedFilterForImportToPohoda(null, itemIdentificator);
    }

    /// <summary>
    /// Gets the SQL filter string which is translated to filter for Import to Pohoda.
    /// </summary>
    /// <param name="defaultFilter">The custom default filter.</param>
    /// <param name="importingItemIdentificator">The item identificator of the IS item which should be imported to Pohoda. Could be null. Restricts filter by this item.</param>
    /// <remarks>
    /// Problem description:
    /// SQL queries on the IS are expected to be executed for dear FOLDER and its using alias dear. E.g.
    ///   [dear].[Title] = 'quality'
    /// but in Pohoda synchronization we are using TABLE name (like Contacts or Invoices*) in this filter
    ///   [Contacts].[Title] = 'quality'
    /// in object model we are using term folder, because in IS we are using folder as syntax for data storage
    /// we can not simply replace the filter e.g. -[Contacts]-.[Title] = [dear].[Title] because Pohoda has in some object same fields which are different types
    /// like Invoices -body- is multicolumn and InvoiceItems -body- is on first level (see issue #8133)
    /// </remarks>
    internal protected virtual string GetTranslatedFilterForImportToPohoda(string defaultFilter = null, IItemIdentificator importingItemIdentificator = null)
    {
      string filter = null;
      string filterProperty = this.SynchronizationFilterImportToPohoda;
      if (!string.IsNullOrEmpty(filterProperty))
      {
        filter = filterProperty.GetItemDataDisplayText("SQLFilter");
      }

      // When no filter is set, the default filter is returned unchanged, even when it is null or
      // empty.
      if (string.IsNullOrEmpty(filter))
      {
        return defaultFilter;
      }

      filter = this.TranslateFilterExpression(filter, importingItemIdentificator);
      if (string.IsNullOrEmpty(defaultFilter))
      {
        return filter;
      }

      // The two filters are joined with AND, each in brackets, so a default filter that contains OR
      // keeps its meaning.
      return "(" + defaultFilter + ") AND (" + filter + ")";
    }

    /// <summary>
    /// Translates the filter expression.
    /// </summary>
    /// <param name="filterExpression">The filter expression.</param>
    /// <param name="importingItemIdentificator">The identificator of item which will be imported to Pohoda.</param>
    /// <remarks>
    /// Problem description:
    /// SQL queries on the IS are expected to be executed for dear FOLDER and its using alias dear. E.g.
    ///   [dear].[Title] = 'quality'
    /// but in Pohoda synchronization we are using TABLE name (like Contacts or Invoices*) in this filter
    ///   [Contacts].[Title] = 'quality'
    /// in object model we are using term folder, because in IS we are using folder as syntax for data storage
    /// we can not simply replace the filter e.g. -[Contacts]-.[Title] = [dear].[Title] because Pohoda has in some object same fields which are different types
    /// like Invoices -body- is multicolumn and InvoiceItems -body- is on first level (see issue #8133)
    /// </remarks>
    protected virtual string TranslateFilterExpression(string filterExpression, IItemIdentificator importingItemIdentificator = null)
    {
      string folderName = importingItemIdentificator?.FolderName ?? this.SynchronizationFolderName;
      // Removes the "[Folder]." prefix so that the columns are resolved against the alias used by
      // the query. For example "[Contacts].[Title] = 'x'" becomes "[Title] = 'x'". Other bracketed
      // names are left unchanged.
      return filterExpression.Replace(string.Format("[{0}].", folderName), null);
    }

    /// <summary>
    /// Gets the enumerations manager.
    /// </summary>
    /// <param name="itemStore">The item store.</param>
    /// <param name="pohodaLocalization">The Pohoda localization.</param>
    /// <returns><see cref="EnumerationsManager"/></returns>
    private EnumerationsManager GetEnumerationsManager(IItemStore itemStore, Enumerations.PohodaLocalization pohodaLocalization)
    {
      switch (pohodaLocalization)
      {
        case Enumerations.PohodaLocalization.CZ:
          return new EnumerationsManager(itemStore, false, "cs");
        case Enumerations.PohodaLocalization.SK:
          return new EnumerationsManager(itemStore, false, "sk");
      }

      // Any localization other than CZ or SK makes initialization fail.
      throw new InvalidOperationException(string.Format("'{0}' is unsupported Pohoda localization", pohodaLocalization));
    }

    /// <summary>
    /// Gets the last synchronized.
    /// </summary>
    /// <returns></returns>
    private DateTime? GetLastSynchronized()
    {
      return this.settingsProvider.GetLastSynchronized(this.Name);
    }

    /// <summary>
    /// Sets the last synchronized.
    /// </summary>
    protected virtual void SetLastSynchronized()
    {
      this.settingsProvider.SetLastSynchronized(this.Name);
    }

    /// <summary>
    /// Occurs on set value on read only field.
    /// </summary>
    /// <param name="fieldName">Name of the field.</param>
    protected void OnSetValueOnReadOnlyField(string fieldName)
    {
      Logger.LogWarning("'" + fieldName + "' field on '" + this.SynchronizationFolderName + "' is read only");
    }

    /// <summary>
    /// Occurs on set pohoda field value failed.
    /// </summary>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="value">The value.</param>
    /// <param name="ex">The exception.</param>
    protected void OnSetPohodaFieldValueFailed(string fieldName, object value, Exception ex)
    {
      Logger.LogWarning(string.Format("Set field Value operation failed, '{0}' could not be set to '{1}'", value, fieldName), ex);
    }

    /// <summary>
    /// Gets the value as not null string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>
    /// the string representation of value or empty string
    /// </returns>
    protected string GetValueAsNotNullString(object value)
    {
      return this.GetValueAsString(value) ?? string.Empty;
    }

    /// <summary>
    /// Gets the value as string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>the string representation of value</returns>
    protected string GetValueAsString(object value)
    {
      if (value == null)
      {
        return null;
      }

      if (value is string)
      {
        // Strings are returned as they are; every other type goes through ToString, which uses the
        // current culture.
        return value as string;
      }

      return value.ToString();
    }

    /// <summary>
    /// Gets the resource string.
    /// </summary>
    /// <param name="translateKey">The translate key.</param>
    /// <returns>corresponding resource string</returns>
    protected string GetResourceString(string translateKey)
    {
      return CachedResourceManager.Instance.GetResourceString(translateKey);
    }

    /// <summary>
    /// Converts the value to nullable type.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>converted value</returns>
    protected short? ConvertToNullableShort(object value)
    {
      if (value == null)
      {
        return null;
      }

      // Convert.ToInt16 throws OverflowException for values outside the range -32768 to 32767.
      return Convert.ToInt16(value);
    }

    /// <summary>
    /// Converts the value to nullable type.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>converted value</returns>
    protected decimal? ConvertToNullableDecimal(object value)
    {
      if (value == null)
      {
        return null;
      }

      return Convert.ToDecimal(value);
    }

    #endregion
  }
}
