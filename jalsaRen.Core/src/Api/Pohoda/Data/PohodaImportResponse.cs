/*
 * Turns a Pohoda response pack for one imported item into a result state, the list of import
 * details and the produced Pohoda id, and builds readable error text from those details. An error
 * at pack or item level short-circuits into a single detail that holds the matching note.
 * Otherwise the first present document response among address book, invoice, order, contract and
 * list parameters supplies the state, details and produced data. PohodaSynchronizationException
 * reads ResultDetails and GetErrorDescription, and also builds instances directly with the
 * two-argument constructor.
 */
using System;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Responses;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Api.Pohoda.Data
{
	[Serializable]
	public class PohodaImportResponse
	{
		/// <summary>
		/// Exact, case-sensitive status strings compared against the state attributes of Pohoda
		/// responses.
		/// </summary>
		public const string SUCCESSFUL_RESPONSE_STATUS = "ok";
		public const string WARNING_RESPONSE_STATUS = "warning";
		public const string ERROR_RESPONSE_STATUS = "error";

		public PohodaImportResponse()
		{
		}

		public PohodaImportResponse(Guid itemGuid, string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			ItemGuid = itemGuid;
			FolderName = folderName;
		}

		public PohodaImportResponse(Guid itemGuid, string folderName, ResponsePack responsePack)
			: this(itemGuid, folderName)
		{
			// When both levels report an error, the pack-level note is the one kept.
			if (responsePack.State == ERROR_RESPONSE_STATUS || responsePack?.ResponsePackItem?.State == ERROR_RESPONSE_STATUS)
			{
				State = PohodaResultState.Error;
				ResultDetails = new[] { new ImportDetail { Note = responsePack.State == ERROR_RESPONSE_STATUS ? responsePack.Note : responsePack.ResponsePackItem.Note } };
				return;
			}

			var responseObject = responsePack.ResponsePackItem.AddressbookResponse ?? responsePack.ResponsePackItem.InvoiceResponse ?? responsePack.ResponsePackItem.OrderResponse ?? responsePack.ResponsePackItem.ContractResponse ?? responsePack.ResponsePackItem.ListParameters;
			if (responseObject == null)
			{
				throw new InvalidOperationException("Unknown document response type");
			}

			State = GetImportResponseStateType(responseObject.State);
			ResultDetails = responseObject.ImportDetails?.Details;
			ProducedDetails = responseObject.ProducedDetails;
			// Parsed only when an id was produced: "42" gives 42. A missing or empty id leaves
			// PohodaID null, and a non-numeric id makes int.Parse throw FormatException.
			PohodaID = !string.IsNullOrEmpty(responseObject.ProducedDetails?.Id) ? int.Parse(responseObject.ProducedDetails.Id) : (int?)null;
		}

		public Guid ItemGuid { get; set; }

		public string FolderName { get; set; }

		public int? PohodaID { get; set; }

		public PohodaResultState State { get; set; }

		public ImportDetail[] ResultDetails { get; set; }

		public ProducedDetails ProducedDetails { get; set; }

		public string GetErrorDescription()
		{
			if (ResultDetails.IsEmpty())
			{
				return null;
			}

			// A single detail is described whatever its state. With several, the first detail
			// whose state string matches this response's Error or Warning state is chosen.
			return ResultDetails.Length == 1 ? GetErrorDetailDescription(ResultDetails.First()) : GetErrorDetailDescription(ResultDetails.First(x => x.State == GetStateIdentificator()));
		}

		internal IItemIdentificator GetItemIdentificator()
		{
			return new ItemIdentificator(ItemGuid, FolderName);
		}

		private string GetStateIdentificator()
		{
			switch (State)
			{
				case PohodaResultState.Error:
					return ERROR_RESPONSE_STATUS;
				case PohodaResultState.Warning:
					return WARNING_RESPONSE_STATUS;
				default:
					throw new NotImplementedException();
			}
		}

		private string GetErrorDetailDescription(ImportDetail importDetail)
		{
			return $"{importDetail.Note}: error={importDetail.ErrorNumber}, xpath={importDetail.ElementSignature}, valuRequested={importDetail.ValueRequested}, valueProduced={importDetail.ValueProduced}";
		}

		/// <summary>
		/// Maps "ok", "warning" and "error" to the enum. Any other value, null included, throws
		/// with the state quoted in the message.
		/// </summary>
		private PohodaResultState GetImportResponseStateType(string state)
		{
			switch (state)
			{
				case SUCCESSFUL_RESPONSE_STATUS:
					return PohodaResultState.Ok;
				case WARNING_RESPONSE_STATUS:
					return PohodaResultState.Warning;
				case ERROR_RESPONSE_STATUS:
					return PohodaResultState.Error;
				default:
					throw new InvalidOperationException("'" + state + "' is unknown response state");
			}
		}
	}
}
