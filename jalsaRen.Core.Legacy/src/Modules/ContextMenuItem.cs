/*
 * Menu entry with a display text and an icon that raises Click with an item's ID and its folder ID
 * when OnClick is called.
 */
using System;
using System.Drawing;

namespace jalsaRen.Core.Modules
{
  public class ItemEventArgs : EventArgs
  {
    public string ItemID; // id of itam produced the event

    public string ParentID; // foldre id of item produced the event

    public ItemEventArgs() { }
  }

  public class ContextMenuItem
  {
    public delegate void ItemEventHandler(object sender, ItemEventArgs e);
    public event ItemEventHandler Click;
    private string _DisplayText;
    private Icon _MenuIcon;

    public string DisplayText
    {
      get { return _DisplayText; }
      set { _DisplayText = value; }
    }

    public Icon MenuIcon
    {
      get { return _MenuIcon; }
      set { _MenuIcon = value; }
    }

    public ContextMenuItem(string displayText)
    {
      DisplayText = displayText;
    }

    public void OnClick(ItemEventArgs e)
    {
      // With no subscribers, OnClick does nothing.
      if (Click != null)
      {
        Click(this, e);
      }
    }
  }
}
