/*
 * Validates an email address by letting MailAddress parse it and then applying two more checks;
 * any parse exception counts as invalid.
 */
using System;
using System.Linq;
using System.Net.Mail;

namespace jalsaRen.Core.Data
{
    public static class DataValidator
    {
        public static bool IsEmailAddressValid(string emailAddress)
        {
            try
            {
                var m = new MailAddress(emailAddress);
                if (!m.Host.Contains('.'))
                {
                    return false;
                }
                // Input that parses but is normalized, such as a display-name form, fails this
                // equality.
                return m.Address == emailAddress;
            }
            catch (Exception x)
            {
                Logger.LogDebug($"'{emailAddress}' is not valid email address.", x);
                return false;
            }
        }
    }
}
