/*
 * Layout splitter that is collapsible and inverted by default and saves its position and collapsed
 * state as per-user registry settings. InitPersistState subscribes to a PersistWindowState's
 * restore and store events once, and a second call throws. UnsubscribePersistStateEvents removes
 * the handlers but leaves PersistStateInitialized set. Both handlers build their value names from
 * RegistryName and throw when it is empty, so it must be set before the state is restored or
 * stored.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Base
{
    public class jalsaRenSplitterItem : SplitterItem, IPersistStateControl
    {
        [Category("Registry name of splitter")]
        [Description("Registry name of splitter")]
        [DefaultValue(null)]
        public virtual string RegistryName { get; set; }

        public jalsaRenSplitterItem() : this(null)
        {
        }

        public jalsaRenSplitterItem(LayoutControlGroup parent) : base(parent)
        {
            IsCollapsible = DefaultBoolean.True;
            Inverted = true;
        }

        #region IPersistStateControl

        /// <summary>
        /// Set by InitPersistState and never reset, even after unsubscribing.
        /// </summary>
        public bool PersistStateInitialized { get; private set; }

        /// <summary>
        /// Initialize restoring and storing of window state.
        /// </summary>
        /// <param name="state">Persist state of object.</param>
        public void InitPersistState(PersistWindowState state)
        {
            if (PersistStateInitialized)
            {
                throw new InvalidOperationException("Persist state already initialized");
            }

            state.WindowStateRestored += LoadWindowState;
            state.WindowStateStored += SaveWindowState;

            PersistStateInitialized = true;
        }

        /// <summary>
        /// Unsubscribe restoring and storing events.
        /// </summary>
        /// <param name="state">Persist state of object.</param>
        public void UnsubscribePersistStateEvents(PersistWindowState state)
        {
            state.WindowStateRestored -= LoadWindowState;
            state.WindowStateStored -= SaveWindowState;
        }

        #endregion IPersistStateControl

        private string SplitterPositionKeyName
        {
            get
            {
                // With RegistryName "Main" this yields "Main_SplitterPosition"; the collapsed name
                // below yields "Main_Collapsed".
                return RegistryName + "_SplitterPosition";
            }
        }

        private string CollapsedPositionKeyName
        {
            get
            {
                return RegistryName + "_Collapsed";
            }
        }

        #region Store

        private void LoadWindowState(object sender, String key)
        {
            if (String.IsNullOrEmpty(RegistryName))
            {
                throw new InvalidOperationException("RegistryName cannot be empty");
            }

            // Position is changed only when the value exists; the current X for a vertical
            // splitter, otherwise Y, is passed as the default.
            if (RegistrySettings.IsUserSetting(key, SplitterPositionKeyName))
            {
                int position = RegistrySettings.GetDWordUserSetting(SplitterPositionKeyName, IsVertical ? X : Y, key);
                Position = position;
            }

            if (RegistrySettings.IsUserSetting(key, CollapsedPositionKeyName))
            {
                // Stored as a DWORD of 1 or 0; any value other than 1 reads as expanded.
                IsCollapsed = RegistrySettings.GetDWordUserSetting(CollapsedPositionKeyName, 0, key) == 1;
            }
        }

        private void SaveWindowState(object sender, String key)
        {
            if (String.IsNullOrEmpty(RegistryName))
            {
                throw new InvalidOperationException("RegistryName cannot be empty");
            }

            // Saves the location's X or Y by the same IsVertical rule used when loading, and the
            // collapsed flag as 1 or 0.
            RegistrySettings.SaveUserSetting(SplitterPositionKeyName, IsVertical ? this.Location.X : this.Location.Y, key);
            RegistrySettings.SaveUserSetting(CollapsedPositionKeyName, IsCollapsed ? 1 : 0, key);
        }

        #endregion Store
    }
}
