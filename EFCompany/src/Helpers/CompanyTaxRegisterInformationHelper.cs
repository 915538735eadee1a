/*
 * Looks up company registry records from external services and fills in country names from a local
 * enumeration. A lookup by identification number queries ARES and ORSR, and falls back to VIES by
 * VAT number only when neither returned a record. A lookup by name merges the results of both
 * registries. Except for an empty name, which yields true with an empty list, false means no
 * service request succeeded; found records go through UpdateCompaniesCountryName.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Api.Ares;
using jalsaRen.Core.Api.ORSR;
using jalsaRen.Core.Api.Vies;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace EFCompany.Helpers
{
    internal class CompanyTaxRegisterInformationHelper
    {
        internal static bool TryGetCompanyInformationByIdentificationNumberOrVat(ILocalItemStore itemStore,
            string identificationNumber, string vatNumber, out List<CompanyTaxRegisterInformation> companiesInfo)
        {
            companiesInfo = new List<CompanyTaxRegisterInformation>();
            CompanyTaxRegisterInformation companyInfo;
            var externalServiceOperationSuccess = false;
            var aresRequestSuccess = false;
            var orsrRequestSuccess = false;

            // Both registries are queried for the same number and each can add a record, so the
            // list may end with 0, 1 or 2 entries.
            if (!String.IsNullOrEmpty(identificationNumber))
            {
                aresRequestSuccess = AresCompanyInformationService.TryLoadByIdentificationNumber(
                    identificationNumber, out companyInfo);

                if (aresRequestSuccess && companyInfo != null)
                {
                    companiesInfo.Add(companyInfo);
                }

                orsrRequestSuccess = ORSRCompanyInformationService.TryLoadByIdentificationNumber(
                    identificationNumber, out companyInfo);

                if (orsrRequestSuccess && companyInfo != null)
                {
                    companiesInfo.Add(companyInfo);
                }
            }

            // VIES is tried only when the registries gave no record, even if their requests
            // succeeded.
            if (companiesInfo.IsEmpty() && !String.IsNullOrEmpty(vatNumber))
            {
                externalServiceOperationSuccess = ViesCompanyInformationService.TryLoadByVatNumber(
                    vatNumber, out companyInfo);

                if (externalServiceOperationSuccess && companyInfo != null)
                {
                    companiesInfo.Add(companyInfo);
                }
            }

            // There are three outcomes. No request succeeded gives false and a null list. Records
            // found gives true and a list with country names. Requests that succeeded but found
            // nothing give true and a null list. For example, if ARES succeeds with no record,
            // ORSR fails and no VAT number is given, the result is true with a null list.
            if (!externalServiceOperationSuccess && !aresRequestSuccess && !orsrRequestSuccess)
            {
                companiesInfo = null;

                return false;
            }
            else if (companiesInfo != null && companiesInfo.Count > 0)
            {
                companiesInfo = UpdateCompaniesCountryName(itemStore, companiesInfo);
            }
            else
            {
                companiesInfo = null;
            }

            return true;
        }

        internal static bool TryGetCompaniesInformationByName(ILocalItemStore itemStore,
            string companyName, out List<CompanyTaxRegisterInformation> companiesInfo)
        {
            companiesInfo = new List<CompanyTaxRegisterInformation>();
            var aresCompaniesInfo = new List<CompanyTaxRegisterInformation>();
            var orsrCompaniesInfo = new List<CompanyTaxRegisterInformation>();

            // An empty name is not an error: the method returns true with an empty list and makes
            // no service calls.
            if (String.IsNullOrEmpty(companyName))
            {
                return true;
            }

            var aresInformationLoaded = AresCompanyInformationService.TryLoadByName(companyName,
                out aresCompaniesInfo);

            var orsrInformationLoaded = ORSRCompanyInformationService.TryLoadByName(companyName,
                out orsrCompaniesInfo);

            // A failure in one registry is tolerated as long as the other registry succeeded.
            if (!aresInformationLoaded && !orsrInformationLoaded)
            {
                return false;
            }

            if (!aresCompaniesInfo.IsEmpty())
            {
                companiesInfo.AddRange(aresCompaniesInfo);
            }

            if (!orsrCompaniesInfo.IsEmpty())
            {
                companiesInfo.AddRange(orsrCompaniesInfo);
            }

            if (!companiesInfo.IsEmpty())
            {
                companiesInfo = UpdateCompaniesCountryName(itemStore, companiesInfo);
            }

            return true;
        }

        private static List<CompanyTaxRegisterInformation> UpdateCompaniesCountryName(
            ILocalItemStore itemStore, List<CompanyTaxRegisterInformation> companiesInfo)
        {
            if (companiesInfo == null)
            {
                return null;
            }

            EnumerationsManager enumManager = new EnumerationsManager(itemStore, true, null);
            
            // Each country code is replaced by the display text of the matching CountryCode
            // enumeration value. Records with no code or no match keep their CountryName
            // unchanged. The list is updated in place and then returned.
            foreach (var companyInfo in companiesInfo)
            {
                if (!String.IsNullOrEmpty(companyInfo.Address1CountryCode))
                {
                    EnumValueItem countryItem = enumManager.GetEnumValueItemByName(companyInfo.Address1CountryCode,
                        "CountryCode");
                    
                    if (countryItem != null)
                    {
                        companyInfo.CountryName = countryItem.Text;
                    }
                }
            }

            return companiesInfo;
        }
    }
}
