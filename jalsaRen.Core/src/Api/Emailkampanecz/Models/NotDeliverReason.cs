/*
 * Codes for why a message was not delivered; the values skip 4, so casting 4 yields no named
 * member.
 */
namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
    public enum NotDeliverReason
    {
        MailboxNotFound = 1,
        MailboxFull = 2,
        Antispam = 3,
        MessageOversize = 5,
        TemporaryError = 6,
        TemporaryError2 = 7,
        PermanentError = 8,
        DomainNotFound = 9
    }
}
