/*
 * Describes a footer summary as a summary type plus a .NET composite format string.
 * GetDefaultDisplayFormat builds a format from a type and a decimal-place count.
 * CreateDisplayFormat, which ToString also uses, prefixes the format with a short label such as
 * SUM or AVG. Clone copies both properties into a new instance.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
    [System.Serializable]
    public class Summary : ICloneable
    {
        /// <summary>
        /// The p2 specifier shows a value as a percentage with two decimals, for example 0.1234 as
        /// about 12.34 %, depending on culture.
        /// </summary>
        public const string PERCENTAGE_DISPLAY_FORMAT = "{0:p2}";

        /// <summary>
        /// Type of summary.
        /// </summary>
        public SummaryType SummaryType { get; set; }

        /// <summary>
        /// Text format.
        /// </summary>
        public string DisplayFormat { get; set; }

        /// <summary>
        /// Returns default display format for a specific summary type.
        /// </summary>
        /// <param name="summaryType">Summary Type.</param>
        /// <param name="numberOfDecimalPlaces">Number of decimal places.</param>
        public static string GetDefaultDisplayFormat(SummaryType summaryType, int numberOfDecimalPlaces)
        {
            switch (summaryType)
            {
                case SummaryType.Count:
                    return "{0}";
                case SummaryType.None:
                    return string.Empty;
                default:
                    // Doubled braces escape to literal ones, so 2 decimal places gives "{0:n2}": a
                    // number with group separators and two decimals.
                    return string.Format("{{0:n{0}}}", numberOfDecimalPlaces);
            }
        }

        /// <summary>
        /// Returns display format.
        /// </summary>
        public override string ToString()
        {
            return CreateDisplayFormat(SummaryType, DisplayFormat);
        }

        /// <summary>
        /// Clones this summary instance.
        /// </summary>
        public object Clone()
        {
            return new Summary { SummaryType = SummaryType, DisplayFormat = DisplayFormat };
        }

        /// <summary>
        /// Creates display format which contains summary type and it's value.
        /// </summary>
        public static string CreateDisplayFormat(SummaryType summaryType, string displayFormat)
        {
            // None yields an empty string whatever format is passed.
            if (summaryType == SummaryType.None)
            {
                return string.Empty;
            }

            string value = GetSummaryTypeStringValue(summaryType);

            // Count has no label, so Count with "{0}" stays "{0}", while Sum with "{0:n2}" becomes
            // "SUM={0:n2}".
            return string.IsNullOrEmpty(value) ? displayFormat : value + "=" + displayFormat;
        }

        private static string GetSummaryTypeStringValue(SummaryType summaryType)
        {
            switch (summaryType)
            {
                case SummaryType.Sum:
                // Custom summaries share the SUM label.
                case SummaryType.Custom:
                    return "SUM";
                case SummaryType.Min:
                    return "MIN";
                case SummaryType.Max:
                    return "MAX";
                case SummaryType.Average:
                    return "AVG";
                case SummaryType.Count:
                case SummaryType.None:
                    return string.Empty;
                // An unnamed enum value throws instead of producing an unlabeled format.
                default:
                    throw new System.InvalidOperationException(string.Format("Unknown SummaryType {0}", summaryType));
            }
        }
    }
}
