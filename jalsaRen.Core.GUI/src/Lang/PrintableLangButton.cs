/*
 * Button that exposes its localized text as the print label, passing the calling assembly to
 * LangButton.
 */
using System.Reflection;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Lang
{
    public class PrintableLangButton : LangButton, IPrintableLabel
    {
        public PrintableLangButton()
            : base(Assembly.GetCallingAssembly())
        {
        }

        public string PrintLabel => Text;
    }
}
