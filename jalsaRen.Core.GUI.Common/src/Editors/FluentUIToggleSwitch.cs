/*
 * Toggle switch whose static constructor registers its repository item before the type is first
 * used, so instances can be created.
 */
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.Common.RepositoryItems;

namespace jalsaRen.Core.GUI.Common.Editors
{
    [ToolboxItem(true)]
    public class FluentUIToggleSwitch : ToggleSwitch
    {
        #region Constructors & Destructor & Fields

        static FluentUIToggleSwitch()
        {
            FluentUIToggleSwitchRepositoryItem.RegisterFluentUIToggleSwitch();
        }

        #endregion Constructors & Destructor & Fields

        #region Override

        /// <summary>
        /// Name under which the editor's registration is looked up.
        /// </summary>
        public override string EditorTypeName => "FluentUIToggleSwitch";

        #endregion Override
    }
}
