using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Class used for passing information about meeting item and it's recipients.
    /// Not the same as Outlook Recipient object, because the Recipient object
    /// is live. Means that a reference to it is not valid after the function exits.
    /// This class is used when this live reference is not needed and we've got to pass
    /// just the values - email address and response status.
    /// </summary>
    public class RecipientInfo
    {
        /// <summary>
        /// Recipient's email address.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Recipient's response status.
        /// </summary>
        public OlResponseStatus ResponseStatus { get; set; }
    }
}
