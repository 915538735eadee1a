/*
 * Immutable record of one campaign response, with who responded, what kind of response and when.
 * Equality and hashing use only ResponseGuid, so hash sets and dictionaries treat two instances
 * with the same response guid as one entry even if their other fields differ.
 */
using System;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Api.Emailkampanecz
{
	public class ResponseInformation
	{
		public ResponseInformation(
			Guid responseGuid,
			Guid respondentGuid,
			EmailCampaignResponseType responseType,
			DateTime responseDate)
		{
			ResponseGuid = responseGuid;
			RespondentGuid = respondentGuid;
			ResponseType = responseType;
			ResponseDate = responseDate;
		}

		public Guid ResponseGuid { get; private set; }
		public Guid RespondentGuid { get; private set; }
		public EmailCampaignResponseType ResponseType { get; private set; }
		public DateTime ResponseDate { get; private set; }

		public override int GetHashCode()
		{
			return ResponseGuid.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj is ResponseInformation)
			{
				return ResponseGuid == ((ResponseInformation)obj).ResponseGuid;
			}
			// Any other object type falls back to reference equality, which gives false for any
			// object other than this one.
			return base.Equals(obj);
		}
	}
}
