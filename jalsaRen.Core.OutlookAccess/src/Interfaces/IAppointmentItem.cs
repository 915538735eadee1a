/*
 * Appointment wrapper contract that adds a link to a superior item by GUID and folder name, either
 * of which may be null.
 */
#nullable enable

using System;
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface IAppointmentItem : IItemBaseWithSuperiorItemInformation, IOfficeAppointmentItem
    {
        Guid? SuperiorItemGuid { get; set; }
        string? SuperiorFolderName { get; set; }
    }
}
