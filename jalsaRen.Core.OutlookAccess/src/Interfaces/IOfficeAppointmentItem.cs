namespace jalsaRen.Core.Interfaces.Office
{
    /// <summary>
    /// A calendar item as seen by the Office-independent code; it adds nothing to the common item members.
    /// </summary>
    public interface IOfficeAppointmentItem : IOfficeItemBase
    {
    }
}
