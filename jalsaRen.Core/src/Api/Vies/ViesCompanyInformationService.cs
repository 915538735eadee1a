/*
 * Looks up a company by VAT number through the SOAP checkVatService proxy and maps the answer into
 * CompanyTaxRegisterInformation. The return value reports whether the lookup ran without a
 * technical failure, not whether a company was found. Empty or unsplittable numbers, numbers the
 * service marks invalid and the Invalid_input SOAP fault all return true with companyInformation
 * null. Only other SOAP header faults and other exceptions are logged and return false, and the
 * three-argument overload also passes the SOAP fault message back.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.ViesVatService;
using System;
using System.Linq;
using System.Web.Services.Protocols;

namespace jalsaRen.Core.Api.Vies
{
    /// <summary>
    /// This service calls web service from http://ec.europa.eu/taxation_customs/vies (based on SOAP protocol).
    /// </summary>
    public class ViesCompanyInformationService
    {
        /// <summary>
        /// Tries to load company data by vat number given as parameter.
        /// </summary>
        /// <param name="vatNumber">Company vat number.</param>
        /// <param name="companyInformation">Company data.</param>
        /// <returns>True if operation succeeded, otherwise false.</returns>
        public static bool TryLoadByVatNumber(string vatNumber, out CompanyTaxRegisterInformation companyInformation)
        {
            string soapError;
            // The SOAP fault message is discarded by this overload.
            return TryLoadByVatNumber(vatNumber, out companyInformation, out soapError);
        }

        /// <summary>
        /// Tries to load company data by vat number given as parameter.
        /// </summary>
        /// <param name="vatNumber">Company vat number.</param>
        /// <param name="companyInformation">Company data.</param>
        /// <param name="soapErrorMessage">Soap error message.</param>
        /// <returns>True if operation succeeded, otherwise false.</returns>
        public static bool TryLoadByVatNumber(string vatNumber, out CompanyTaxRegisterInformation companyInformation, out string soapErrorMessage)
        {
            companyInformation = null;
            soapErrorMessage = null;

            if (string.IsNullOrEmpty(vatNumber))
            {
                return true;
            }

            try
            {
                string countryCode, number;
                // A number that cannot be split into a country code and a remainder is treated as
                // not found rather than as an error.
                if (!TryParseVatNumber(vatNumber, out countryCode, out number))
                {
                    return true;
                }
              
                checkVatService requestService = new checkVatService(); 

                bool valid;
                string traderName = null, traderCompanyType = null, traderAddress = null;
                string traderStreet = null, traderCity = null, traderPostcode = null;
                matchCode traderNameMatch, traderCompanyTypeMatch, traderStreetMatch, traderPostcodeMatch, traderCityMatch;
                bool traderNameMatchSpecified, traderCompanyTypeMatchSpecified, traderStreetMatchSpecified, traderPostcodeMatchSpecified, traderCityMatchSpecified;
                string requestIdentifier;

                // The parsed code and number are passed both by reference and again by value.
                // After the call, countryCode and the trader fields hold what the service wrote
                // back, and those values feed GetCompanyInfo.
                requestService.checkVatApprox(
                  ref countryCode, ref number, ref traderName, ref traderCompanyType, ref traderStreet,
                  ref traderPostcode, ref traderCity, countryCode, number, out valid, out traderAddress,
                  out traderNameMatch, out traderNameMatchSpecified, out traderCompanyTypeMatch, out traderCompanyTypeMatchSpecified,
                  out traderStreetMatch, out traderStreetMatchSpecified, out traderPostcodeMatch, out traderPostcodeMatchSpecified,
                  out traderCityMatch, out traderCityMatchSpecified, out requestIdentifier);

                // An invalid number leaves companyInformation null but still returns true.
                if (!valid)
                {
                    return true;
                }

                companyInformation = GetCompanyInfo(vatNumber, countryCode, traderName, traderAddress, traderStreet, traderCity, traderPostcode);

                return true;
            }
            catch (SoapHeaderException ex)
            {
                soapErrorMessage = ex.Message;
                // Invalid_input is the only fault message treated as a normal not-found outcome;
                // the message is returned through soapErrorMessage for every SOAP header fault.
                if (ex.Message != "Invalid_input")
                {
                    Logger.LogError("Error occured during contacting VIES web service.", ex);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError("Error occured during contacting VIES web service.", ex);

                return false;
            }
        }

        /// <summary>
        /// Removes spaces, requires at least four characters and splits off the first two as the
        /// upper-cased country code, which must contain no digit. For example cz 1234 5678 gives CZ
        /// and 12345678, while 1234567 fails because its first two characters are digits.
        /// </summary>
        private static bool TryParseVatNumber(string vatNumber, out string countryCode, out string number)
        {
            countryCode = number = null;

            if (string.IsNullOrEmpty(vatNumber))
            {
                return false;
            }

            vatNumber = vatNumber.Replace(" ", null);

            if (vatNumber.Length < 4)
            {
                return false;
            }

            countryCode = vatNumber.Substring(0, 2).ToUpper();
            number = vatNumber.Substring(2, vatNumber.Length - 2);

            if (countryCode.Any(char.IsDigit))
            {
                return false;
            }

            return true;
        }

        private static CompanyTaxRegisterInformation GetCompanyInfo(
          string vatNumber,
          string countryCode,
          string companyName,
          string companyAddress,
          string companyStreet = null,
          string companyCity = null,
          string companyPostcode = null)
        {
            // EL is compared case-insensitively and replaced by GR, so the stored country code can
            // differ from the prefix of the stored VAT number.
            if (string.Compare(countryCode, "EL", true) == 0)
            {
                countryCode = "GR";
            }

            var item = new CompanyTaxRegisterInformation();

            item.CompanyName = companyName;
            item.Address1CountryCode = countryCode;
            // The VAT number is stored exactly as passed in, spaces included, not in the parsed
            // form.
            item.VatNumber = vatNumber;

            // When the service gives no separate street, the whole address text is stored as the
            // street.
            if (string.IsNullOrEmpty(companyStreet))
            {
                item.Address1Street = companyAddress;
            }
            else
            {
                item.Address1Street = companyStreet;
            }

            item.Address1City = companyCity;
            item.Address1PostalCode = companyPostcode;

            item.InformationOrigin = CompaniesRegisters.VIES;

            return item;
        }
    }
}
