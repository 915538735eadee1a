// Stand-in for DevExpress header buttons of groups (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton
    {
        string Caption { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        object Tag { get; set; }
    }

    /// <summary>The custom buttons of a group header.</summary>
    public class BaseButtonCollection : List<IBaseButton>
    {
        public event EventHandler CollectionChanged;
        /// <summary>
        /// Only Add, Clear and AddRange raise CollectionChanged in this stub; Remove, Insert and
        /// the indexer fall through to List and raise nothing, unlike DevExpress, whose button
        /// collection also reports removals.
        /// </summary>
        public new void Add(IBaseButton button) { base.Add(button); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public new void Clear() { base.Clear(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void AddRange(IBaseButton[] buttons) { base.AddRange(buttons); CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(IBaseButton button) { Button = button; }
        public IBaseButton Button { get; }
    }
    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);
}

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    public class ButtonImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    /// <summary>A button shown in a group's header.</summary>
    public class GroupBoxButton : ButtonPanel.IBaseButton
    {
        public GroupBoxButton() { }
        public GroupBoxButton(string caption) { Caption = caption; }
        public GroupBoxButton(string caption, bool isChecked, ButtonImageOptions imageOptions) : this(caption) { Checked = isChecked; ImageOptions = imageOptions ?? new ButtonImageOptions(); }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ButtonImageOptions ImageOptions { get; private set; } = new ButtonImageOptions();
        public DevExpress.XtraBars.Docking2010.ButtonStyle Style { get; set; }
    }
}
