using System.Collections.Generic;
using stdole;
using Redemption;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Class responsible for translating primary SMTP address of an exchange account
    /// to person's login name (CDO) in exchange organization.
    /// </summary>
    public class NickNamesManager
    {
        private RDOSession rdoSession;
        /// <summary>
        /// Keys are Exchange addresses compared with the default ordinal, case-sensitive comparer.
        /// </summary>
        private Dictionary<string, string> exchangeToSmtp = new Dictionary<string, string>();
        private bool initialized;

        /// <summary>
        /// Constructs an instance of NickNamesManger
        /// </summary>
        /// <param name="rdoSession">An instance of <see cref="RDOSession"/>.</param>
        public NickNamesManager(RDOSession rdoSession)
        {
            this.rdoSession = rdoSession;
        }
        /// <summary>
        /// Gets SMTP email address of a user specified by provided exchange address.
        /// </summary>
        /// <param name="exchangeAddress">Exchange address.</param>
        /// <returns></returns>
        public string GetSmtpAddress(string exchangeAddress)
        {
            if (string.IsNullOrEmpty(exchangeAddress))
            {
                return null;
            }
            // The nickname cache is read once, on the first lookup that has a non-empty address.
            // Changes made to the nicknames later are not seen by this instance.
            if (!initialized)
            {
                this.InitializeNickNames();
                this.initialized = true;
            }
            if (!exchangeToSmtp.ContainsKey(exchangeAddress))
            {
                return null;
            }
            return this.exchangeToSmtp[exchangeAddress];
        }
        private void InitializeNickNames()
        {
            IRDONicknames nicknames = rdoSession.GetNicknames();
            foreach (RDONickName item in nicknames)
            {
                // Only entries whose address type is exactly "EX" are kept. Any other address type
                // returns null from GetSmtpAddress.
                if (item.AddressType != "EX")
                {
                    continue;
                }
                this.exchangeToSmtp[item.Address] = item.SMTPAddress;
            }
        }
    }
}
