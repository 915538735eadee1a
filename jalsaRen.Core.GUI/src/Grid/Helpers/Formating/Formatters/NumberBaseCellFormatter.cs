using System;
using System.Text.RegularExpressions;

using DevExpress.XtraGrid.Views.Base;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Grid.Helpers.Formating.Formatters
{
    /// <summary>
    /// Formatter which is able to format CustomColumnDisplayTextEventArgs with Base formats BX where "Bx" stands for Base x.
    /// </summary>
    public class NumberBaseCellFormatter : ICellFormatter
    {
        public NumberBaseCellFormatter()
        {
        }

        /// <summary>
        /// Format given cell value to string.
        /// </summary>
        /// <param name="e">Event args providing access to format cell - set DisplayText to formatted value</param>
        /// <param name="unit">Unit of cell value being formatted - this formatter does not support unit information, will be ignored</param>
        /// <param name="format">Format which is supported (https://research.microsoft.com/en-us/um/redmond/projects/clickonce/visstudio/devguide/standardnumericformatstrings.htm)</param>  
        public void FormatCell(CustomColumnDisplayTextEventArgs e, Guid? unit, string format)
        {
            if (!HandlesFormat(format)) throw new InvalidOperationException($"This formatter does not handle format '{format}'.");

            var value = DBNullHelper.Get<object>(e.Value);
            if (value == null)
            {
                e.DisplayText = string.Empty;
                return;
            }

            // The digits after "B" are the target base, so "B16" displays 255 as "ff".
            var fromBase = int.Parse(format.Substring(1));

            // The cast requires the value to be boxed as int. Convert.ToString accepts only bases
            // 2, 8, 10 and 16, so other matching formats such as "B3" throw.
            e.DisplayText = Convert.ToString((int)value, fromBase);
        }

        /// <summary>
        /// Format supported by this formatter.
        /// As reference http://msdn.microsoft.com/en-us/library/c8abdywt(v=vs.90).aspx
        /// </summary>
        public bool HandlesFormat(string format)
        {
            if (format == null)
                throw new ArgumentNullException(nameof(format));

            // The pattern has no end anchor, so "B16x" also matches and then fails when parsed.
            return Regex.IsMatch(format, "^B[1-9][0-9]?");
        }
    }
}
