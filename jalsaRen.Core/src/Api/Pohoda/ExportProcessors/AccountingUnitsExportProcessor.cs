/*
 * Loads accounting units from an XML response of the Pohoda web service instead of a SQL query.
 * The base class gets the ExportAccountingUnits template, the table columns come from an empty
 * AccountingUnit, and the rows come from the accounting unit list inside the response pack.
 */
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class AccountingUnitsExportProcessor : XmlExportProcessorBase
    {
        public AccountingUnitsExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider, TemplateType.ExportAccountingUnits)
        { }

        public override DataTable GetDataStructure()
        {
            return ConvertXmlResponseToDataTableHelper.GetDataStructure(new AccountingUnit());
        }

        /// <summary>
        /// Returns false, so the base class does not use the database-name identifier when it
        /// processes the input file.
        /// </summary>
        protected override bool UseDatabaseNameIdentifierOnInputFileProcess
        {
            get { return false; }
        }

        protected override IEnumerable<IPohodaSynchronizationDataObject> GetSynchronizationObjectsFromResponse(ResponsePack response)
        {
            return response.ResponsePackItem.ListAccountingUnits.AccountingUnits;
        }
    }
}
