/*
 * Turns the DataTables of Pohoda synchronization objects into lookups used during synchronization:
 * item existence, ID references found by a field value, custom parameter definitions,
 * localization, default currency and VAT rate kinds. Subclasses supply four operations: reading an
 * object's data, reading its structure, running an update command and importing records. Before
 * the listed business objects are read or imported, the database status is checked through the
 * DatabaseCheck object, and an outdated database raises PohodaDatabaseOutdatedException. Reads
 * skip this check during manual synchronization; imports never do. Custom parameters, localization
 * and currency code are cached in fields until PurgeCache clears them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.ExportProcessors;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda
{
    public abstract class PohodaSynchronizationDataProviderBase : IPohodaDataProvider
    {
        /// <summary>
        /// Every lookup here reads the item ID from this column and requires it to be present in a
        /// matched row.
        /// </summary>
        private const string ITEM_IDENTIFICATOR_COLUMN_NAME = "ID";
        /// <summary>
        /// IDS is the default field to search by, and it is also the source of Reference.Code when
        /// a code is requested.
        /// </summary>
        private const string DESCRIPTION_COLUMN_NAME = "IDS";
        protected readonly IPohodaSettingsProvider settingsProvider;
        /// <summary>
        /// Loaded once for all agendas and collection types, then filtered on each call.
        /// </summary>
        private ParameterDefinition[] customParameters;
        /// <summary>
        /// These two fields are filled together by LoadPohodaSettings.
        /// </summary>
        private PohodaLocalization? pohodaLocalization;
        private string currencyCode;

        protected abstract DataTable GetDataInternal(SynchronizationObject synchronizationObject);
        protected abstract DataTable GetDataSturctureInternal(SynchronizationObject synchronizationObject);
        protected abstract bool UpdateDataInternal(SynchronizationObject synchronizationObject, string sqlCommand);
        protected abstract PohodaImportResponse[] ImportDataInternal(SynchronizationObject synchronizationObject, PohodaImportData[] data);

        /// <summary>
        /// Only these objects trigger the database status check. DatabaseCheck must not be in this
        /// list: GetData(DatabaseCheck) would call CheckDatabase, which would call
        /// CheckDatabaseStatus and GetData again without end.
        /// </summary>
        private readonly SynchronizationObject[] databaseCheckRequiredSynchronizationObjects = new[]
                                                                                                    {
                                                                                                        SynchronizationObject.
                                                                                                            Companies,
                                                                                                        SynchronizationObject
                                                                                                            .Contacts,
                                                                                                        SynchronizationObject
                                                                                                            .Contracts,
                                                                                                        SynchronizationObject
                                                                                                            .Invoices,
                                                                                                        SynchronizationObject
                                                                                                            .InvoiceItems,
                                                                                                        SynchronizationObject
                                                                                                            .Orders,
                                                                                                        SynchronizationObject
                                                                                                            .OrderItems,
                                                                                                        SynchronizationObject
                                                                                                            .Proposals,
                                                                                                        SynchronizationObject
                                                                                                            .ProposalItems,
                                                                                                        SynchronizationObject
                                                                                                            .SalesVouchers,
                                                                                                        SynchronizationObject
                                                                                                            .SalesVoucherItems,
                                                                                                        SynchronizationObject
                                                                                                            .Goods,
                                                                                                        SynchronizationObject
                                                                                                            .IndividualDiscounts,
                                                                                                        SynchronizationObject
                                                                                                            .Payments,
                                                                                                        SynchronizationObject
                                                                                                            .PriceListGroups,
                                                                                                        SynchronizationObject
                                                                                                            .SalePrices
                                                                                                    };

        public PohodaSynchronizationDataProviderBase(IPohodaSettingsProvider settingsProvider)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this.settingsProvider = settingsProvider;
        }

        /// <summary>
        /// The next calls to the custom parameter, localization or currency methods reload their
        /// data from Pohoda.
        /// </summary>
        public void PurgeCache()
        {
            customParameters = null;
            pohodaLocalization = null;
            currencyCode = null;
        }

        public DataTable GetData(SynchronizationObject synchronizationObject)
        {
            // Manual synchronization skips the status check for reads only. ImportData below
            // always checks.
            if (!settingsProvider.IsManualSynchronization)
            {
                CheckDatabase(synchronizationObject);
            }
            return GetDataInternal(synchronizationObject);
        }

        public DataTable GetDataSturcture(SynchronizationObject synchronizationObject)
        {
            // Structure reads never run the database check, so the connection and executable
            // checks below work even on an outdated database.
            return GetDataSturctureInternal(synchronizationObject);
        }

        public PohodaImportResponse[] ImportData(SynchronizationObject synchronizationObject, PohodaImportData[] data)
        {
            CheckDatabase(synchronizationObject);
            return ImportDataInternal(synchronizationObject, data);
        }

        public bool CheckPohodaExecutablePresence()
        {
            // The result is true unless the returned structure table is empty by IsEmpty.
            var dataTable = GetDataSturcture(SynchronizationObject.PohodaExecutableExistenceCheck);
            if (dataTable.IsEmpty())
            {
                return false;
            }
            return true;
        }

        public bool CheckDatabaseConnection()
        {
            var dataTable = GetDataSturcture(SynchronizationObject.ConnectionCheck);
            if (dataTable.IsEmpty())
            {
                return false;
            }
            return true;
        }

        public bool CheckDatabaseStatus()
        {
            var dataTable = GetData(SynchronizationObject.DatabaseCheck);
            // An empty table gives false. Otherwise, the Status of the first row must equal the
            // Status of the first row of DatabaseCheckExportProcessor.GetSuccessfulResult().
            if (!dataTable.IsEmpty() && dataTable.Rows[0].GetString("Status") ==
                DatabaseCheckExportProcessor.GetSuccessfulResult().Rows[0].GetString("Status"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method returns true or throws; it never returns false.
        /// </summary>
        private bool CheckDatabase(SynchronizationObject synchronizationObject)
        {
            if (!databaseCheckRequiredSynchronizationObjects.Contains(synchronizationObject))
            {
                return true;
            }
            if (CheckDatabaseStatus())
            {
                return true;
            }
            throw new PohodaDatabaseOutdatedException(settingsProvider.PohodaDatabaseName);
        }

        /// <summary>
        /// Reads the whole object and filters it in memory. Single quotes are doubled for the
        /// RowFilter literal, so "O'Neil" is matched as 'O''Neil'. A null value is searched as an
        /// empty string.
        /// </summary>
        public bool CheckPohodaItemExistence(SynchronizationObject synchronizationObject, string value, string fieldName = ITEM_IDENTIFICATOR_COLUMN_NAME)
        {
            var dataTable = GetData(synchronizationObject);
            if (dataTable.IsEmpty())
            {
                return false;
            }
            var dataView = new DataView(dataTable);
            dataView.RowFilter = "[" + fieldName + "] = '" + (value ?? string.Empty).Replace("'", "''") + "'";
            if (dataView.Count > 0)
            {
                return true;
            }
            return false;
        }

        public ParameterDefinition[] GetPohodaCustomParameters(string agenda = null, CustomParameterParentCollectionType customParameterCollectionType = CustomParameterParentCollectionType.FormParameter)
        {
            // The empty array is stored before loading. If FileNotFoundException occurs, the cache
            // stays empty and is not retried until PurgeCache.
            if (customParameters == null)
            {
                try
                {
                    customParameters = new ParameterDefinition[0];
                    var data = GetData(SynchronizationObject.CustomParameters);
                    if (data.IsEmpty())
                    {
                        return customParameters;
                    }
                    var parameters = new List<ParameterDefinition>();
                    foreach (DataRow row in data.Rows)
                    {
                        // Missing numeric values use the 0 passed to GetByte and GetInteger.
                        parameters.Add(new ParameterDefinition
                        {
                            AgendaCode = row.GetString("AgendaCode"),
                            ParentCollectionTypeId = row.GetByte("ParentCollectionTypeId", 0).Value,
                            Name = row.GetString("Name"),
                            Type = row.GetString("Type"),
                            Length = row.GetInteger("Length", 0).Value
                        });
                    }
                    customParameters = parameters.ToArray();
                }
                catch (FileNotFoundException)
                {
                    return new ParameterDefinition[0];
                }
            }
            // A null agenda returns parameters of the requested collection type from all agendas.
            // Otherwise, both the agenda code and the collection type must match.
            if (agenda == null)
            {
                return customParameters.Where(x => x.ParentCollectionTypeId == (byte)customParameterCollectionType).ToArray();
            }
            return customParameters.Where(x => (x.AgendaCode == agenda) && (x.ParentCollectionTypeId == (byte)customParameterCollectionType)).ToArray();
        }

        public PohodaLocalization GetPohodaLocalization()
        {
            // One settings read fills both the localization and the currency code.
            if (!pohodaLocalization.HasValue)
            {
                LoadPohodaSettings();
            }
            return pohodaLocalization.Value;
        }

        public string GetDefaultCurrencyCode()
        {
            if (currencyCode == null)
            {
                LoadPohodaSettings();
            }
            return currencyCode;
        }

        public string GetPohodaOrderNumber(int pohodaId)
        {
            var dataTable = GetData(SynchronizationObject.Orders);
            // Returns the Cislo of the first order whose ID equals pohodaId, or null when no order
            // matches.
            var dataRow = dataTable.Select().FirstOrDefault(x => (int)x[ITEM_IDENTIFICATOR_COLUMN_NAME] == pohodaId);
            if (dataRow == null)
            {
                return null;
            }
            return dataRow.GetString("Cislo");
        }

        public int? GetPohodaDefaultShippingAddressId(int addressBookId)
        {
            var dataTable = GetData(SynchronizationObject.ShippingAddresses);
            // The row must both belong to the address book entry through RefAg and be flagged as
            // default in Vychozi.
            var dataRow = dataTable.Select().FirstOrDefault(x => ((int)x["RefAg"] == addressBookId) && (bool)x["Vychozi"]);
            if (dataRow == null)
            {
                return null;
            }
            return dataRow.GetInteger(ITEM_IDENTIFICATOR_COLUMN_NAME);
        }

        public int? GetPohodaRefAd(SynchronizationObject synchronizationObject, int pohodaId)
        {
            var data = GetData(synchronizationObject);
            // Objects without a RefAD column yield null instead of failing on the column lookup.
            if (data.IsEmpty() || !data.Columns.Contains("RefAD"))
            {
                return null;
            }
            var dataRow = data.Rows.OfType<DataRow>().FirstOrDefault(x => (int)x[ITEM_IDENTIFICATOR_COLUMN_NAME] == pohodaId);
            if (dataRow == null)
            {
                return null;
            }
            return dataRow.GetInteger("RefAD");
        }

        /// <summary>
        /// Contacts is the only supported object and maps to table AD; any other object throws
        /// before any update.
        /// </summary>
        public bool SetPohodaRefAd(SynchronizationObject synchronizationObject, int pohodaId, int? parentPohodaId)
        {
            string tableName;
            switch (synchronizationObject)
            {
                case SynchronizationObject.Contacts:
                    tableName = "AD";
                    break;
                default:
                    throw new InvalidOperationException(string.Format("'{0}' is unsupported synchronization object type.", synchronizationObject));
            }
            // A null parent writes SQL NULL. For example, pohodaId 15 with parent 7 runs UPDATE
            // [AD] SET RefAD = '7' WHERE ID = '15'.
            var parentIdLiteral = parentPohodaId.HasValue ? string.Format("'{0}'", parentPohodaId) : "NULL";
            return UpdateDataInternal(synchronizationObject, string.Format("UPDATE [{0}] SET RefAD = {1} WHERE ID = '{2}'", tableName, parentIdLiteral, pohodaId));
        }

        public Reference GetPohodaActivity(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            return GetReference(SynchronizationObject.Activities, value, fieldName, false);
        }

        /// <summary>
        /// Matching works like GetReference, but the result also carries the amount from Mnozstvi,
        /// with 1 passed as the fallback. A row without an ID throws.
        /// </summary>
        public ForeignCurrency GetPohodaForeignCurrency(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            if (value == null)
            {
                return null;
            }
            var dataTable = GetData(SynchronizationObject.Currency);
            if (dataTable.IsEmpty())
            {
                return null;
            }
            foreach (DataRow row in dataTable.Rows)
            {
                if (row.GetString(fieldName) == value)
                {
                    var reference = new Reference
                    {
                        Id = row.GetString(ITEM_IDENTIFICATOR_COLUMN_NAME)
                    };
                    if (reference.Id == null)
                    {
                        throw new InvalidOperationException("data has to contain ID information");
                    }
                    var amount = row.GetInteger("Mnozstvi", 1).Value;
                    return new ForeignCurrency
                    {
                        Currency = reference,
                        Amount = amount
                    };
                }
            }
            return null;
        }

        public Reference GetPohodaCountry(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            return GetReference(SynchronizationObject.Country, value, fieldName, false);
        }

        public Reference GetPohodaCurrency(string currencyCode)
        {
            return GetReference(SynchronizationObject.Currency, currencyCode, "Kod", false);
        }

        public Reference GetPohodaCentre(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            return GetReference(SynchronizationObject.Centre, value, fieldName, false);
        }

        public AccountType GetPohodaAccount(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            // The code is included here because AccountType is built from both the ID and the IDS
            // code.
            var reference = GetReference(SynchronizationObject.Accounts, value, fieldName, true);
            if (reference == null)
            {
                return null;
            }
            return new AccountType(reference.Id, reference.Code);
        }

        public Reference GetPohodaProject(string cisloZak)
        {
            // This calls SearchReference directly, so it skips the null-value and field-name
            // checks in GetReference.
            return SearchReference(SynchronizationObject.Contracts, "Cislo", cisloZak, false);
        }

        public PaymentType GetPohodaPaymentType(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            var reference = GetReference(SynchronizationObject.PaymentTypes, value, fieldName, false);
            if (reference == null)
            {
                return null;
            }
            return new PaymentType
                {
                    Id = reference.Id
                };
        }

        /// <summary>
        /// Rates are compared in this order: 0, high, low, third. If two settings hold the same
        /// rate, the first match wins; for example, with high and low both 21, a rate of 21 gives
        /// High. Any rate matching none of them throws.
        /// </summary>
        public VatRateType GetVatRateType(int vatRate)
        {
            if (vatRate == 0)
            {
                return VatRateType.None;
            }
            if (vatRate == settingsProvider.PohodaHighVAT)
            {
                return VatRateType.High;
            }
            if (vatRate == settingsProvider.PohodaLowVAT)
            {
                return VatRateType.Low;
            }
            if (vatRate == settingsProvider.PohodaThirdVAT)
            {
                return VatRateType.Third;
            }
            throw new ArgumentOutOfRangeException(string.Format("{0}% is unknown VAT rate.", vatRate));
        }

        public Reference GetPohodaSalePrice(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            return GetReference(SynchronizationObject.SalePrices, value, fieldName, true);
        }

        public Reference GetPohodaClassificationVat(string value, string fieldName = DESCRIPTION_COLUMN_NAME)
        {
            return GetReference(SynchronizationObject.VatClassificationItems, value, fieldName, false);
        }

        /// <summary>
        /// Carriers are not read from Pohoda, so the carrier is referenced by its code (the text
        /// given); an empty value gives no carrier.
        /// </summary>
        public Reference GetPohodaCarrier(string value)
        {
            return string.IsNullOrEmpty(value) ? null : new Reference { Code = value };
        }

        private void LoadPohodaSettings()
        {
            var dataTable = GetData(SynchronizationObject.PohodaSettings);
            if (dataTable.IsEmpty())
            {
                throw new InvalidOperationException("Pohoda settings could not be obtained");
            }
            // Only the first row's LC is used, and it is upper-cased, so "cz" maps to CZ with CZK
            // and "sk" maps to SK with EUR. Any other code throws and leaves both caches unset.
            var localizationCode = dataTable.Rows[0].GetString("LC").ToUpper();
            switch (localizationCode)
            {
                case "CZ":
                    pohodaLocalization = PohodaLocalization.CZ;
                    currencyCode = "CZK";
                    return;
                case "SK":
                    pohodaLocalization = PohodaLocalization.SK;
                    currencyCode = "EUR";
                    return;
                default:
                    throw new InvalidOperationException("'" + localizationCode + "' is unknown Pohoda localization type");
            }
        }

        /// <summary>
        /// fieldName is required. A null value returns null without reading any data.
        /// </summary>
        private Reference GetReference(SynchronizationObject synchronizationObject, string value, string fieldName, bool includeCode = false)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            if (value == null)
            {
                return null;
            }
            return SearchReference(synchronizationObject, fieldName, value, includeCode);
        }

        protected Reference SearchReference(SynchronizationObject synchronizationObject, string fieldName, string value, bool includeCode = false)
        {
            var dataTable = GetData(synchronizationObject);
            if (dataTable.IsEmpty())
            {
                return null;
            }
            foreach (DataRow row in dataTable.Rows)
            {
                // This is an equality test. The first row whose field equals the value wins, and
                // its ID must be present or the method throws. The code comes from IDS only when
                // includeCode is true.
                if (!(row.GetString(fieldName) != value))
                {
                    var reference = new Reference
                    {
                        Id = row.GetString(ITEM_IDENTIFICATOR_COLUMN_NAME)
                    };
                    if (includeCode)
                    {
                        reference.Code = row.GetString(DESCRIPTION_COLUMN_NAME);
                    }
                    if (reference.Id == null)
                    {
                        throw new InvalidOperationException("data has to contain ID information");
                    }
                    return reference;
                }
            }
            // When nothing matches, a warning is logged and null is returned. An empty table
            // returns null without a warning.
            Logger.LogWarning("Entry with " + fieldName + " = '" + value + "' could not be found in '" + Enum.GetName(typeof(SynchronizationObject), synchronizationObject) + "' Pohoda synchronization object.");
            return null;
        }
    }
}
