using jalsaRen.Core.GUI.Common.Editors;
using System.ComponentModel;

namespace jalsaRen.Core.Administration.AdministrationPage.Controls
{
    /// <summary>
    /// Textbox with field name
    /// </summary>
    public class FieldTextBox : TextEditBase
    {
        /// <summary>
        /// Gets or sets name of data field which is bound to textbox
        /// </summary>
        [Category("jalsaRen"), Description("Data field name")]
        [Browsable(true)]
        public string Field { get; set; }
    }
}
