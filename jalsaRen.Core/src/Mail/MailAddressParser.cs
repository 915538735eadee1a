// ReSharper disable CheckNamespace
namespace jalsaRen.Core.Mail
    // ReSharper restore CheckNamespace
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Mail;

    public static class MailAddressParser
    {
        public static IEnumerable<string> ParseAddresses(string addresses)
        {
            return addresses.Split(new[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(address => address.Trim())
                .Where(address => !string.IsNullOrEmpty(address))
                .Distinct();
        }

        /// <summary>
        /// Deferred: each MailAddress is built while enumerating, so a malformed entry throws
        /// FormatException only then.
        /// </summary>
        public static IEnumerable<MailAddress> ParseMailAddresses(string mailAddresses)
        {
            return ParseAddresses(mailAddresses).Select(address => new MailAddress(address));
        }
    }
}
