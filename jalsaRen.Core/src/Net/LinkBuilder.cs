using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Net
{
    public class LinkBuilder
    {
        public const string BASE_URL = "https://open.crm.example/";

        private static Regex _linkParser = new Regex(@"jalsaren:\/\/[^'""\s]+",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private readonly string webServiceAddress;
        private readonly bool useNewOpenLinkFormat;

        private readonly IItemStore itemStore;

        public LinkBuilder(IItemStore itemStore)
        {
            if (itemStore == null) {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.itemStore = itemStore;

            webServiceAddress = itemStore.WebServiceAddress;

            var settingsManager = new GlobalSettingsManager(itemStore, null);

            // Decided once at construction. The new format is used only when the global setting is
            // on and a web service address exists, so a later change to the setting does not
            // affect this instance.
            useNewOpenLinkFormat = settingsManager.UseNewOpenLinkFormat && !String.IsNullOrEmpty(webServiceAddress);
        }

        public string GetLink(IDataItem dataItem)
        {
            if (dataItem == null) {
                throw new ArgumentNullException(nameof(dataItem));
            }

            return GetLink(dataItem.FolderName, dataItem.ItemGuid, dataItem.GetString("FileAs"));
        }

        public string GetLink(string folderName, Guid? itemGuid = null, string fileAs = null)
        {
            string legacyLink = GetLegacyLink(folderName, itemGuid);
            if (!useNewOpenLinkFormat) {
                return legacyLink;
            }

            return GetNewLink(legacyLink, webServiceAddress, fileAs);
        }

        /// <summary>
        /// Without a web service address the legacy link is returned unchanged, so callers can pass
        /// an empty address safely.
        /// </summary>
        public static string GetNewLink(string legacyLink, string webServiceAddress, string fileAs = null)
        {
            if (String.IsNullOrEmpty(webServiceAddress)) {
                return legacyLink;
            }

            string encodedWebServiceAddress = Security.Base64UrlEncode(webServiceAddress);
            string encodedLegacyLink = Security.Base64UrlEncode(legacyLink);

            // For example, the link takes the shape BASE_URL?ws=<encoded address>&l=<encoded
            // legacy link>, with &n=<escaped FileAs> added only when a name is given.
            string newLink = BASE_URL + "?ws=" + encodedWebServiceAddress + "&l=" + encodedLegacyLink;
            if (!string.IsNullOrEmpty(fileAs)) {
                newLink += "&n=" + Uri.EscapeDataString(fileAs);
            }
            // Passing the string through Uri returns its normalized absolute form. Invalid input
            // would throw UriFormatException here.
            return new Uri(newLink).AbsoluteUri;
        }


        public string ReplaceLegacyLinks(string message)
        {
            if (String.IsNullOrEmpty(message)) {
                return message;
            }

            // Each regex match is replaced independently. Text between matches is kept as it is.
            return _linkParser.Replace(message, match => {
                string folderName;
                Guid? itemGuid;
                // A match that fails to parse is left unchanged. A parsed one is rebuilt from its
                // folder and guid, so it uses the folder name that LinkParser returns rather than
                // the text as matched.
                if (LinkParser.TryParseLegacyLink(match.Value, out folderName, out itemGuid)) {
                    string fileAs = null;
                    if (itemGuid.HasValue) {
                        // No name is added when the link has no guid or when the store returns
                        // null for the item.
                        fileAs = itemStore.LoadItem(itemGuid.Value, folderName)?.FileAs;
                    }
                    // This ignores useNewOpenLinkFormat. Links become the new format whenever
                    // webServiceAddress is non-empty.
                    return LinkBuilder.GetNewLink(LinkBuilder.GetLegacyLink(folderName, itemGuid), webServiceAddress, fileAs);
                }
                return match.Value;
            });
        }

        /// <summary>
        /// Lazy iterator that yields the raw matched text in order. Null or empty input yields
        /// nothing.
        /// </summary>
        public static IEnumerable<string> FindLegacyLinks(string message)
        {
            if (String.IsNullOrEmpty(message)) {
                yield break;
            }

            foreach (Match match in _linkParser.Matches(message)) {
                yield return match.Value;
            }
        }

        public static string GetLegacyLink(string folderName, Guid? itemGuid = null)
        {
            string link = "jalsaren://" + folderName;

            if (itemGuid == null) {
                return link;
            }

            return string.Format("{0}/{1}", link, itemGuid);
        }

        public static string GetLegacyLink(IItemIdentificator itemIdentificator)
        {
            return GetLegacyLink(itemIdentificator.FolderName, itemIdentificator.ItemGuid);
        }
    }
}
