/*
 * Lists the cultures the application ships in as a DataTable of culture name and native language
 * name, and checks whether a culture name is among them. Native names come from a private
 * CultureInfo subclass that capitalises the first letter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data;

namespace jalsaRen.Core
{
    public static class Languages
    {
        public static DataTable LoadLanguages()
        {
            DataTable languages = new DataTable("Languages");
            languages.Columns.Add("CultureName");
            languages.Columns.Add("LanguageName");

            foreach (var cultureName in LANGUAGES)
            {
                // Constructing the culture throws CultureNotFoundException if the name is unknown
                // to the platform.
                var cultureInfo = new LocalizedCultureInfo(cultureName);

                DataRow newRow = languages.NewRow();
                newRow["CultureName"] = cultureInfo.Name;
                newRow["LanguageName"] = cultureInfo.NativeName;
                languages.Rows.Add(newRow);
            }

            return languages;
        }

        public static bool IsLanguageInstalled(string cultureName)
        {
            // This is an exact, case-sensitive match against the list, so "EN" or "en-US" counts
            // as not installed.
            return LANGUAGES.Contains(cultureName);
        }

        public static string DEFAULT_LANGUAGE = "en"; // Source language
        public static readonly List<string> LANGUAGES = new List<string>() { DEFAULT_LANGUAGE, "cs", "de", "ru", "sk", "no" };

        private class LocalizedCultureInfo : CultureInfo
        {
            public LocalizedCultureInfo(string name) : base(name)
            {
            }

            public override string NativeName
            {
                get
                {
                    var name = base.NativeName;
                    // Uppercases only the first character when it is lowercase, e.g. "deutsch"
                    // becomes "Deutsch"; the rest is kept as is.
                    return Char.IsUpper(name.First()) ? name : (char.ToUpper(name.First()) + name.Substring(1));
                }
            }
        }
    }
}
