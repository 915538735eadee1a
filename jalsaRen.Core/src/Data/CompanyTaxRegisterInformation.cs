using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
	/// <summary>   Information about company registered in business register.</summary>
	public class CompanyTaxRegisterInformation
    {
	    /// <summary>
	    /// Text fields are stored through GetNormalizedValue, so new lines are normalized on every
	    /// assignment.
	    /// </summary>
	    private string companyName;
	    private string lineOfBusiness;
	    private string address1Street;
	    private string address1City;
	    private string address1State;
	    private string address2Street;
	    private string address2City;
	    private string countryName;
	    private CompaniesRegisters informationOrigin;

        /// <summary>   Gets or sets name of the company.</summary>
        public string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                companyName = GetNormalizedValue(value);
            }
        }

        /// <summary>   Gets or sets name of the country.</summary>
		public string CountryName
        {
			get
            {
				return countryName;
			}
            set
            {
				countryName = GetNormalizedValue(value);
			}
		}

		/// <summary>   Gets or sets the company vat number.</summary>
		public string VatNumber { get; set; }

		/// <summary>   Gets or sets the identification number.</summary>
		public string IdentificationNumber { get; set; }

		/// <summary>   Gets or sets the line of business.</summary>
        public string LineOfBusiness
        {
            get
            {
                return lineOfBusiness;
            }
            set
            {
				lineOfBusiness = GetNormalizedValue(value);
            }
        }

        /// <summary>   Gets or sets the address 1 street.</summary>
        public string Address1Street
        {
            get
            {
                return address1Street;
            }
            set
            {
                address1Street = GetNormalizedValue(value);
            }
        }

        /// <summary>   Gets or sets the address 1 postal code.</summary>
		public string Address1PostalCode { get; set; }

        /// <summary>   Gets or sets the address 1 city.</summary>
        public string Address1City
        {
            get
            {
                return address1City;
            }
            set
            {
                address1City = GetNormalizedValue(value);
            }
        }

        /// <summary>   Gets or sets the address 1 state.</summary>
        public string Address1State
        {
            get
            {
                return address1State;
            }
            set
            {
                address1State = GetNormalizedValue(value);
            }
        }

        /// <summary>   Gets or sets the address 1 country code.</summary>
        public string Address1CountryCode { get; set; }

        /// <summary>   Gets or sets the address 2 street.</summary>
        public string Address2Street
        {
            get
            {
                return address2Street;
            }
            set
            {
                address2Street = GetNormalizedValue(value);
            }
        }

        /// <summary>   Gets or sets the address 2 postal code.</summary>
		public string Address2PostalCode { get; set; }


        /// <summary>   Gets or sets the address 2 city.</summary>
        public string Address2City
        {
            get
            {
                return address2City;
            }
            set
            {
                address2City = GetNormalizedValue(value);
            }
        }

        /// <summary>   Gets or sets the information origin.</summary>
        public CompaniesRegisters InformationOrigin
        {
            get
            {
                return informationOrigin;
            }
            // This setter does no normalization, unlike the text properties.
            set
            {
                informationOrigin = value;
            }
        }

        /// <summary>   Gets a value indicating whether this instance represent empty information.</summary>
        public bool IsEmpty { get { return string.IsNullOrEmpty(CompanyName) && string.IsNullOrEmpty(VatNumber) && string.IsNullOrEmpty(LineOfBusiness) &&
                                            string.IsNullOrEmpty(Address1Street) && string.IsNullOrEmpty(Address1PostalCode) && string.IsNullOrEmpty(Address1City) &&
                                            string.IsNullOrEmpty(Address1State) && string.IsNullOrEmpty(Address1CountryCode) && string.IsNullOrEmpty(Address2Street) &&
                                            string.IsNullOrEmpty(Address2PostalCode) && string.IsNullOrEmpty(companyName) && string.IsNullOrEmpty(Address2City);
		} }

        /// <summary>   Normalize new lines.</summary> 
        /// <param name="value">    The input value.</param>
        /// <returns>   Normalized value.</returns>
		private string GetNormalizedValue(string value)
        {
			// This calls the NormalizeNewLine extension on the value that was assigned, so null
			// handling depends on that extension.
			return value.NormalizeNewLine();
		}
	}
}
