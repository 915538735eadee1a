// Stand-in for the Outlook interop assembly and host (not the real library): explorers, inspectors and the
// selection of the in-memory Outlook, written from what this project calls. There are no real windows: a
// host (or test) opens explorers and inspectors, which raise the events the add-in subscribes to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace Microsoft.Office.Interop.Outlook
{
    public class Explorers : IEnumerable<Explorer>, ExplorersEvents_Event
    {
        private readonly List<Explorer> explorers = new List<Explorer>();

        internal Explorers(Application application) => Application = application;

        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

        public Application Application { get; }
        public OlObjectClass Class => OlObjectClass.olExplorers;
        public int Count => explorers.Count;
        public Explorer this[object index] => explorers[Convert.ToInt32(index) - 1];
        internal Explorer Active { get; set; }

        public Explorer Add(object Folder, OlFolderDisplayMode DisplayMode = OlFolderDisplayMode.olFolderDisplayNormal)
        {
            // DisplayMode is ignored and the explorer is not shown until Display or Activate is
            // called; Outlook uses DisplayMode to decide whether the navigation pane is shown.
            var explorer = new Explorer(Application, (MAPIFolder)Folder);
            explorers.Add(explorer);
            NewExplorer?.Invoke(explorer);
            return explorer;
        }

        internal void Closed(Explorer explorer)
        {
            explorers.Remove(explorer);
            if (Active == explorer)
                Active = explorers.LastOrDefault();
        }

        public IEnumerator<Explorer> GetEnumerator() => explorers.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class _Explorer
    {
        private MAPIFolder currentFolder;
        private readonly List<object> selected = new List<object>();
        private ExplorerEvents_10_CloseEventHandler close10;
        private ExplorerEvents_CloseEventHandler close;
        private ExplorerEvents_10_ActivateEventHandler activate;

        internal _Explorer(Application application, MAPIFolder folder)
        {
            Application = application;
            currentFolder = folder;
            CommandBars = new Microsoft.Office.Core.CommandBars();
        }

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        public event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;
        public event ExplorerEvents_10_DeactivateEventHandler Deactivate;

        protected event ExplorerEvents_10_CloseEventHandler Close10 { add => close10 += value; remove => close10 -= value; }
        protected event ExplorerEvents_CloseEventHandler CloseOld { add => close += value; remove => close -= value; }
        protected event ExplorerEvents_10_ActivateEventHandler Activate10 { add => activate += value; remove => activate -= value; }

        public Application Application { get; }
        public OlObjectClass Class => OlObjectClass.olExplorer;
        public Microsoft.Office.Core.CommandBars CommandBars { get; }
        public string Caption => currentFolder == null ? "Outlook" : currentFolder.Name + " - Outlook";
        /// <summary>
        /// WindowState, Left, Top, Width and Height are plain stored values in this stub, so
        /// setting them moves or resizes nothing, unlike Outlook, where they change the explorer
        /// window.
        /// </summary>
        public OlWindowState WindowState { get; set; } = OlWindowState.olMaximized;

        /// <summary>The reply being written in the reading pane (none: replies open in their own inspector here).</summary>
        public object ActiveInlineResponse => null;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; } = 1024;
        public int Height { get; set; } = 768;

        public MAPIFolder CurrentFolder
        {
            get => currentFolder;
            set
            {
                bool cancel = false;
                BeforeFolderSwitch?.Invoke(value, ref cancel);
                if (cancel)
                    return;
                currentFolder = value;
                selected.Clear();
                FolderSwitch?.Invoke();
                SelectionChange?.Invoke();
            }
        }

        public Selection Selection => new Selection(this, selected.Where(i => !(i is ItemCore c) || c.ParentFolder != null));

        /// <summary>Selects the given items (as the user would in the item list).</summary>
        public void Select(params object[] items)
        {
            selected.Clear();
            selected.AddRange(items);
            SelectionChange?.Invoke();
        }

        public void ClearSelection() => Select();

        public void Display() => Activate();

        public void Activate()
        {
            var previous = Application.Explorers.Active;
            if (previous != null && previous != this)
                ((_Explorer)previous).Deactivate?.Invoke();
            Application.Explorers.Active = (Explorer)this;
            activate?.Invoke();
        }

        public void Close()
        {
            close10?.Invoke();
            close?.Invoke();
            Application.Explorers.Closed((Explorer)this);
        }
    }

    public class Explorer : _Explorer, ExplorerEvents_10_Event, ExplorerEvents_Event, System.Windows.Forms.IWin32Window
    {
        /// <summary>The window the host shows this explorer in (zero until the host has one).</summary>
        public IntPtr Handle { get; set; }

        private ExplorerEvents_SelectionChangeEventHandler selectionChangeOld;
        private ExplorerEvents_FolderSwitchEventHandler folderSwitchOld;

        internal Explorer(Application application, MAPIFolder folder) : base(application, folder)
        {
            SelectionChange += () => selectionChangeOld?.Invoke();
            FolderSwitch += () => folderSwitchOld?.Invoke();
        }

        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add => Close10 += value; remove => Close10 -= value; }
        event ExplorerEvents_10_ActivateEventHandler ExplorerEvents_10_Event.Activate { add => Activate10 += value; remove => Activate10 -= value; }
        event ExplorerEvents_SelectionChangeEventHandler ExplorerEvents_Event.SelectionChange { add => selectionChangeOld += value; remove => selectionChangeOld -= value; }
        event ExplorerEvents_FolderSwitchEventHandler ExplorerEvents_Event.FolderSwitch { add => folderSwitchOld += value; remove => folderSwitchOld -= value; }
        event ExplorerEvents_CloseEventHandler ExplorerEvents_Event.Close { add => CloseOld += value; remove => CloseOld -= value; }
    }

    public class Selection : IEnumerable
    {
        private readonly List<object> items;

        internal Selection(object parent, IEnumerable<object> items)
        {
            Parent = parent;
            this.items = items.ToList();
        }

        public object Parent { get; }
        public OlObjectClass Class => OlObjectClass.olSelection;
        public int Count => items.Count;
        public object this[object index] => items[Convert.ToInt32(index) - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Inspectors : IEnumerable<Inspector>, InspectorsEvents_Event
    {
        private readonly List<Inspector> inspectors = new List<Inspector>();

        internal Inspectors(Application application) => Application = application;

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        public Application Application { get; }
        public OlObjectClass Class => OlObjectClass.olInspectors;
        public int Count => inspectors.Count;
        public Inspector this[object index] => inspectors[Convert.ToInt32(index) - 1];
        internal Inspector Active { get; set; }

        public Inspector Add(object Item) => ((ItemCore)Item).GetInspector;

        internal void Opened(Inspector inspector)
        {
            if (inspectors.Contains(inspector))
                return;
            inspectors.Add(inspector);
            NewInspector?.Invoke(inspector);
        }

        internal void Closed(Inspector inspector)
        {
            inspectors.Remove(inspector);
            if (Active == inspector)
                Active = inspectors.LastOrDefault();
        }

        public IEnumerator<Inspector> GetEnumerator() => inspectors.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class _Inspector
    {
        private readonly ItemCore item;
        private InspectorEvents_10_CloseEventHandler close10;
        private InspectorEvents_CloseEventHandler close;
        private InspectorEvents_10_ActivateEventHandler activate10;
        private InspectorEvents_ActivateEventHandler activate;

        internal _Inspector(Application application, ItemCore item)
        {
            Application = application;
            this.item = item;
            CommandBars = new Microsoft.Office.Core.CommandBars();
        }

        public event InspectorEvents_10_DeactivateEventHandler Deactivate;

        protected event InspectorEvents_10_CloseEventHandler Close10 { add => close10 += value; remove => close10 -= value; }
        protected event InspectorEvents_CloseEventHandler CloseOld { add => close += value; remove => close -= value; }
        protected event InspectorEvents_10_ActivateEventHandler Activate10 { add => activate10 += value; remove => activate10 -= value; }
        protected event InspectorEvents_ActivateEventHandler ActivateOld { add => activate += value; remove => activate -= value; }

        public Application Application { get; }
        public OlObjectClass Class => OlObjectClass.olInspector;
        public object CurrentItem => item;
        public Microsoft.Office.Core.CommandBars CommandBars { get; }
        public string Caption => (string.IsNullOrEmpty(item.Subject) ? "Untitled" : item.Subject) + " - " + item.Class.ToString().Substring(2);
        /// <summary>
        /// Stored only: setting WindowState changes no window here, while in Outlook it maximizes,
        /// minimizes or restores the inspector.
        /// </summary>
        public OlWindowState WindowState { get; set; } = OlWindowState.olNormalWindow;
        public bool IsVisible { get; private set; }

        /// <summary>
        /// Modal is ignored and Display returns at once, whereas Outlook shows the inspector
        /// modally and blocks until it closes when Modal is true.
        /// </summary>
        public void Display(object Modal = null)
        {
            IsVisible = true;
            Application?.Inspectors.Opened((Inspector)this);
            Activate();
        }

        public void Activate()
        {
            var previous = Application?.Inspectors.Active;
            if (previous != null && previous != this)
                ((_Inspector)previous).Deactivate?.Invoke();
            if (Application != null)
                Application.Inspectors.Active = (Inspector)this;
            activate10?.Invoke();
            activate?.Invoke();
        }

        /// <summary>
        /// SaveMode is passed on to the item, which closes this inspector through OnClosed. Close
        /// events reach subscribers only by that route, so an inspector whose item is closed some
        /// other way stays listed here.
        /// </summary>
        public void Close(OlInspectorClose SaveMode) => item.Close(SaveMode);

        internal void OnClosed()
        {
            IsVisible = false;
            close10?.Invoke();
            close?.Invoke();
            Application?.Inspectors.Closed((Inspector)this);
        }
    }

    public class Inspector : _Inspector, InspectorEvents_10_Event, InspectorEvents_Event
    {
        internal Inspector(Application application, ItemCore item) : base(application, item) { }

        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close { add => Close10 += value; remove => Close10 -= value; }
        event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate { add => Activate10 += value; remove => Activate10 -= value; }
        event InspectorEvents_CloseEventHandler InspectorEvents_Event.Close { add => CloseOld += value; remove => CloseOld -= value; }
        event InspectorEvents_ActivateEventHandler InspectorEvents_Event.Activate { add => ActivateOld += value; remove => ActivateOld -= value; }
    }
}
