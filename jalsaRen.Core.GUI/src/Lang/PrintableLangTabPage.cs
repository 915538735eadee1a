using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using System.Reflection;

namespace jalsaRen.Core.GUI.Lang
{
    /// <summary>
    /// Контейнер для контролов (CheckEdit, TextEdit и тд..)
    /// Должен использоватся для разделения контролов по смыслу (группируется по смыслу или по компоновке/дизайну)
    /// </summary>
    public class PrintableLangTabPage : LangTabPage, IPrintableGroupBox
    {
        /// <summary>
        /// Resources come from the creating assembly.
        /// </summary>
        public PrintableLangTabPage()
            :base(Assembly.GetCallingAssembly())
        {
        }

        protected PrintableLangTabPage(Assembly assembly)
            : base(assembly)
        {
        }

                /// <summary>
        /// Наименование.
        /// </summary>
        public virtual string PrintLabel => Text;
    }
}
