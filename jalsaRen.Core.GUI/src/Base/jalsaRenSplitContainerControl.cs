using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Interfaces;
using System;
using System.ComponentModel;
using SplitterCollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel;
namespace jalsaRen.Core.GUI.Base {
    /// <summary>
    /// Represents a container with sliding panels that can be collapsed/expanded by the splitter's clicks or dragging.
    /// </summary>
    public class jalsaRenSplitContainerControl : jalsaRen.Core.GUI.Common.Editors.SplitContainerControl, IPersistStateControl {
        #region Private Members

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="jalsaRenSplitContainerControl"/> class.
        /// </summary>
        public jalsaRenSplitContainerControl() {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Registry name of splitter.
        /// </summary>
        /// <value>The name of the registry.</value>        
        [Category("Registry name of splitter")]
        [Description("Registry name of splitter")]
        [DefaultValue(null)]
        public string RegistryName {
            get;
            set;
        }

        /// <summary>
        /// Key names are formed by appending a fixed suffix to RegistryName, so two splitters that
        /// share a RegistryName under the same key overwrite each other's position and collapsed
        /// state.
        /// </summary>
        private string SplitterPositionKeyName {
            get {
                return RegistryName + "_SplitterPosition";
            }
        }

        private string SplitterCollapsedKeyName {
            get {
                return RegistryName + "_Collapsed";
            }
        }

        #endregion

        #region IPersistStateControl interface implementation

        /// <summary>
        /// Set up Persist state event handlers
        /// </summary>
        /// <param name="state"></param>
        public void InitPersistState(PersistWindowState state) {
            // Both handlers are added on every call, so calling this twice with the same state
            // object loads and saves twice.
            state.WindowStateRestoring += new PersistWindowState.WindowStateDelegate(LoadWindowState);
            state.WindowStateStored += new PersistWindowState.WindowStateDelegate(SaveWindowState);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Restores only the values that were actually saved earlier; a missing setting leaves the
        /// current designer value in place instead of applying the fallback default.
        /// </summary>
        private void LoadWindowState(object sender, string key) {

            // Without a RegistryName the key names would be just the suffixes, which several
            // controls could share, so the load is refused with an exception.
            if (string.IsNullOrEmpty(this.RegistryName)) {
                throw new InvalidOperationException("RegistryName cannot be empty");
            }

            if (RegistrySettings.IsUserSetting(key, this.SplitterPositionKeyName))
                this.SplitterPosition = RegistrySettings.GetDWordUserSetting(this.SplitterPositionKeyName, 100, key);
            if (RegistrySettings.IsUserSetting(key, this.SplitterCollapsedKeyName))
                this.Collapsed = RegistrySettings.GetDWordUserSetting(this.SplitterCollapsedKeyName, 0, key) == 1;
        }

        private void SaveWindowState(object sender, string key) {

            // Saving has the same RegistryName precondition as loading, so a missing name fails
            // when the state is stored instead of writing under bare suffix keys.
            if (string.IsNullOrEmpty(this.RegistryName)) {
                throw new InvalidOperationException("RegistryName cannot be empty");
            }

            RegistrySettings.SaveUserSetting(this.SplitterPositionKeyName, this.SplitterPosition, key);
            RegistrySettings.SaveUserSetting(this.SplitterCollapsedKeyName, this.Collapsed ? 1 : 0, key);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #endregion
    }
}
