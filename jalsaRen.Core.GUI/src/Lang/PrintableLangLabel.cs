/*
 * Label that exposes its localized text as the print label, passing the calling assembly to
 * LangLabel.
 */
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using System.Reflection;

namespace jalsaRen.Core.GUI.Lang
{
    public class PrintableLangLabel : LangLabel, IPrintableLabel
    {
        public PrintableLangLabel()
            : base(Assembly.GetCallingAssembly())
        {
        }

        public string PrintLabel => Text;
    }
}
