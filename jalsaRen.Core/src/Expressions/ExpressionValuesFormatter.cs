/*
 * Expands {$Provider:key} placeholders in a format string. Each provider is looked up by its Name,
 * and the placeholder is replaced by what that provider's GetValue returns. Providers are
 * registered once, either as the built-in set created over an IItemStore or as a caller-supplied
 * array, and AddProviders can add more later. FormatExpression finds the leftmost placeholder,
 * validates it, replaces it and rescans from the start, so a substituted value that itself
 * contains {$ is expanded as well. Malformed placeholders, unknown provider names and null values
 * all throw.
 */
namespace jalsaRen.Core.Expressions
{
    using System;
    using System.Collections.Generic;

    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Class expression values formatter.
    /// </summary>
    public class ExpressionValuesFormatter
    {
        #region Constants

        /// <summary>
        /// Marks the start of a placeholder; the text after it, up to the next
        /// EXPRESSION_END_TOKEN, holds the provider name and the key.
        /// </summary>
        private const string EXPRESSION_START_TOKEN = "{$";

        private const string EXPRESSION_END_TOKEN = "}";

        /// <summary>
        /// Split cuts at every occurrence, so a key containing ':' yields more than two parts and
        /// is rejected by VerifyExpressionPair.
        /// </summary>
        private const char EXPRESSION_SEPARATOR_TOKEN = ':';

        #endregion Constants

        /// <summary>
        /// Provider storage dictionary.
        /// </summary>
        private readonly IDictionary<string, IExpressionValuesProvider> providers = new Dictionary<string, IExpressionValuesProvider>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpressionValuesFormatter"/> class.
        /// </summary>
        /// <param name="itemStore">IItemStore object instance.</param>
        public ExpressionValuesFormatter(IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // All built-in providers that need data share the one item store passed in.
            List<IExpressionValuesProvider> providers = new List<IExpressionValuesProvider>
            {
                new RegistryValuesProvider(),
                new SpecialFolderProvider(),
                new ApplicationSettingsProvider(),
                new WorkflowStatesNamesProvider(itemStore),
                new EnumerationValuesProvider(itemStore),
                new EnumerationGuidProvider(itemStore),
                new EnumerationGuidByGlobalSettingValueProvider(itemStore)
            };

            this.AddProviders(providers.ToArray());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpressionValuesFormatter"/> class.
        /// </summary>
        /// <param name="providers">An array which contains expression providers.</param>
        public ExpressionValuesFormatter(IExpressionValuesProvider[] providers)
        {
            this.AddProviders(providers);
        }

        /// <summary>
        /// Adds providers to providers storage.
        /// </summary>
        /// <param name="providers">An array which contains expression providers.</param>
        public void AddProviders(IExpressionValuesProvider[] providers)
        {
            // An empty array adds nothing.
            if (providers.IsEmpty())
            {
                return;
            }

            foreach (IExpressionValuesProvider provider in providers)
            {
                // Dictionary.Add throws ArgumentException when a provider with the same Name is
                // already registered, so names must stay unique, including across later
                // AddProviders calls.
                this.providers.Add(provider.Name, provider);
            }
        }

        /// <summary>
        /// Implements a Mininal Format Expression for final value formatting..
        /// </summary>
        /// <param name="format">A format expression.</param>
        /// <returns>Formatted value.</returns>
        public string FormatExpression(string format)
        {
            // Null and empty formats both yield an empty string.
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }

            string result = format;
            // Each pass replaces exactly one placeholder; the loop ends only when no start token
            // remains.
            while (true)
            {
                // The search always starts from the beginning of the current result, which
                // includes text already substituted.
                int startIndex = result.IndexOf(EXPRESSION_START_TOKEN);
                if (startIndex < 0)
                {
                    return result;
                }

                // Takes the first end token after the start; for "{$Registry:Lang}", startIndex is
                // 0 and endIndex is 15.
                int endIndex = result.IndexOf(EXPRESSION_END_TOKEN, startIndex);
                this.VerifyEndIndex(endIndex, startIndex, format);
                // Continuing the example, Substring(2, 15 - 0 - 2 = 13) gives "Registry:Lang",
                // which splits into "Registry" and "Lang".
                var expressionPair = result.Substring(startIndex + EXPRESSION_START_TOKEN.Length, endIndex - startIndex - EXPRESSION_START_TOKEN.Length).Split(EXPRESSION_SEPARATOR_TOKEN);
                this.VerifyExpressionPair(expressionPair, format, startIndex);
                string providerName = expressionPair[0];
                // The lookup by Name uses the dictionary's default ordinal, case-sensitive string
                // comparison.
                IExpressionValuesProvider provider = this.providers.ContainsKey(providerName) ? this.providers[providerName] : null;
                this.VerifyProvider(provider, expressionPair[0], format);
                // The key is passed unchanged, so providers that parse parameters such as
                // "(enumName, valueName)" receive the raw text between ':' and the end token.
                string value = provider.GetValue(expressionPair[1]);
                // A null value, such as GlobalSettingsProvider returns when GetSetting returns
                // null, stops formatting instead of inserting nothing.
                if (value == null)
                {
                    throw new InvalidOperationException("There is no resource string for '" + expressionPair[1] + "' key.");
                }
                // Removes the whole placeholder including both tokens (15 - 0 + 1 = 16 characters
                // in the example), then inserts the value at the same position.
                result = result.Remove(startIndex, endIndex - startIndex + EXPRESSION_END_TOKEN.Length).Insert(startIndex, value);
            }
        }

        private void VerifyProvider(IExpressionValuesProvider provider, string providerName, string format)
        {
            if (provider == null)
            {
                throw new Exception("Can't find expression value provider for '" + providerName + "'. Expression is \"" + format + "\"");
            }
        }

        /// <summary>
        /// A start token with no later end token makes the format invalid.
        /// </summary>
        private void VerifyEndIndex(int endIndex, int startIndex, string format)
        {
            if (endIndex < 0)
            {
                throw new ArgumentException($"Start and end tokens doesn't match. Expression is \"{format}\", token start index is {startIndex}", nameof(format));
            }
        }

        /// <summary>
        /// Requires exactly one separator and a non-empty provider name and key; "{$Registry:}"
        /// fails on the empty key.
        /// </summary>
        private void VerifyExpressionPair(string[] expressionPair, string format, int startIndex)
        {
            if (expressionPair.Length != 2)
            {
                throw new ArgumentException($"Value expression has wrong format - can't find separator '{EXPRESSION_SEPARATOR_TOKEN}'. Expression is \"{format}\", token start index is {startIndex}", nameof(format));
            }
            if (string.IsNullOrEmpty(expressionPair[0]))
            {
                throw new ArgumentException($"Value provider is null or empty. Expression is \"{format}\", token start index is {startIndex}", nameof(format));
            }
            if (string.IsNullOrEmpty(expressionPair[1]))
            {
                throw new ArgumentException($"Value key is null or empty. Expression is \"{format}\", token start index is {startIndex}", nameof(format));
            }
        }
    }
}
