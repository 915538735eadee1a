/*
 * Group box that exposes its localized caption as the print label and passes the calling assembly
 * to LangGroupBox.
 */
using System.Reflection;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Lang
{
    public class PrintableLangGroupBox : LangGroupBox, IPrintableGroupBox
    {
        public PrintableLangGroupBox()
            : base(Assembly.GetCallingAssembly())
        {
        }

        public string PrintLabel => Text;
    }
}
