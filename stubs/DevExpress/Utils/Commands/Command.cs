// Stand-in for DevExpress Utils.Commands (not the real library): plain .NET written from what this project calls.
using System;
using DevExpress.Utils.Menu;

namespace DevExpress.Utils.Commands
{
    /// <summary>The enabled/checked/visible state a command gives its UI element.</summary>
    public interface ICommandUIState
    {
        bool Enabled { get; set; }
        bool Visible { get; set; }
        bool Checked { get; set; }
        object EditValue { get; set; }
    }

    public class DefaultCommandUIState : ICommandUIState
    {
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Checked { get; set; }
        public object EditValue { get; set; }
    }

    public enum CommandSourceType { Unknown, Menu, Keyboard, Mouse }

    /// <summary>An action with a UI state: Execute updates the state and runs it when enabled.</summary>
    public abstract class Command
    {
        public virtual string MenuCaption => GetType().Name;
        public virtual string Description => "";
        public CommandSourceType CommandSourceType { get; set; }
        public virtual ICommandUIState CreateDefaultCommandUIState() => new DefaultCommandUIState();
        public virtual void UpdateUIState(ICommandUIState state) { }
        public abstract void ForceExecute(ICommandUIState state);
        public virtual bool CanExecute() { var s = CreateDefaultCommandUIState(); UpdateUIState(s); return s.Enabled && s.Visible; }
        public virtual void Execute()
        {
            var state = CreateDefaultCommandUIState();
            UpdateUIState(state);
            if (state.Enabled && state.Visible) ForceExecute(state);
        }
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>Makes a menu item that runs a command.</summary>
    public abstract class DXMenuItemCommandAdapter<T> where T : struct
    {
        public abstract DXMenuItem CreateMenuItem(DXMenuItemPriority priority);
    }
}

namespace DevExpress.Utils
{
    public enum SvgImageColorizationMode { Default, None, CommonPalette, Full }
}
