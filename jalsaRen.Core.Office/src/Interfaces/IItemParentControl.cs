/*
 * Contract for the control that hosts an item's relations inside an Outlook dialog. It exposes the
 * item's Guid, its sync state, the Outlook version and the window handle. It also receives the
 * link callbacks for new, changed and existing relations, along with item updates and requests to
 * make the task panel taller.
 */
namespace jalsaRen.Core.Office.Interfaces
{
    using System;
    using System.Runtime.InteropServices;
    using GUI.EventArgs;
    using GUI.Interfaces;
    using Enums;
    using Data;
    using GUI.Forms;
    using Interop;

    [ComVisible(false)]
    public interface IItemParentControl : IOutlookDialog, IRelationGridParent
    {
        Guid? ItemGuid { get; }

        bool CanAddRelation { get; }

        bool Synchronized { get; }

        OfficeVersionType OutlookVersionType { get; }

        OutlookAccess.ItemBase GetItemBase();
        IntPtr WindowHandle { get; }
        bool OnLinkWithNew(OutlookAccess.ItemBase item, LinkEventArgs args);
        void OnLinkWithChange(OutlookAccess.ItemBase item, OutlookAccess.RelationChangedEventArgs args);
        bool OnLinkWithExisting(LinkEventArgs args);
        void Update(OutlookAccess.ItemBase item);
        void ExpandOutlookTaskPanelHeight(int expansion);
    }
}
