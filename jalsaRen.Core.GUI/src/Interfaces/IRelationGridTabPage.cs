/*
 * A printable relation tab page that signals when its record count changes.
 */
using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface IRelationGridTabPage : IPrintableTabPage
    {
        event EventHandler RecordsCountChanged;
    }
}
