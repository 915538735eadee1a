/*
 * Passes the contact name and GlobalSettingsManager.ContactNameRegEx to the ContactNameParser base
 * constructor, in that order.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    internal class PohodaContactNameParser : ContactNameParser
    {
        internal PohodaContactNameParser(GlobalSettingsManager globalSettingsManager, string contactName) : base(contactName, globalSettingsManager.ContactNameRegEx)
        {
        }
    }
}
