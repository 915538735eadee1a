/*
 * Mail wrapper contract exposing threading headers (InReplyTo, References, ConversationIndex) and
 * a hash. It also covers adding attachments, saving to a file path, and the addresses used for
 * tracking in a given mail direction.
 */
#nullable enable

using System.Collections.Generic;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface IMailItem : IItemBase, IOfficeMailItem
    {
        void AddAttachment(string path);
        string? ConversationIndex { get; }
        string[] GetEmailAddressForTracking(ILocalItemStore itemStore, MailDirection mailDirection);
        string? Hash { get; }
        string? InReplyTo { get; }
        void SaveAs(string path);
        string GetRandomTempFilePath();
        string? References { get; }
        string? To { get; set; }
        IEnumerable<string> GetReferences();
    }
}
