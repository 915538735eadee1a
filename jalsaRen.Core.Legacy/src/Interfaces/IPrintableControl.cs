namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Marks a control whose content is printed with the item's form; the IPrintable* interfaces say
    /// what is printed.
    /// </summary>
    public interface IPrintableControl
    {
    }
}
