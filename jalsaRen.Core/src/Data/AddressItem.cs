/*
 * Holds one contact address as an address, its SMTP form and an optional display name, all fixed
 * in the constructor and exposed only through getters.
 */
using System;

namespace jalsaRen.Core.Data
{
    public class AddressItem
    {
        private readonly string address;
        private readonly string smtpAddress;
        private readonly string name;

        /// <summary>
        /// Throws ArgumentNullException when address or smtpAddress is null or empty, so both
        /// Address and SmtpAddress always return a non-empty string.
        /// </summary>
        public AddressItem(string address, string smtpAddress, string name = null)
        {
            if (string.IsNullOrEmpty(address))
                throw new ArgumentNullException("address");

            if (string.IsNullOrEmpty(smtpAddress))
                throw new ArgumentNullException("smtpAddress");

            this.address = address;
            this.smtpAddress = smtpAddress;
            // A null name is stored as the empty string, so Name never returns null.
            this.name = name ?? string.Empty;
        }

        /// <summary>
        /// Gets an EMAIL address.
        /// </summary>
        public string Address
        {
            get { return address; }
        }

        /// <summary>
        /// SMTP version of <see cref="Address"/> property.
        /// </summary>
        public string SmtpAddress
        {
            get { return smtpAddress; }
        }

        /// <summary>
        /// Gets a human-readable contact name.
        /// </summary>
        public string Name
        {
            get { return name; }
        }
    }
}
