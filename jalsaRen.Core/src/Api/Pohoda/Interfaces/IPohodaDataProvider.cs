/*
 * Abstracts access to Pohoda data. It reads a DataTable or its structure for each
 * SynchronizationObject, imports records and returns responses, runs environment checks and
 * resolves codes into references. Most lookups take a value plus the field to match on, which
 * defaults to IDS. GetPohodaCurrency, GetPohodaCarrier and GetPohodaProject take a single argument
 * instead, and CheckPohodaItemExistence defaults its field to ID.
 */
using System.Data;

using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    public interface IPohodaDataProvider
    {
        void PurgeCache();
        DataTable GetData(SynchronizationObject synchronizationObject);
        DataTable GetDataSturcture(SynchronizationObject synchronizationObject);

        /// <summary>
        /// Takes an array of import data for one object kind and returns an array of responses.
        /// </summary>
        PohodaImportResponse[] ImportData(SynchronizationObject synchronizationObject, PohodaImportData[] data);

        bool CheckPohodaExecutablePresence();
        bool CheckDatabaseConnection();
        bool CheckDatabaseStatus();
        bool CheckPohodaItemExistence(SynchronizationObject synchronizationObject, string value, string fieldName = "ID");

        /// <summary>
        /// Both parameters are optional: agenda defaults to null and the collection type to
        /// FormParameter.
        /// </summary>
        ParameterDefinition[] GetPohodaCustomParameters(string agenda = null, CustomParameterParentCollectionType customParameterCollectionType = CustomParameterParentCollectionType.FormParameter);
        PohodaLocalization GetPohodaLocalization();
        string GetDefaultCurrencyCode();

        string GetPohodaOrderNumber(int pohodaId);

        int? GetPohodaDefaultShippingAddressId(int addressBookId);

        /// <summary>
        /// RefAd getter and setter pair keyed by object kind and Pohoda id. The getter may return
        /// null, and the setter accepts a null parent id and reports the outcome as a bool.
        /// </summary>
        int? GetPohodaRefAd(SynchronizationObject synchronizationObject, int pohodaId);
        bool SetPohodaRefAd(SynchronizationObject synchronizationObject, int pohodaId, int? parentPohodaId);
        Reference GetPohodaActivity(string value, string fieldName = "IDS");
        ForeignCurrency GetPohodaForeignCurrency(string value, string fieldName = "IDS");
        Reference GetPohodaCountry(string value, string fieldName = "IDS");
        Reference GetPohodaCurrency(string currencyCode);
        Reference GetPohodaCentre(string value, string fieldName = "IDS");

        AccountType GetPohodaAccount(string value, string fieldName = "IDS");

        PaymentType GetPohodaPaymentType(string value, string fieldName = "IDS");
        /// <summary>
        /// Turns an integer rate into a VatRateType, unlike the other lookups, which take strings.
        /// </summary>
        VatRateType GetVatRateType(int value);
        Reference GetPohodaSalePrice(string value, string fieldName = "IDS");
        Reference GetPohodaClassificationVat(string value, string fieldName = "IDS");
        Reference GetPohodaCarrier(string value);
        Reference GetPohodaProject(string cisloZak);
    }
}
