/*
 * A check box based on LangCheckBox that carries a byte day value, which the designer neither
 * shows nor serializes.
 */
namespace EFTask.Controls
{
    using System.ComponentModel;
    using jalsaRen.Core.GUI.Common.Lang;

    internal class DayOfWeekCheckBox : LangCheckBox
    {
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public byte DayOfWeekValue { get; set; }
    }
}
