using System;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Converts boolean to customized value.
    /// </summary>
    public class BooleanFormatProvider : IFormatProvider, ICustomFormatter
    {
        #region IFormatProvider Members

        /// <summary>
        /// Format bool value
        /// </summary>
        /// <param name="format">format - can be "YN"</param>
        /// <param name="arg">argument value</param>
        /// <param name="formatProvider">providing format provider</param>
        /// <returns>Formatted value</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Try to parse arg as a bool
            bool result;
            // arg must not be null, since ToString is called on it.
            if (bool.TryParse(arg.ToString(), out result) == false)
            {
                // Try to convert arg to bool
                // lowercase "yes"            
                if (arg.ToString().ToLower() == "yes")
                {
                    result = true;
                }

                // lowercase "no"            
                if (arg.ToString().ToLower() == "no")
                {
                    result = false;
                }
            }

            bool resultAsBool = result;

            // A null format stays null and falls to the default branch.
            format = format?.Trim().ToLower();
            switch (format)
            {
                // "YN" in any case and with surrounding spaces gives "Yes" or "No"; e.g. arg
                // "true" gives "Yes", arg 5 gives "No".
                case "yn":
                    return resultAsBool ? "Yes" : "No";
                default:
                    if (arg is IFormattable)
                    {
                        return ((IFormattable)arg).ToString(format, formatProvider);
                    }

                    return arg.ToString();
            }
        }

        /// <summary>
        /// Gets format
        /// </summary>
        /// <param name="formatType">type of format</param>
        /// <returns>formatted value</returns>
        public object GetFormat(Type formatType)
        {
            // Returning itself for ICustomFormatter is what makes String.Format call Format above.
            if (formatType == typeof(ICustomFormatter))
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        #endregion
    }
}
