/*
 * Base for exports that go through Pohoda itself rather than its database. It builds a request XML
 * from the template type and saves it as an input file. Pohoda is then run on that file, the
 * response pack is read back from the same file name, and a subclass turns it into objects for
 * ConvertXmlResponseToDataTableHelper. Without the executable, the result is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Services;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	public abstract class XmlExportProcessorBase : IExportProcessor
	{
		protected readonly IWebServiceSettingsProvider settingsProvider;
		protected readonly PohodaDocumentService pohodaDocumentService;
		protected readonly FileService fileService;
		protected readonly TemplateType templateType;

		protected virtual bool UseDatabaseNameIdentifierOnInputFileProcess => true;

		public XmlExportProcessorBase(IWebServiceSettingsProvider settingsProvider, TemplateType templateType)
		{
			if (settingsProvider == null)
				throw new ArgumentNullException(nameof(settingsProvider));

			// The enum member name serves as the template name for both the document service and
			// the file service, so they refer to the same template.
			string templateTypeName = Enum.GetName(typeof(TemplateType), templateType);
			this.pohodaDocumentService = new PohodaDocumentService(templateTypeName, settingsProvider.CompanyIdentificationNumber);
			this.fileService = new FileService(settingsProvider, templateTypeName);
			this.settingsProvider = settingsProvider;
			this.templateType = templateType;
		}

		public virtual DataTable GetData()
		{
			ResponsePack response = GetPohodaResponse();
			if (response == null)
				return null;

			// A subclass may return null here, for example on an error response; what the helper
			// then returns is decided by the helper.
			var items = GetSynchronizationObjectsFromResponse(response);

			return ConvertXmlResponseToDataTableHelper.GetData(items);
		}

		public bool CheckEntryExistence(int? pohodaId)
		{
			throw new System.NotImplementedException();
		}

		private ResponsePack GetPohodaResponse()
		{
			if (!File.Exists(settingsProvider.PohodaExecutablePath))
				return null;

			// create request xml
			string outputFileName = SaveDocumentForInput(GetRequestXmlDefinition());

			// The saved request file name is passed to Pohoda, and the response is read back from
			// the same name afterwards, so these three steps must stay in this order.
			PohodaInvoker.InvokePohodaForProcessInput(settingsProvider, outputFileName, UseDatabaseNameIdentifierOnInputFileProcess);

			// get input file
			if (string.IsNullOrEmpty(outputFileName))
				return null;

			ResponsePack response = fileService.GetPohodaResponsePack(outputFileName);
			// Any state other than "ok" goes to OnErrorStateResponse, which throws with the pack
			// note unless a subclass overrides it.
			if (response.State != "ok")
				OnErrorStateResponse(response);

			return response;
		}

		protected virtual void OnErrorStateResponse(ResponsePack responsePack)
		{
			throw new InvalidOperationException(responsePack.Note);
		}

		protected XmlDocument GetRequestXmlDefinition()
		{
			return pohodaDocumentService.CreateExportRequestDocument(templateType);
		}

		public abstract DataTable GetDataStructure();

		protected abstract IEnumerable<IPohodaSynchronizationDataObject> GetSynchronizationObjectsFromResponse(ResponsePack response);

		protected string SaveDocumentForInput(XmlDocument requestXmlDefinition)
		{
			return fileService.SaveDocumentForImport(requestXmlDefinition);
		}
    }
}
