/*
 * Identifies one marketing list entry by its own guid, the participant it points to, and its
 * owner, so that permission checks can be run on it. ItemGuid is the entry guid, the folder is
 * always "MarketingList", and the entry reports no relation. Instances come either from known
 * guids or from a row of the existing-entries query.
 */
using System;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace VelreTra.Models
{
	internal class ParticipantItem : IPermissionItem, IItemIdentificator
	{
		#region Constructors

		public ParticipantItem(Guid marketingListItemGuid, Guid participantItemGuid, Guid ownerGuid)
		{
			this.ParticipantItemGuid = participantItemGuid;
			this.MarketingListItemGuid = marketingListItemGuid;
			this.OwnerGuid = ownerGuid;
		}

		/// <summary>
		/// MarketingListItemId is required and ParticipantItemGUID may be null. OwnerGUID is read
		/// with .Value, so a row without it throws InvalidOperationException.
		/// </summary>
		public ParticipantItem(DataRow dataRow)
		{
			var marketingListItemGuid = dataRow.GetGuid("MarketingListItemId");
			if (!marketingListItemGuid.HasValue)
			{
				throw new ArgumentException("MarketingListItemId cannot be null", nameof(dataRow));
			}
			var tempParticipantItemGuid = dataRow.GetGuid("ParticipantItemGUID");
			var tempOwnerGuid = dataRow.GetGuid("OwnerGUID");
			this.ParticipantItemGuid = tempParticipantItemGuid;
			this.MarketingListItemGuid = marketingListItemGuid.Value;
			this.OwnerGuid = tempOwnerGuid.Value;
		}

		#endregion

		#region Properties

		public Guid MarketingListItemGuid { get; }
		public Guid? ParticipantItemGuid { get; }
		public Guid ItemGuid => this.MarketingListItemGuid;

		public string FolderName => "MarketingList";

		public Guid OwnerGuid { get; }

		public bool IsRelation => false;

		#endregion

		#region Methods

		public RelationInfo GetRelationInfo()
		{
			return null;
		}

		#endregion
	}
}
