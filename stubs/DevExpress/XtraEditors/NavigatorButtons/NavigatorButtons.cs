// Stand-in for DevExpress navigator buttons (not the real library): plain WinForms written from what this project calls.
// A navigator shows one plain button per button helper; a click runs the helper's action on the navigated control.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.NavigatorButtons
{
    using DevExpress.XtraEditors;
    /// <summary>A control that the standard navigator buttons move through.</summary>
    public interface INavigatableControl
    {
        bool IsActionEnabled(NavigatorButtonType type);
        void DoAction(NavigatorButtonType type);
    }

    /// <summary>One navigator button: its kind, visibility, hint and action.</summary>
    public class NavigatorButtonHelper
    {
        public NavigatorButtonHelper(NavigatorButtonsBase buttons) { Buttons = buttons; }
        public NavigatorButtonsBase Buttons { get; }
        public virtual NavigatorButtonType ButtonType => NavigatorButtonType.Custom;
        public virtual bool Enabled => Buttons.Owner?.NavigatableControl?.IsActionEnabled(ButtonType) ?? true;
        public bool Visible { get; set; } = true;
        public string Hint { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        internal void Click() => DoDataClick();
        protected virtual void DoDataClick() => Buttons.Owner?.NavigatableControl?.DoAction(ButtonType);
    }
    public class ControlNavigatorButtonHelperBase : NavigatorButtonHelper { public ControlNavigatorButtonHelperBase(NavigatorButtonsBase buttons) : base(buttons) { } }

    public class StandardButtonHelper : ControlNavigatorButtonHelperBase
    {
        readonly NavigatorButtonType type;
        /// <summary>
        /// The hint is the enum name, such as PrevPage, rather than the localized caption, such as
        /// "Previous Page", that DevExpress shows.
        /// </summary>
        internal StandardButtonHelper(NavigatorButtonsBase buttons, NavigatorButtonType type) : base(buttons) { this.type = type; Hint = type.ToString(); }
        public override NavigatorButtonType ButtonType => type;
    }

    public class ControlNavigatorButtonCollection : NavigatorButtonCollectionBase
    {
        public ControlNavigatorButtonCollection(NavigatorButtonsBase buttons) : base(buttons) { }
        protected override void CreateButtons(NavigatorButtonsBase buttons)
        {
            foreach (NavigatorButtonType t in new[] { NavigatorButtonType.First, NavigatorButtonType.PrevPage, NavigatorButtonType.Prev, NavigatorButtonType.Next, NavigatorButtonType.NextPage, NavigatorButtonType.Last,
                NavigatorButtonType.Append, NavigatorButtonType.Remove, NavigatorButtonType.Edit, NavigatorButtonType.EndEdit, NavigatorButtonType.CancelEdit })
                AddButton(new StandardButtonHelper(buttons, t));
        }
    }

}

namespace DevExpress.XtraEditors
{
    using System.Collections.Generic;
    using DevExpress.XtraEditors.NavigatorButtons;

    public interface INavigatorOwner
    {
        INavigatableControl NavigatableControl { get; }
        void Refresh();
    }

    public class NavigatorButtonCollectionBase : List<NavigatorButtonHelper>
    {
        public NavigatorButtonCollectionBase(NavigatorButtonsBase buttons) { CreateButtons(buttons); }
        protected virtual void CreateButtons(NavigatorButtonsBase buttons) { }
        protected void AddButton(NavigatorButtonHelper button) => Add(button);
        public NavigatorButtonHelper this[NavigatorButtonType type] => Find(b => b.ButtonType == type);
    }

    /// <summary>The buttons of a navigator.</summary>
    public class NavigatorButtonsBase
    {
        NavigatorButtonCollectionBase collection;
        public NavigatorButtonsBase(INavigatorOwner owner) { Owner = owner; }
        public INavigatorOwner Owner { get; }
        public NavigatorButtonCollectionBase ButtonCollection => collection ?? (collection = CreateNavigatorButtonCollection());
        protected virtual NavigatorButtonCollectionBase CreateNavigatorButtonCollection() => new ControlNavigatorButtonCollection(this);
        NavigatorButtonHelper Get(NavigatorButtonType t) => ButtonCollection[t] ?? new StandardButtonHelper(this, t);
        public NavigatorButtonHelper First => Get(NavigatorButtonType.First);
        public NavigatorButtonHelper PrevPage => Get(NavigatorButtonType.PrevPage);
        public NavigatorButtonHelper Prev => Get(NavigatorButtonType.Prev);
        public NavigatorButtonHelper Next => Get(NavigatorButtonType.Next);
        public NavigatorButtonHelper NextPage => Get(NavigatorButtonType.NextPage);
        public NavigatorButtonHelper Last => Get(NavigatorButtonType.Last);
        public NavigatorButtonHelper Append => Get(NavigatorButtonType.Append);
        public NavigatorButtonHelper Remove => Get(NavigatorButtonType.Remove);
        public NavigatorButtonHelper Edit => Get(NavigatorButtonType.Edit);
        public NavigatorButtonHelper EndEdit => Get(NavigatorButtonType.EndEdit);
        public NavigatorButtonHelper CancelEdit => Get(NavigatorButtonType.CancelEdit);
        public object ImageList { get; set; }
    }
    public class ControlNavigatorButtons : NavigatorButtonsBase { public ControlNavigatorButtons(INavigatorOwner owner) : base(owner) { } }
}
