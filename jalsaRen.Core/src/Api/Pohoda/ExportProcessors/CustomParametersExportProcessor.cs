/*
 * Loads Pohoda custom parameter definitions through the XML round trip in XmlExportProcessorBase,
 * not through SQL. Any error state in the response is logged as a warning and yields null instead
 * of throwing. Otherwise the form and item parameters of every agenda are flattened into one
 * array, each tagged with the agenda it came from.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	public class CustomParametersExportProcessor : XmlExportProcessorBase
	{
		public CustomParametersExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider, TemplateType.ExportCustomParameters)
		{
		}

		public override DataTable GetDataStructure()
		{
			return ConvertXmlResponseToDataTableHelper.GetDataStructure(new ParameterDefinition());
		}

		/// <summary>
		/// Left empty so that a non-ok response does not throw as in the base class;
		/// GetSynchronizationObjectsFromResponse then logs it and returns null.
		/// </summary>
		protected override void OnErrorStateResponse(ResponsePack responsePack)
		{
		}

		protected override IEnumerable<IPohodaSynchronizationDataObject> GetSynchronizationObjectsFromResponse(ResponsePack response)
		{
			// An error at the pack, item or parameter-list level ends the export with null rather
			// than partial data.
			if (response.State == "error" || response.ResponsePackItem.State == "error" || response.ResponsePackItem.ListParameters?.State == "error")
			{
				LogError(response);
				return null;
			}

			// No agendas means nothing to convert, so null is returned instead of an empty array.
			ListAgendaParameters[] agendaParameters = response.ResponsePackItem.ListParameters?.Parameters;
			if (agendaParameters.IsEmpty())
				return null;

			List<ParameterDefinition> parameters = new List<ParameterDefinition>();
			foreach (ListAgendaParameters agenda in agendaParameters)
			{
				foreach (ParameterDefinition parameterDefinition in agenda.FormParameters)
				{
					// Form parameters keep their default collection type; only item parameters get
					// the item parameter collection type.
					parameterDefinition.AgendaCode = agenda.AgendaDescription;
					parameters.Add(parameterDefinition);
				}

				foreach (ParameterDefinition parameterDefinition in agenda.ItemParameters)
				{
					parameterDefinition.AgendaCode = agenda.AgendaDescription;
					// Only item parameters are marked with the item parameter collection type, so
					// downstream code can tell them apart from form parameters of the same agenda.
					parameterDefinition.ParentCollectionTypeId = (byte)Models.Types.CustomParameterParentCollectionType.ItemParameter;
					parameters.Add(parameterDefinition);
				}
			}

			return parameters.ToArray();
		}

		private void LogError(ResponsePack response)
		{
			StringBuilder msgSb = new StringBuilder("Pohoda custom parameters could not be loaded. Pohoda error description: ");
			// Picks the message source. With no item, the pack note is used. The item note is used
			// when the item is in error with a non-empty note, or when there are no import
			// details, because && binds tighter than ||. Otherwise each import detail note is
			// appended in quotes.
			if (response.ResponsePackItem == null)
				msgSb.AppendLine(response.Note);
			else if (response.ResponsePackItem.State == "error" && !string.IsNullOrEmpty(response.ResponsePackItem.Note)
			         || (response.ResponsePackItem.ListParameters?.ImportDetails).IsEmpty())
				msgSb.AppendLine(response.ResponsePackItem.Note);
			else
				foreach (jalsaRen.Core.Api.Pohoda.Models.Responses.ImportDetail error in response.ResponsePackItem.ListParameters.ImportDetails.Details)
					msgSb.AppendLine($"'{error.Note}'");

			Logger.LogWarning(msgSb.ToString());
		}
	}
}
