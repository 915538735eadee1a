/*
 * Describes a failed import of one item into Pohoda, both as a technical message and as localized
 * text for users. Every constructor ends up holding a PohodaImportResponse: either one parsed from
 * Pohoda, or one built from an OutlookItem with a single error detail. The user text joins a
 * localized sentence naming the item type and item name with a description of the chosen import
 * detail. Known Pohoda notes and error numbers in that detail are translated into resource
 * strings.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Models.Responses;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using ImportDetail = jalsaRen.Core.Api.Pohoda.Models.Responses.ImportDetail;


namespace jalsaRen.Core.Api.Pohoda.Exceptions
{
	public class PohodaSynchronizationException : UserFriendlyMessageExceptionBase
	{
		private readonly string itemFriendlyName;

		public PohodaSynchronizationException(PohodaImportResponse response, string itemFriendlyName)
			: base(GetPohodaSynchronizationExceptionMessage(response))
		{
			if (response == null)
			{
				throw new ArgumentNullException("response");
			}

			if (string.IsNullOrEmpty(itemFriendlyName))
			{
				throw new ArgumentNullException("itemFriendlyName");
			}

			this.Response = response;
			this.itemFriendlyName = itemFriendlyName;
			this.SynchronizedItemIdentificator = response.GetItemIdentificator();
		}

		/// <summary>
		/// No note is set on the built detail, so GetErrorDetailDescription returns null and the
		/// user text falls back to the resource that points to the application log. The technical
		/// message uses the inner exception's message.
		/// </summary>
		public PohodaSynchronizationException(OutlookItem item, Exception innerException)
			: this(CreateFakeImportResponse(item), item.FileAs, innerException)
		{ }

		private PohodaSynchronizationException(PohodaImportResponse response, string itemFriendlyName, Exception innerException)
			: base(GetPohodaSynchronizationExceptionMessage(response, innerException), innerException)
		{
			this.Response = response;
			this.itemFriendlyName = GetItemFriendlyName(itemFriendlyName);
			this.SynchronizedItemIdentificator = response.GetItemIdentificator();
		}

        /// <summary>
        /// The supplied message becomes the detail note, so users see it unless it matches one of
        /// the recognized Pohoda patterns. A missing FileAs becomes "N/A", which lets the public
        /// constructor's name check pass.
        /// </summary>
        internal PohodaSynchronizationException(OutlookItem item, string userFriendlyMessage)
			: this(CreateFakeImportResponse(item, userFriendlyMessage), GetItemFriendlyName(item.FileAs))
		{ }

		/// <summary>
		/// An inner exception's message takes priority over the response's own error description.
		/// </summary>
		private static string GetPohodaSynchronizationExceptionMessage(PohodaImportResponse response, Exception innerException = null)
		{
			return string.Format("Unable to import item '{0}' from folder '{1}' to Pohoda: {2}", response.ItemGuid, response.FolderName, innerException?.Message ?? response.GetErrorDescription());
		}

		private static string GetItemFriendlyName(string itemFriendlyName)
		{
			return !string.IsNullOrEmpty(itemFriendlyName) ? itemFriendlyName : "N/A";
		}

		private static PohodaImportResponse CreateFakeImportResponse(OutlookItem item, string userFriendlyMessage = null)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			// ErrorNumber -1 matches neither handled code, and the error state makes this detail
			// the one that GetErrorDetailDescription picks.
			var fakeImportDetails = new ImportDetail { ErrorNumber = -1, State = PohodaImportResponse.ERROR_RESPONSE_STATUS, Note = userFriendlyMessage };
            var fakeResponse = new PohodaImportResponse(item.ItemGuid, item.FolderName) { ResultDetails = new[] { fakeImportDetails } };
			
			return fakeResponse;
		}

		public override string UserFriendlyMessage
		{
			get
			{
				var itemTypeDescription = StaticCachedResourceStringManager.GetSharedResourceString(Response.FolderName + "SingularFormDisplayName");
				// Removing a quoted "N/A" or empty name followed by a space drops a missing item
				// name from the sentence instead of showing a placeholder.
				var @base = string.Format(StaticCachedResourceStringManager.GetSharedResourceString("PohodaSynchronizationFailed"), itemTypeDescription, this.itemFriendlyName.Trim()).Replace("'N/A' ", null).Replace("'' ", null);
				var humanErrorDescription = GetErrorDetailDescription() ?? StaticCachedResourceStringManager.GetSharedResourceString("MoreInformationInApplicationLog");

				return @base + " " + humanErrorDescription;
			}
		}

		public PohodaImportResponse Response { get; }

		public IItemIdentificator SynchronizedItemIdentificator { get; }

		private string GetErrorDetailDescription()
		{
			var importDetails = Response.ResultDetails;
			// The first error detail is preferred, otherwise the first detail of any state; at
			// least one detail must be present.
			var errorDetail = importDetails.FirstOrDefault(x => x.State == PohodaImportResponse.ERROR_RESPONSE_STATUS) ?? importDetails.First();

			if (string.IsNullOrEmpty(errorDetail.Note))
			{
				return null;
			}

			// Bullet line breaks are stripped before plain newlines, otherwise the bullet
			// character would survive. This turns the note into one line for the matching below.
			var note = errorDetail.Note.Replace("\n•", null).Replace("\r\n", null).Replace("\n", null).Trim();
			// The element 'http://www.stormware.cz/schema/version_2/data.xsd:key1' with value '123> failed to parse.
			var parseElementWithValueErrorPatter = new Regex(@"The element(?:^|\s)'([^']*?)'(?:$|\s)with value(?:^|\s)'([^']*?)'(?:$|\s)failed to parse.");
			var parseElementErrorMatch = parseElementWithValueErrorPatter.Match(note);
			if (parseElementErrorMatch.Success && parseElementErrorMatch.Groups.Count == 3)
			{
			    // Keeps the text after the last '}' of the element name, or the whole name when
			    // there is none.
			    string xmlField = parseElementErrorMatch.Groups[1].ToString().Split('}').Last(),
			        xmlValue = parseElementErrorMatch.Groups[2].ToString();
				return string.Format(StaticCachedResourceStringManager.GetSharedResourceString("PohodaImportValueCouldNotBeValidated"), xmlField, xmlValue);
			}

			if (note.StartsWith("Document could not be validated according to schedule."))
			{
				return StaticCachedResourceStringManager.GetSharedResourceString("PohodaImportFileCouldNotBeValidated");
			}

			if (note == "In order to process, transfer of accounting unit needs to be executed first.")
			{
				return StaticCachedResourceStringManager.GetSharedResourceString("PohodaTransferOfAccountingUnitNeedsToBeExecuted");
			}

			// Code 101 maps to an insufficient-rights message. Code 108 reports the note with the
			// last ':'-separated part of the XPath, so "dat:a/typ:b" gives "b".
			if (errorDetail.ErrorNumber.HasValue)
			{
				switch (errorDetail.ErrorNumber.Value)
				{
					case 101:
						return StaticCachedResourceStringManager.GetSharedResourceString("PohodaSynchronizationAccountHasInsufficientRights");
					case 108:
						var fieldSignature = errorDetail.ElementSignature.Split(':').Last();
						return string.Format(StaticCachedResourceStringManager.GetSharedResourceString("PohodaUnknownFieldValue"), note, fieldSignature);
				}
			}

			// A note that matches no known case is shown as cleaned-up text.
			return note;
		}
	}
}
