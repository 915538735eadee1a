// Stand-in for DevExpress XtraEditors.Container (not the real library): plain WinForms written from what this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Container
{
    /// <summary>A control that shows values with in-place editors made from repository items.</summary>
    public class EditorContainer : UserControl, ISupportInitialize
    {
        EditorContainerHelper helper;
        public EditorContainer() { }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public PersistentRepository ExternalRepository { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        /// <summary>
        /// Only stored in this stub; nothing here shows tooltips, whereas DevExpress uses this
        /// controller for the hints of in-place editors.
        /// </summary>
        public ToolTipController ToolTipController { get; set; }
        public Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public EditorContainerHelper EditorHelper => helper ?? (helper = CreateHelper());
        protected virtual EditorContainerHelper CreateHelper() => new EditorContainerHelper(this);
        public bool IsInitializing { get; private set; }
        public virtual void BeginInit() => IsInitializing = true;
        public virtual void EndInit() => IsInitializing = false;
    }

    /// <summary>Makes and keeps one editor per repository item.</summary>
    public class EditorContainerHelper : IDisposable
    {
        readonly Dictionary<RepositoryItem, BaseEdit> editors = new Dictionary<RepositoryItem, BaseEdit>();
        public EditorContainerHelper(EditorContainer owner) { Owner = owner; }
        public EditorContainer Owner { get; }
        public ICollection<BaseEdit> Editors => editors.Values;
        public virtual BaseEdit GetEditor(RepositoryItem item)
        {
            if (item == null) return null;
            if (!editors.TryGetValue(item, out var edit)) editors[item] = edit = item.CreateEditor();
            return edit;
        }
        public virtual void Dispose() { foreach (var e in editors.Values) e?.Dispose(); editors.Clear(); }
    }
}
