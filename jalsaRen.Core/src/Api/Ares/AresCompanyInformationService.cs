/*
 * Looks up company records in the ARES register over HTTP, either by identification number or by
 * company name, and maps the XML answer into CompanyTaxRegisterInformation objects. Both public
 * entry points build a query URL, then fetch and parse the response through LoadXmlDocument. They
 * then hand the document to a parser written for that request type, and any exception along the
 * way is logged and turned into a false result. The parsers share text-extraction helpers that
 * return null for missing or empty elements, so fallbacks can be chained with ??, and they share
 * the street, postal-code and full-address helpers that assemble the Address1 and Address2 fields.
 * All members are static and there is no state besides the URL constants.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

namespace jalsaRen.Core.Api.Ares
{
    /// <summary>
    /// This service calls web service from http://wwww.mfcr.cz/cs/statistika-a-pravni-pozice/statistika/system-ares---aktualni-informace (based on XML protocol).
    /// </summary>
    public class AresCompanyInformationService
    {
        /// <summary>
        /// The {0} placeholder receives the escaped identification number; the name-search format
        /// below takes the escaped company name in the same way and fixes its other query
        /// parameters itself.
        /// </summary>
        private const string ARES_URL_FORMAT = "http://wwwinfo.mfcr.cz/cgi-bin/ares/darv_bas.cgi?ico={0}&typ_vyhledani=ico";
        private const string ARES_URL_FORMAT_COMPANY_NAME = "http://wwwinfo.mfcr.cz/cgi-bin/ares/darv_std.cgi?obchodni_firma={0}&max_pocet=200&typ_vyhledani=of&czk=utf";

        /// <summary>
        /// Tries to load company data by identification number given as parameter.
        /// </summary>
        /// <param name="identificationNumber">Company identification number.</param>
        /// <param name="companyInformation">Company data.</param>
        /// <returns>True if operation succeeded, otherwise false.</returns>
        public static bool TryLoadByIdentificationNumber(string identificationNumber, out CompanyTaxRegisterInformation companyInformation)
        {
            // The out value is cleared first so that every early return, including the catch path,
            // leaves it null.
            companyInformation = null;

            if (string.IsNullOrEmpty(identificationNumber))
            {
                return false;
            }

            // Escaping keeps characters from the input from altering the query string; for example
            // an input of A&B becomes A%26B instead of starting a new parameter.
            string requestUrl = string.Format(ARES_URL_FORMAT, Uri.EscapeDataString(identificationNumber));

            try
            {
                XmlDocument doc;

                // A false here means the response was missing or was not XML; network errors, HTTP
                // errors and malformed XML instead throw out of LoadXmlDocument and land in the
                // catch below.
                if (!LoadXmlDocument(requestUrl, out doc))
                {
                    return false;
                }

                companyInformation = ParseByIcoRequest(doc);

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError("Error occured during contacting ARES web service.", ex);

                return false;
            }
        }

        /// <summary>
        /// Tries to load company data by company name given as parameter.
        /// </summary>
        /// <param name="companyName">Company name.</param>
        /// <param name="companiesInformation">List of company data.</param>
        /// <returns>True if operation succeeded, otherwise false.</returns>
        public static bool TryLoadByName(string companyName, out List<CompanyTaxRegisterInformation> companiesInformation)
        {
            companiesInformation = null;

            if (string.IsNullOrEmpty(companyName))
            {
                return false;
            }

            string requestUrl = string.Format(ARES_URL_FORMAT_COMPANY_NAME, Uri.EscapeDataString(companyName));

            try
            {
                XmlDocument doc;

                if (!LoadXmlDocument(requestUrl, out doc))
                {
                    return false;
                }

                companiesInformation = ParseByNameRequest(doc);

                return !companiesInformation.IsEmpty();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error occured during contacting ARES web service.", ex);

                return false;
            }
        }

        /// <summary>
        /// Performs the GET request and loads the body into an XmlDocument. It returns false, with
        /// doc null, when the response is not an HttpWebResponse or its content type is anything
        /// other than exactly text/xml. Exceptions from GetResponse or from XML parsing are not
        /// caught here and propagate to the calling TryLoad method.
        /// </summary>
        private static bool LoadXmlDocument(string url, out XmlDocument doc)
        {
            HttpWebRequest req = WebRequestHelper.Create(url);
            doc = null;

            using (HttpWebResponse res = req.GetResponse() as HttpWebResponse)
            {
                if (res == null || res.ContentType != "text/xml")
                {
                    return false;
                }

                using (Stream s = res.GetResponseStream())
                {
                    doc = new XmlDocument();
                    // Comments and whitespace-only nodes are skipped while reading, and no schema
                    // validation is performed.
                    XmlReaderSettings settings = new XmlReaderSettings();

                    settings.CloseInput = true;
                    settings.IgnoreComments = true;
                    settings.IgnoreWhitespace = true;
                    settings.ValidationType = ValidationType.None;

                    System.Xml.XmlReader reader = System.Xml.XmlReader.Create(s, settings);

                    doc.Load(reader);

                    return true;
                }
            }
        }

        /// <summary>
        /// Maps the single-company answer of the identification-number lookup. Every path is rooted
        /// at Ares_odpovedi/Odpoved, so the prefixes registered below must match the namespaces of
        /// that answer. An unregistered prefix makes SelectSingleNode throw, and a mismatched
        /// namespace makes it find nothing.
        /// </summary>
        private static CompanyTaxRegisterInformation ParseByIcoRequest(XmlDocument doc)
        {
            var info = new CompanyTaxRegisterInformation();

            //setup a manager for declared namespace
            var nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("are", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/ares/ares_answer_basic/v_1.0.3");
            nsmgr.AddNamespace("D", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/ares/ares_datatypes/v_1.0.3");
            nsmgr.AddNamespace("U", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/uvis_datatypes/v_1.0.3");

            // Presence of the E/EK element marks an error answer; no fields are read in that case
            // and null is returned.
            if (doc.SelectSingleNode("/are:Ares_odpovedi/are:Odpoved/D:E/D:EK", nsmgr) != null)
            {
                return null;
            }

            info.CompanyName = GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:OF");
            info.IdentificationNumber = GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:ICO");
            info.VatNumber = GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:DIC");
            info.LineOfBusiness = GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:PPI/D:PP/D:T");

            // City prefers the NMC element and falls back to N. GetText returns null for a missing
            // element, which lets ?? pick the second, and GetTextOrEmpty makes the final value
            // empty rather than null.
            info.Address1City = GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:NMC") ?? GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:N");
            info.Address1PostalCode = GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:PSC");
            info.Address1CountryCode = GetCountry(doc, nsmgr);
            // When the KK element is missing, GetState receives null and also yields null, so
            // Address1State can stay null.
            info.Address1State = GetState(GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:AU/U:KK"));

            // The street name comes from NU or, failing that, NCO. When CA holds a number it is
            // used as is; otherwise the number is built from CD and CO, for example CD 12 and CO 3
            // with a street named Main give Main 12/3.
            string streetName = GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:NU") ?? GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:NCO");
            if (!string.IsNullOrEmpty(streetName))
            {
                string streetNumber = GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:CA");
                if (string.IsNullOrEmpty(streetNumber))
                {
                    info.Address1Street = CreateStreetText(streetName, GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:CD"), GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:CO"));
                }
                else
                {
                    info.Address1Street = CreateStreetText(streetName, streetNumber);
                }
            }

            // The AT text is used only when city, postal code and street are all empty, so a
            // partially filled structured address is never overwritten by the text form.
            if (string.IsNullOrEmpty(info.Address1City) &&
                string.IsNullOrEmpty(info.Address1PostalCode) &&
                string.IsNullOrEmpty(info.Address1Street))
            {
                string fullAddress = GetText(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AA/D:AT");
                if (!string.IsNullOrEmpty(fullAddress))
                {
                    SetAddress1FromFullAddress(info, fullAddress);
                }
            }

            // Address2 comes from the AD element. UC becomes the street, and PB is split when its
            // first space-separated token is numeric: for example 12345 Town gives postal code
            // 12345 and city Town. Otherwise the whole PB text becomes the city and the postal
            // code stays unset.
            info.Address2Street = GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AD/D:UC");
            string address2Address = GetTextOrEmpty(doc, nsmgr, "/are:Ares_odpovedi/are:Odpoved/D:VBAS/D:AD/D:PB");
            string postCode;
            if (TryParsePostalCode(address2Address, out postCode))
            {
                info.Address2PostalCode = postCode;
                info.Address2City = address2Address.Substring(postCode.Length).Trim();
            }
            else
            {
                info.Address2City = address2Address;
            }

            info.InformationOrigin = CompaniesRegisters.ARES;

            return info;
        }

        /// <summary>
        /// Maps every Zaznam record of the name-search answer into its own
        /// CompanyTaxRegisterInformation. Paths inside the loop start with ./ and are evaluated
        /// against the record node, so fields from one record never mix with another. City, postal
        /// code, state, street and house number try the Adresa_ARES address first and then, except
        /// for the postal code, the Osoba/Bydliste residence, and a record is kept only if it
        /// yields a company name or a city.
        /// </summary>
        private static List<CompanyTaxRegisterInformation> ParseByNameRequest(XmlDocument doc)
        {
            List<CompanyTaxRegisterInformation> companiesInfo = new List<CompanyTaxRegisterInformation>();

            //setup a manager for declared namespace
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("are", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/ares/ares_answer/v_1.0.1");
            nsmgr.AddNamespace("dtt", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/ares/ares_datatypes/v_1.0.4");
            nsmgr.AddNamespace("udt", "http://wwwinfo.mfcr.cz/ares/xml_doc/schemas/uvis_datatypes/v_1.0.1");

            // An Error_kod element means the service reported an error; null is returned before
            // any record is read.
            if (doc.SelectSingleNode("/are:Ares_odpovedi/are:Odpoved/are:Error/dtt:Error_kod", nsmgr) != null)
            {
                return null;
            }

            foreach (XmlNode zaznamNode in doc.SelectNodes("/are:Ares_odpovedi/are:Odpoved/are:Zaznam", nsmgr))
            {
                var info = new CompanyTaxRegisterInformation();

                info.CompanyName = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Obchodni_firma");
                info.IdentificationNumber = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:ICO");

                info.Address1City = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Nazev_mestske_casti");
                if (string.IsNullOrEmpty(info.Address1City))
                {
                    info.Address1City = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Nazev_obce");
                    if (string.IsNullOrEmpty(info.Address1City))
                    {
                        info.Address1City = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Osoba/dtt:Bydliste/dtt:Nazev_mestske_casti");
                    }
                }

                info.Address1PostalCode = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:PSC");
                if (string.IsNullOrEmpty(info.Address1PostalCode))
                {
                    info.Address1PostalCode = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Osoba/dtt:Bydliste/dtt:PSC");
                }

                // GetCountry receives the whole document but ignores it, so every record gets the
                // same fixed country code.
                info.Address1CountryCode = GetCountry(doc, nsmgr);
                // State falls back to the residence region code when the address region code is
                // missing or unknown to GetState, since both cases yield null or empty.
                info.Address1State = GetState(GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/udt:Kod_kraje"));
                if (string.IsNullOrEmpty(info.Address1State))
                {
                    info.Address1State = GetState(GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Osoba/dtt:Bydliste/dtt:Adresa_UIR/udt:Kod_kraje"));
                }
                string streetName = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Nazev_ulice");
                if (string.IsNullOrEmpty(streetName))
                {
                    streetName = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Nazev_casti_obce");
                    if (string.IsNullOrEmpty(streetName))
                    {
                        streetName = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Osoba/dtt:Bydliste/dtt:Nazev_ulice");
                    }
                }
                if (!string.IsNullOrEmpty(streetName))
                {
                    // When Cislo_domovni is absent, the number is looked up in Adresa_UIR, then
                    // Cislo_do_adresy, then the residence. It is then joined with Cislo_orientacni
                    // from Adresa_UIR by the three-argument CreateStreetText, and an empty number
                    // there leaves just the street name.
                    string streetNumber = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Cislo_domovni");
                    if (string.IsNullOrEmpty(streetNumber))
                    {
                        string streetNumber2 = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/dtt:Cislo_domovni");
                        if (string.IsNullOrEmpty(streetNumber2))
                        {
                            streetNumber2 = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Cislo_do_adresy");
                            if (string.IsNullOrEmpty(streetNumber2))
                            {
                                streetNumber2 = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Osoba/dtt:Bydliste/dtt:Cislo_domovni");
                            }
                        }
                        info.Address1Street = CreateStreetText(streetName, streetNumber2, GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Adresa_UIR/dtt:Cislo_orientacni"));
                    }
                    else
                    {
                        info.Address1Street = CreateStreetText(streetName, streetNumber);
                    }
                }

                if (string.IsNullOrEmpty(info.Address1City) &&
                    string.IsNullOrEmpty(info.Address1PostalCode) &&
                    string.IsNullOrEmpty(info.Address1Street))
                {
                    string fullAddress = GetTextOrEmptyFromXmlNode(zaznamNode, nsmgr, "./are:Identifikace/are:Adresa_ARES/dtt:Adresa_textem");
                    if (!string.IsNullOrEmpty(fullAddress))
                    {
                        SetAddress1FromFullAddress(info, fullAddress);
                    }
                }

                // Records with neither a company name nor a city are skipped, so the returned list
                // can be shorter than the number of Zaznam nodes, or empty.
                if (!string.IsNullOrEmpty(info.CompanyName) || !string.IsNullOrEmpty(info.Address1City))
                {
                    info.InformationOrigin = CompaniesRegisters.ARES;
                    companiesInfo.Add(info);
                }
            }

            return companiesInfo;
        }

        /// <summary>
        /// Splits the single-line address into city, street and postal code. If the text does not
        /// fit the pattern, only the street is set, with each comma-space turned into a line break;
        /// for example Town, Street 5 becomes two lines. City and postal code then keep the empty
        /// values they had, since this is called only when all three are empty.
        /// </summary>
        private static void SetAddress1FromFullAddress(CompanyTaxRegisterInformation info, string fullAddress)
        {
            string city;
            string street;
            string postalCode;
            if (TryParseFullAddress(fullAddress, out city, out street, out postalCode))
            {
                info.Address1City = city;
                info.Address1Street = street;
                info.Address1PostalCode = postalCode;
            }
            else
            {
                info.Address1Street = fullAddress.Replace(", ", Environment.NewLine);
            }
        }

        private static bool TryParseFullAddress(string fullAddress, out string city, out string street, out string postalCode)
        {
            city = null;
            street = null;
            postalCode = null;

            // The pattern expects city, street and then PSČ followed by exactly five digits, with
            // commas between the parts; for example Town, Street 5, PSČ 12345 gives City Town,
            // Street Street 5 and PostalCode 12345. The pattern is not anchored, so it may match
            // later in the text.
            Match match = Regex.Match(fullAddress, @"\s*(?<City>[^\,]*),\s*(?<Street>[^\,]*),\s*PSČ\s*(?<PostalCode>[0-9]{5})");

            Group cityGroup = match.Groups["City"];
            Group streetGroup = match.Groups["Street"];
            Group postalCodeGroup = match.Groups["PostalCode"];
            // On a failed match the named groups still exist but report Success false, so these
            // checks reject it.
            if (cityGroup == null || !cityGroup.Success)
            {
                return false;
            }
            if (streetGroup == null || !streetGroup.Success)
            {
                return false;
            }
            if (postalCodeGroup == null || !postalCodeGroup.Success)
            {
                return false;
            }
            city = cityGroup.Value;
            street = streetGroup.Value;
            postalCode = postalCodeGroup.Value;

            return true;
        }

        /// <summary>
        /// Joins cp and co as cp/co and appends the result to the street name. A co without a cp is
        /// dropped, so Main with an empty cp and co 3 returns just Main.
        /// </summary>
        private static string CreateStreetText(string streetName, string cp, string co)
        {
            if (string.IsNullOrEmpty(streetName))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(cp))
            {
                return streetName;
            }

            string streetNumber = cp;
            if (!string.IsNullOrEmpty(co))
            {
                streetNumber += "/" + co;
            }

            return CreateStreetText(streetName, streetNumber);
        }

        /// <summary>
        /// Trims both parts and joins them with one space. If the number is empty, the street name
        /// is returned untrimmed; if the name is empty, the trimmed number alone is returned.
        /// </summary>
        private static string CreateStreetText(string streetName, string streetNumber)
        {
            if (string.IsNullOrEmpty(streetNumber))
            {
                return streetName;
            }
            if (string.IsNullOrEmpty(streetName))
            {
                return streetNumber.Trim();
            }

            return streetName.Trim() + " " + streetNumber.Trim();
        }

        /// <summary>
        /// Treats the text before the first space as a postal code only when int.TryParse accepts
        /// it. Input without a space returns false, including the empty string that GetTextOrEmpty
        /// produces for a missing element.
        /// </summary>
        private static bool TryParsePostalCode(string input, out string postalCode)
        {
            postalCode = null;

            int index = input.IndexOf(" ");
            if (index == -1)
            {
                return false;
            }

            postalCode = input.Substring(0, index);

            int number;
            if (!int.TryParse(postalCode, out number))
            {
                postalCode = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns CZ for every call; neither parameter is used.
        /// </summary>
        private static string GetCountry(XmlDocument doc, XmlNamespaceManager nsmgr)
        {
            //ares does not return such information
            return "CZ";
        }

        /// <summary>
        /// Returns the node's inner text with CR and LF removed and both ends trimmed, or null when
        /// the node is missing or its text is empty. Text made only of whitespace yields an empty
        /// string, not null, so a ?? fallback after it does not run.
        /// </summary>
        private static string GetText(XmlDocument doc, XmlNamespaceManager manager, string xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath, manager);
            if (node == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(node.InnerText))
            {
                return null;
            }

            return node.InnerText.Replace("\n", "").Replace("\r", "").Trim();
        }

        private static string GetTextOrEmpty(XmlDocument doc, XmlNamespaceManager manager, string xpath)
        {
            return GetText(doc, manager, xpath) ?? string.Empty;
        }

        private static string GetTextOrEmptyFromXmlNode(XmlNode node, XmlNamespaceManager manager, string xpath)
        {
            return GetTextFromXmlNode(node, manager, xpath) ?? string.Empty;
        }

        /// <summary>
        /// Same extraction as GetText, but the XPath is evaluated against the given node, which
        /// lets the ./ paths in ParseByNameRequest read only inside the current record.
        /// </summary>
        private static string GetTextFromXmlNode(XmlNode doc, XmlNamespaceManager manager, string xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath, manager);
            if (node == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(node.InnerText))
            {
                return null;
            }

            return node.InnerText.Replace("\n", "").Replace("\r", "").Trim();
        }

        /// <summary>
        /// Maps a numeric region code to its region name. Any other code, null included, returns
        /// null, and callers rely on that null to trigger their fallbacks.
        /// </summary>
        private static string GetState(string state)
        {
            /* https://media.ares.gov.cz/explanatory/datovy_slovnik_ares_v_1_05_180726.pdf */
            switch (state)
            {
                case "19": return "Hlavní město Praha";
                case "27": return "Středočeský kraj";
                case "35": return "Jihočeský kraj";
                case "43": return "Plzeňský kraj";
                case "51": return "Karlovarský kraj";
                case "60": return "Ústecký kraj";
                case "78": return "Liberecký kraj";
                case "86": return "Královéhradecký kraj";
                case "94": return "Pardubický kraj";
                case "108": return "Vysočina";
                case "116": return "Jihomoravský kraj";
                case "124": return "Olomoucký kraj";
                case "132": return "Moravskoslezský kraj";
                case "141": return "Zlínský kraj";
                default: return null;
            }
        }
    }
}
