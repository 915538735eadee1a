/*
 * Supplies values for ApplicationSettings expressions. Only the key TwoLetterISOLanguageName is
 * recognized, and any other key throws NotImplementedException.
 */
namespace jalsaRen.Core.Expressions
{
    using System;

    /// <summary>
    /// Class for application settings expression provider.
    /// </summary>
    public class ApplicationSettingsProvider : IExpressionValuesProvider
    {
        public string Name => "ApplicationSettings";

        public string GetValue(string key)
        {
            // The key comparison is exact and case-sensitive.
            if (key == "TwoLetterISOLanguageName")
            {
                return ApplicationSettings.TwoLetterLangCode;
            }

            throw new NotImplementedException("Unknown key '" + key + "'");
        }
    }
}
