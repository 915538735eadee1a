/*
 * The smallest field-control contract: a bound field name, its current value and a change event.
 */
namespace jalsaRen.Core.GUI.Interfaces
{
    public interface ISimpleFieldControl
    {
        event System.EventHandler EditValueChanged;

        object EditValue { get; }
        string Field { get; set; }
    }
}
