/*
 * Looks up companies in a remote company register through a WCF SOAP client and maps each Zaznam
 * record into CompanyTaxRegisterInformation. Both public lookups open a fresh client per call
 * through GetWcfServiceClient and dispose it afterwards. On any exception they log it and return
 * false. They return true whenever the call itself succeeds, even if nothing matched, and in that
 * case the out value stays null. The list lookup maps each record through the same single-record
 * mapper and drops records it can't map.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.RegisterFiriem;
using jalsaRen.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using jalsaRen.Core.Net;

namespace jalsaRen.Core.Api.ORSR
{
    public static class ORSRCompanyInformationService
    {

        /// <summary>
        /// Only the first returned record is used, even when several match.
        /// </summary>
        public static bool TryLoadByIdentificationNumber(string identificationNumber, out CompanyTaxRegisterInformation companyInformation)
        {
            companyInformation = null;
            // Null or empty input returns false without contacting the service. Whitespace-only
            // input is not caught here: it is trimmed to an empty string and still sent.
            if (string.IsNullOrEmpty(identificationNumber))
            {
                return false;
            }

            // Example: " 12345678 " is sent as "12345678".
            identificationNumber = identificationNumber.Trim();
            try
            {

                using (ServiceClient client = GetWcfServiceClient())
                {
                    Zaznam[] result = client.GetCompaniesByID(identificationNumber);

                    if (result != null && result.Count() != 0)
                    {
                        CreateCompanyTaxRegisterInformationRecord(result[0], out companyInformation);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error occured during contacting ORSR wcf service.", ex);
                return false;
            }
        }

        /// <summary>
        /// Unlike the identification-number lookup, the name is sent untrimmed.
        /// </summary>
        public static bool TryLoadByName(string companyName, out List<CompanyTaxRegisterInformation> companiesInformation)
        {
            companiesInformation = null;
            if (string.IsNullOrEmpty(companyName))
            {
                return false;
            }

            try
            {
                using (ServiceClient client = GetWcfServiceClient())
                {
                    Zaznam[] result = client.GetCompaniesByName(companyName);

                    if (result != null && result.Count() != 0)
                    {
                        // The result can be an empty list when every returned record lacked both
                        // ObchodneMeno and Sidlo.
                        CreateCompanyTaxRegisterInformationList(result, out companiesInformation);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error occured during contacting ORSR wcf service.", ex);
                return false;
            }
        }

        private static void CreateCompanyTaxRegisterInformationRecord(Zaznam record, out CompanyTaxRegisterInformation company)
        {
            company = null;

            // A record with neither ObchodneMeno nor Sidlo yields null, and the list builder skips
            // it.
            if (string.IsNullOrEmpty(record.ObchodneMeno) && string.IsNullOrEmpty(record.Sidlo))
            {
                return;
            }

            string streetName = string.Empty;
            string city = string.Empty;
            string postalCode = string.Empty;
            // With no Sidlo, street, city and postal code stay empty. If the parser rejects Sidlo,
            // the whole Sidlo text becomes the street, while city and postal code keep whatever
            // the failed parse assigned to them.
            if (record.Sidlo != null && !StreetAddressParser.TryParseAddress(record.Sidlo, out streetName, out city, out postalCode))
            {
                streetName = record.Sidlo;
            }

            // The country code is fixed to SK and the origin to ORSR for every mapped record.
            company = new CompanyTaxRegisterInformation
            {
                CompanyName = record.ObchodneMeno,
                IdentificationNumber = record.ICO.RemoveWhiteSpaces(),
                LineOfBusiness = record.PredmetCinnosti,
                Address1Street = streetName,
                Address1City = city,
                Address1PostalCode = postalCode,
                Address1CountryCode = "SK",
                InformationOrigin = CompaniesRegisters.ORSR
            };
        }

        private static void CreateCompanyTaxRegisterInformationList(Zaznam[] records, out List<CompanyTaxRegisterInformation> companies)
        {
            companies = null;

            companies = new List<CompanyTaxRegisterInformation>();
            foreach (Zaznam record in records)
            {
                CompanyTaxRegisterInformation companyToAdd;
                CreateCompanyTaxRegisterInformationRecord(record, out companyToAdd);
                if (companyToAdd != null)
                {
                    companies.Add(companyToAdd);
                }
            }
        }

        private static ServiceClient GetWcfServiceClient()
        {
            // Transport security mode requires an https endpoint. Default binding limits and
            // timeouts apply, and the caller owns and disposes the returned client.
            var client = new ServiceClient(new BasicHttpBinding(BasicHttpSecurityMode.Transport), new EndpointAddress("https://api.register-firiem.sk/Service.svc/soapSecureService"));
            return client;
        }
    }
}
