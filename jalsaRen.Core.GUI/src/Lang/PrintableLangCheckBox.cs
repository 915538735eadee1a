/*
 * Check box printed as a label and a text: the label is its caption, and the text is its checked
 * state turned into words by ToYesNoString. The protected constructor lets subclasses supply their
 * own assembly instead of the caller's.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using System.Reflection;

namespace jalsaRen.Core.GUI.Lang
{
    public class PrintableLangCheckBox : LangCheckBox, IPrintableTextBox
    {
        public PrintableLangCheckBox()
            : base(Assembly.GetCallingAssembly())
        {
        }

        protected PrintableLangCheckBox(Assembly callingAssembly)
            : base(callingAssembly)
        {
        }

        public string PrintLabel => Text;

        public string PrintText => Checked.ToYesNoString();
    }
}
