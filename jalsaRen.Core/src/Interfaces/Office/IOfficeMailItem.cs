/*
 * Read-only view of a mail item's sender, subject, body and send state, with Importance settable
 * only through the base; recipients are filtered by type, all by default.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Interfaces.Office
{
  public interface IOfficeMailItem : IOfficeItemBase
  {
    AddressItem[] GetRecipientsAddressItems(RecipientType recipientType = RecipientType.All);

    bool IsSentByMe { get; }

    string Body { get; }

    string SenderAddress { get; }

    string SenderEmailAddress { get; }

    string SenderName { get; }

    bool Sent { get; }

    DateTime SentOn { get; }

    string Subject { get; }
  }
}
