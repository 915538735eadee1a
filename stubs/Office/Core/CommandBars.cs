// Stand-in for the Office core interop library (Microsoft.Office.Core; not the real library): in-memory command
// bars written from what this project calls. Bars hold controls that can be added, found by id or tag,
// changed, clicked (Execute) and deleted; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlCustom = 0, msoControlButton = 1, msoControlEdit = 2, msoControlDropdown = 3, msoControlComboBox = 4, msoControlPopup = 10 }

    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }

    [Flags]
    public enum MsoBarProtection { msoBarNoProtection = 0, msoBarNoCustomize = 1, msoBarNoResize = 2, msoBarNoMove = 4, msoBarNoChangeVisible = 8, msoBarNoChangeDock = 16 }

    public enum MsoButtonState { msoButtonUp = 0, msoButtonDown = -1, msoButtonMixed = 2 }

    public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);
    public delegate void _CommandBarComboBoxEvents_ChangeEventHandler(CommandBarComboBox Ctrl);
    public delegate void _CommandBarsEvents_OnUpdateEventHandler();

    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        public int Count => bars.Count;

        /// <summary>By 1-based position or by name.</summary>
        public CommandBar this[object index] => index is string name ? bars.FirstOrDefault(b => b.Name == name) : bars[Convert.ToInt32(index) - 1];

        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            var bar = new CommandBar(this, Name as string ?? "Custom " + (bars.Count + 1))
            {
                Position = Position is MsoBarPosition p ? p : MsoBarPosition.msoBarTop
            };
            bars.Add(bar);
            return bar;
        }

        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null)
            => bars.Select(b => b.FindControl(Type, Id, Tag, Visible, true)).FirstOrDefault(c => c != null);

        internal void Remove(CommandBar bar) => bars.Remove(bar);

        /// <summary>Raised when the bars change (Outlook 2007 rebuilds its context menu then).</summary>
        public event _CommandBarsEvents_OnUpdateEventHandler OnUpdate;

        /// <summary>Raises OnUpdate, as the host does after it changed the bars.</summary>
        public void Update() => OnUpdate?.Invoke();

        public IEnumerator GetEnumerator() => bars.ToList().GetEnumerator();
    }

    public class CommandBar
    {
        private readonly CommandBars parent;

        internal CommandBar(CommandBars parent, string name)
        {
            this.parent = parent;
            Name = name;
            Controls = new CommandBarControls(this);
        }

        public string Name { get; set; }
        public CommandBarControls Controls { get; }
        public MsoBarPosition Position { get; set; }
        /// <summary>
        /// Protection is only stored and blocks nothing here, unlike Office, which stops users from
        /// moving, resizing or customizing a protected bar.
        /// </summary>
        public MsoBarProtection Protection { get; set; }
        public int RowIndex { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        /// <summary>
        /// Every bar starts visible here, including one made by Add, whereas Office creates a new
        /// bar hidden until Visible is set to true.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;

        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null)
        {
            IEnumerable<CommandBarControl> controls = Controls.Cast<CommandBarControl>();
            if (Recursive is bool r && r)
                controls = Flatten(controls);
            return controls.FirstOrDefault(c =>
                (!(Type is MsoControlType t) || c.Type == t)
                && (!(Id is int id) || c.Id == id)
                && (!(Tag is string tag) || c.Tag == tag)
                && (!(Visible is bool v) || !v || c.Visible));
        }

        private static IEnumerable<CommandBarControl> Flatten(IEnumerable<CommandBarControl> controls)
            => controls.SelectMany(c => new[] { c }.Concat(c is CommandBarPopup p ? Flatten(p.Controls.Cast<CommandBarControl>()) : Enumerable.Empty<CommandBarControl>()));

        public void Delete() => parent?.Remove(this);
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        internal CommandBarControls(object parent) => Parent = parent;

        public object Parent { get; }
        public int Count => controls.Count;
        /// <summary>
        /// A caption that no control has gives null here, where Office raises an error for an
        /// unknown index.
        /// </summary>
        public CommandBarControl this[object index] => index is string caption ? controls.FirstOrDefault(c => c.Caption == caption) : controls[Convert.ToInt32(index) - 1];

        /// <summary>Adds a control of the type; Before is a 1-based position.</summary>
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            var type = Type is MsoControlType t ? t : MsoControlType.msoControlButton;
            CommandBarControl control;
            switch (type)
            {
                case MsoControlType.msoControlPopup: control = new CommandBarPopup(this); break;
                case MsoControlType.msoControlComboBox:
                case MsoControlType.msoControlDropdown:
                case MsoControlType.msoControlEdit: control = new CommandBarComboBox(this, type); break;
                default: control = new CommandBarButton(this); break;
            }
            control.Id = Id is int id ? id : 1;
            control.Parameter = Parameter as string;
            if (Before is int before && before >= 1 && before <= controls.Count)
                controls.Insert(before - 1, control);
            else
                controls.Add(control);
            return control;
        }

        internal int IndexOf(CommandBarControl control) => controls.IndexOf(control) + 1;

        internal void Remove(CommandBarControl control) => controls.Remove(control);

        public IEnumerator GetEnumerator() => controls.ToList().GetEnumerator();
    }

    public class CommandBarControl
    {
        private readonly CommandBarControls owner;

        internal CommandBarControl(CommandBarControls owner, MsoControlType type)
        {
            this.owner = owner;
            Type = type;
        }

        public MsoControlType Type { get; }
        public int Id { get; internal set; }
        public int Index => owner.IndexOf(this);
        public object Parent => owner.Parent;
        public string Caption { get; set; }
        public string Tag { get; set; }
        public string TooltipText { get; set; }
        public string Parameter { get; set; }
        public string DescriptionText { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }

        public void Delete(object Temporary = null) => owner.Remove(this);

        public virtual void Execute() { }
    }

    public class CommandBarButton : CommandBarControl
    {
        internal CommandBarButton(CommandBarControls owner) : base(owner, MsoControlType.msoControlButton) { }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public MsoButtonState State { get; set; }
        public MsoButtonStyle Style { get; set; }
        public int FaceId { get; set; }
        public stdole.IPictureDisp Picture { get; set; }
        public stdole.IPictureDisp Mask { get; set; }

        /// <summary>Clicks the button.</summary>
        public override void Execute()
        {
            if (!Enabled)
                return;
            bool cancelDefault = false;
            // A CancelDefault set by a handler is dropped, as no built-in action follows the click
            // here, while Office skips a built-in control's own action when it is set.
            Click?.Invoke(this, ref cancelDefault);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        internal CommandBarPopup(CommandBarControls owner) : base(owner, MsoControlType.msoControlPopup)
        {
            CommandBar = new CommandBar(null, "Popup");
            Controls = CommandBar.Controls;
        }

        /// <summary>The bar of the popup's own controls (the same controls as Controls).</summary>
        public CommandBar CommandBar { get; }

        public CommandBarControls Controls { get; }
    }

    public class CommandBarComboBox : CommandBarControl
    {
        private readonly List<string> items = new List<string>();
        private string text;

        internal CommandBarComboBox(CommandBarControls owner, MsoControlType type) : base(owner, type) { }

        public event _CommandBarComboBoxEvents_ChangeEventHandler Change;

        public int ListCount => items.Count;
        public int ListIndex { get => items.IndexOf(text) + 1; set => text = value >= 1 && value <= items.Count ? items[value - 1] : null; }
        public string Text { get => text; set => text = value; }

        /// <summary>
        /// Index is ignored and the item always goes to the end of the list, unlike Office, which
        /// inserts it at that 1-based position.
        /// </summary>
        public void AddItem(string Text, object Index = null) => items.Add(Text);

        public void Clear() => items.Clear();

        public string get_List(int Index) => items[Index - 1];

        /// <summary>Commits the text, as pressing Enter does.</summary>
        public override void Execute()
        {
            if (Enabled)
                Change?.Invoke(this);
        }
    }
}
