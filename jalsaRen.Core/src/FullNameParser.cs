/*
 * Splits a full name into prefix, first, middle and last name and suffix, following a
 * space-separated format of bracketed tokens such as "[Prefix] [FirstName] [LastName]". The
 * constructor validates its inputs, stores the format and item store, then parses. TryParse builds
 * a regex from the format, loading prefix and suffix alternatives from item-store enumerations. It
 * retries with fewer fields excluded until a match covers the whole input. Matched prefix or
 * suffix text is resolved back to enumeration items to get their Guids. If no match is found or a
 * lookup fails, the entire input goes to LastName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core
{
    public class FullNameParser : ContactNameParser
    {
        readonly string fullNameFormat;
        readonly ILocalItemStore itemStore;

        /// <summary>
        /// Cached by AvailableFullNameFormats, which loads it at most once per instance.
        /// </summary>
        private string[] availableFullNameFormats;

        public FullNameParser(string fullName, GlobalSettingsManager globalSettingsManager, ILocalItemStore itemStore)
            : this(fullName, globalSettingsManager.FullNameFormat, itemStore)
        { }

        public FullNameParser(string fullName, string fullNameFormat, ILocalItemStore itemStore)
        {
            if (string.IsNullOrEmpty(fullNameFormat))
            {
                throw new ArgumentNullException("fullNameFormat");
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            this.fullNameFormat = fullNameFormat;
            this.itemStore = itemStore;

            // A null or empty name skips parsing and leaves all name properties unset. The stored
            // format and store are still validated first.
            if (string.IsNullOrEmpty(fullName))
            {
                return;
            }

            ParseFullName(fullName);
        }

        public Guid? PrefixIdentifier { get; private set; }

        public Guid? SuffixIdentifier { get; private set; }

        private string[] AvailableFullNameFormats
        {
            get
            {
                return availableFullNameFormats ?? (availableFullNameFormats = new GlobalSettingsManager(itemStore, null).GetListOfAvailableValues("FullNameFormat"));
            }
        }

        #region Parsing

        /// <summary>
        /// Example: format "[FirstName] [MiddleName] [LastName]" with "[MiddleName]" excluded
        /// yields \s*(?&lt;FirstName&gt;[^\s]*)\s*(?&lt;LastName&gt;[^\s]*)\s*. Prefix and suffix
        /// tokens are checked before the exclusion list, so they are never excluded.
        /// </summary>
        private string ComposeRegExFromFullNameFormat(string fullName, string[] fieldsToExclude)
        {
            var regexPattern = new StringBuilder(@"\s*");
            // Each token must be bracketed. Substring strips the first and last characters, so a
            // token shorter than two characters throws.
            foreach (var namePart in GetFullNameFormat(fullName).Split(' '))
            {
                // [FirstName] -> FirstName
                var part = namePart.Substring(1, namePart.Length - 2);

                if (namePart == "[Prefix]" || namePart == "[Suffix]")
                {
                    string enumType;
                    switch (namePart)
                    {
                        case "[Prefix]":
                            enumType = "PrefixType";
                            break;

                        case "[Suffix]":
                            enumType = "SuffixType";
                            break;

                        default:
                            throw new NotImplementedException("'" + namePart + "' is unknown name part");
                    }

                    var enumManager = new EnumerationsManager(itemStore, true, null);
                    // Sorting by descending length makes the regex alternation try longer texts
                    // before their shorter leading parts. Otherwise a short value could match only
                    // part of a longer one.
                    IEnumerable<string> values = enumManager.LoadEnumeration(enumType, false, null, false)
                        .Select(x => Regex.Escape(x.Text))
                        .OrderBy(x => x.Length * -1);
                    string valuesRegEx = string.Join("|", values);

                    // The trailing ? makes the group optional, so names without a prefix or suffix
                    // still match.
                    regexPattern.Append("(?<" + part + ">" + valuesRegEx + ")?");
                    regexPattern.Append(@"\s*");
                    continue;
                }

                if (fieldsToExclude.Contains(namePart))
                {
                    continue;
                }

                // A token like "[LastName]," becomes group LastName, capturing no spaces or
                // commas, then consumes the following commas and spaces. This lets "Smith, John"
                // parse with "[LastName], [FirstName]".
                if (namePart.EndsWith(","))
                {
                    part = part.Substring(0, part.Length - 1);
                    regexPattern.Append("(?<" + part + ">[^\\s,]*)[,\\s]*");
                    continue;
                }

                regexPattern.Append("(?<" + part + ">[^\\s]*)");
                regexPattern.Append(@"\s*");
            }

            return regexPattern.ToString();
        }

        private string GetFullNameFormat(string fullName)
        {
            // When the input has a comma but the configured format does not, the first available
            // format containing a comma is used. If there is none, the configured one is kept.
            if (!fullNameFormat.Contains(',') && fullName.Contains(','))
            {
                return AvailableFullNameFormats.FirstOrDefault(x => x.Contains(',')) ?? fullNameFormat;
            }

            return fullNameFormat;
        }

        private void ParseFullName(string fullName)
        {
            // Whitespace-only input leaves every field unset.
            if (fullName.IsNullOrWhiteSpace())
            {
                return;
            }

            if (TryParse(fullName))
            {
                return;
            }

            // Can't apply the full name format to specified full name: assign everything to the last name field
            LastName = fullName;
            // Clears values that a failed TryParse may already have assigned before it returned
            // false.
            PrefixIdentifier = SuffixIdentifier = null;
            Prefix = FirstName = MiddleName = Suffix = null;
        }

        private bool TryParse(string fullName)
        {
            // Input made only of letters, with no spaces or punctuation, is taken wholly as
            // FirstName.
            if (!fullName.Any(x => !Char.IsLetter(x)))
            {
                FirstName = fullName;
                return true;
            }

            //try to match resultant regex with different restrictions, if got match then break
            //we are skipping FirstName-MiddleName-LastName match anyway because otherwise it would match FirstName-LastName cases too
            string[][] combinations =
            {
                //do not match names contains only 2 words but with middle name
                new[] { @"[MiddleName]", @"[FirstName]" },
                new string[] { @"[MiddleName]" },
                new string[] { },
            };

            Match m = null;
            string[] groupNames = null;
            foreach (var combination in combinations)
            {
                var regEx = new Regex(ComposeRegExFromFullNameFormat(fullName, combination), RegexOptions.IgnoreCase);
                // [^\s]* can match empty text, so only a match equal to the entire input counts.
                // Example: "John Smith" against the LastName-only pattern matches just "John ",
                // which is rejected. The FirstName-LastName pattern then matches the whole string.
                m = regEx.Matches(fullName).OfType<Match>().FirstOrDefault(x => x.Value == fullName);
                if (m != null)
                {
                    groupNames = regEx.GetGroupNames();
                    break;
                }
            }

            if (m == null || groupNames.IsEmpty())
            {
                return false;
            }

            foreach (var groupName in groupNames)
            {
                var group = m.Groups[groupName];
                // The group named "0" is the Match itself and is skipped. Unsuccessful or empty
                // groups leave their property unchanged.
                if (group is Match || !group.Success || string.IsNullOrEmpty(group.Value))
                {
                    continue;
                }

                switch (groupName)
                {
                    case "Prefix":
                        Guid prefixIdentifier;
                        string prefix;
                        // If the matched text maps to no enumeration item, false is returned and
                        // ParseFullName falls back to LastName.
                        if (!TryGetEnumItemGuid(group.Value, "PrefixType", out prefixIdentifier, out prefix))
                        {
                            return false;
                        }

                        PrefixIdentifier = prefixIdentifier;
                        Prefix = prefix;
                        continue;

                    case "Suffix":
                        Guid suffixIdentifier;
                        string suffix;
                        if (!TryGetEnumItemGuid(group.Value, "SuffixType", out suffixIdentifier, out suffix))
                        {
                            return false;
                        }

                        SuffixIdentifier = suffixIdentifier;
                        Suffix = suffix;
                        continue;

                    case "FirstName":
                        FirstName = group.Value;
                        continue;

                    case "MiddleName":
                        MiddleName = group.Value;
                        continue;

                    case "LastName":
                        LastName = group.Value;
                        continue;
                }
            }

            return true;
        }

        private bool TryGetEnumItemGuid(string value, string enumType, out Guid enumItemGuid, out string enumItemText)
        {
            enumItemGuid = Guid.Empty;
            enumItemText = null;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // The regex matched case-insensitively, so Prefix and Suffix receive the item's stored
            // Text rather than the matched input.
            var enumValueItem = new EnumerationsManager(itemStore, true, null).GetEnumValueItemByValue(value, enumType, false);
            if (enumValueItem == null)
            {
                return false;
            }

            enumItemGuid = enumValueItem.ItemGuid;
            enumItemText = enumValueItem.Text;
            return true;
        }

        #endregion
    }
}
