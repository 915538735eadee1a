/*
 * Decides whether the current user counts as the sender of a mail item.
 */
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.Extensions
{
    public static class IOfficeMailItemExtensions
    {
        public static bool IsCurrentUserEmailSender(this IOfficeMailItem mailItem)
        {
            // An item that has not been sent yet is treated as the user's own, whatever IsSentByMe
            // says.
            if (!mailItem.Sent)
            {
                return true;
            }

            if (mailItem.IsSentByMe)
            {
                return true;
            }

            return false;
        }
    }
}
