/*
 * Wraps the base Pohoda settings provider so that, while PromptToSaveChanges is on, setting writes
 * are queued instead of stored. Each overridden getter first returns the latest queued value for
 * its key, and falls back to the stored one when nothing is queued. SaveChanges drains the queue
 * in order into the base SetSetting through the trigger-raising store, and ClearChanges drops all
 * pending changes or only the named ones. Names starting with "Pohoda" and ending with
 * "LastSynchronized" always bypass the queue. If PromptToSaveChanges is turned off while changes
 * are still queued, the getters ignore those changes but the changes stay queued.
 */
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Api.Pohoda;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage
{
	internal class ChangesSavePostponingPohodaSynchronizationSettingsProvider : PohodaSynchronizationSettingsProviderBase
	{
        /// <summary>
        /// This key is shared with the derived provider's setter, and the pending value under it is
        /// read back as an int.
        /// </summary>
        internal const string SYNCHRONIZATION_WEEK_INTERVAL_GLOBAL_SETTINGS_NAME = "PohodaSynchronizationWeekInterval";

        /// <summary>
        /// Both immediate writes and later saved writes use this store, while the base constructor
        /// receives the synchronization store. The constructor does not check it for null.
        /// </summary>
        private readonly jalsaRenWSManagementStore triggersRaisingItemStore;

        /// <summary>
        /// The queue is first in, first out, and may hold several entries for one name. The getters
        /// use the last entry for a name, and SaveChanges writes the entries in order, so the last
        /// one ends up stored. The field is not readonly because ClearChanges replaces it.
        /// </summary>
        private Queue<UnsavedChange> unsavedChanges = new Queue<UnsavedChange>();


        public ChangesSavePostponingPohodaSynchronizationSettingsProvider(
            SynchronizationItemStore synchronizationItemStore,
            jalsaRenWSManagementStore triggersRaisingItemStore)
            : base(synchronizationItemStore)
        {
            this.triggersRaisingItemStore = triggersRaisingItemStore;
        }


        /// <summary>
        /// This flag chooses between queuing a write and storing it at once, and it also decides
        /// whether the getters look at the queue.
        /// </summary>
        internal bool PromptToSaveChanges { get; set; }

        /// <summary>
        /// The result depends only on the queue, not on PromptToSaveChanges.
        /// </summary>
        internal bool HasUnsavedChnages
		{
			get { return !unsavedChanges.IsEmpty(); }
		}

        internal IItemStore ItemStore
		{
			get { return itemStore; }
		}


        /// <summary>
        /// The folder is a "Pohoda" subfolder of the machine-wide common application data folder.
        /// </summary>
        public override string SynchronizationFolderPath => System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Pohoda");


        public override bool IsManualSynchronization => true;  // Synchronization started from administration only

        public override bool IsBatchSynchronization => true;  // Always uses batch processing

        /// <summary>
        /// Every getter below follows the same pattern. The type of the out variable must match how
        /// the value was queued; for example, if "PohodaExecutionTimeout" had been queued as a
        /// string, the cast in TryGetUnsavedChange to int would throw InvalidCastException.
        /// </summary>
        public override string PohodaDatabaseName
        {
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaDatabaseName", out string value)
                    ? value : base.PohodaDatabaseName;
            }
        }
        
        public override string PohodaDatabaseLocation
        {
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaDatabaseLocation", out string value)
                    ? value : base.PohodaDatabaseLocation;
            }
        }
        
        public override string PohodaDatabaseLoginName
        { 
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaDatabaseLoginName", out string value)
                    ? value : base.PohodaDatabaseLoginName;
            }
        }
        
        public override string PohodaDatabasePassword
        {
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaDatabasePassword", out string value)
                    ? value : base.PohodaDatabasePassword;
            }
        }
        
        public override string PohodaUserName
        {
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaUserName", out string value)
                    ? value : base.PohodaUserName;
            }
        }
        
        public override string PohodaUserPassword
        {
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaUserPassword", out string value)
                    ? value : base.PohodaUserPassword;
            }
        }
        
        public override string PohodaExecutablePath
        {
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaExecutablePath", out string value)
                    ? value : base.PohodaExecutablePath;
            }
        }
        
        public override int ExecutionTimeout
        {
			get
			{
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaExecutionTimeout", out int value)
                    ? value : base.ExecutionTimeout;
			}
		}
        
        public override bool IsSynchronizationActive
        {
            get
            {
                // Only a pending 1 reads as true, so any other queued int reads as false.
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaSynchronizationActive", out int value)
                    ? value == 1 : base.IsSynchronizationActive;
            }
        }
        
        public override int SynchronizationInterval
        { 
            get
            {
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaSynchronizationInterval", out int value)
                    ? value : base.SynchronizationInterval;
            }
        }
        
        public override SynchronizationWeekInterval SynchronizationWeekInterval
        {
            get
            {
                // The pending int is cast to the enum without a range check, so an undefined
                // number passes through as an unnamed enum value.
                return PromptToSaveChanges && TryGetUnsavedChange(SYNCHRONIZATION_WEEK_INTERVAL_GLOBAL_SETTINGS_NAME, out int value)
                    ? (SynchronizationWeekInterval)value : base.SynchronizationWeekInterval;
            }
        }

        public override string CompanyIdentificationNumber
        {
			get
			{
                return PromptToSaveChanges && TryGetUnsavedChange("PohodaCompanyIdentificationNumber", out string value)
                    ? value : base.CompanyIdentificationNumber;
			}
		}


        public void SetSynchronizationObjectGlobalSettingValue(
			string synchronizationObjectName,
			SynchronizationObjectGlobalSettingNames settingName,
			bool export,
			object value)
        {
            base.SetSynchronizationObjectGlobalSettingValue(synchronizationObjectName, settingName, export, value);
        }

        /// <summary>
        /// Times are formatted as 24-hour HH:mm and joined with "-". For example, 22:30 and 06:00
        /// give "22:30-06:00", 08:00 with no end gives "08:00-", and two nulls give null. The write
        /// goes through the overridable SetSetting, so it may be queued.
        /// </summary>
        public void SetMaintenanceWindow(DateTime? start, DateTime? end)
        {
            string maintenanceWindow = null;

            if (start != null || end != null)
            {
                maintenanceWindow = string.Join("-", new string[] { start?.ToString("HH:mm") ?? string.Empty, end?.ToString("HH:mm") ?? string.Empty });
            }

            SetSetting("MaintenanceWindow", maintenanceWindow, itemStore: triggersRaisingItemStore);
        }

        /// <summary>
        /// This public entry point always targets the trigger-raising store.
        /// </summary>
        public void SetSetting(string name, object value, bool encrypt = false)
        {
			SetSetting(name, value, encrypt, itemStore: triggersRaisingItemStore);
        }

        protected override void SetSetting(string name, object value, bool encrypt = false, IItemStore itemStore = null)
        {
            // Don't postpone changes of global settings storing information about the status of export automation
			if (PromptToSaveChanges && !(name.StartsWith("Pohoda") && name.EndsWith("LastSynchronized")))
            {
                // Only the name, value and encrypt flag are kept, and the itemStore argument is
                // dropped. SaveChanges later uses triggersRaisingItemStore whatever store was
                // passed here.
                unsavedChanges.Enqueue(new UnsavedChange(name, value, encrypt));
            }
            else
            {
				// This is the immediate path: the write uses the store the caller passed, which
				// may be null.
				base.SetSetting(name, value, encrypt, itemStore);
			}
        }

        internal void ResetLastSynchronized(string name)
        {
            SetLastSynchronized(name, null);
        }

        internal void ResetLastSynchronized()
        {
            // The LIKE filter matches names that start with "Pohoda" and end with
            // "LastSynchronized" and have a value. These rows are written through the inherited
            // itemStore directly, not through the queue or the trigger-raising store.
            var settings = itemStore.SearchItems("Name LIKE 'Pohoda%LastSynchronized' AND Value IS NOT NULL",
				"GlobalSettings");

            if (settings.IsEmpty())
            {
                return;
            }

            foreach (var setting in settings)
            {
                // Each cleared row has its ItemVersion increased by one and its Value set to null,
                // and all the rows are then saved in a single SaveItems call.
                setting.SetInteger("ItemVersion", setting.ItemVersion + 1);
                setting.SetString("Value", null);
			}

            itemStore.SaveItems(settings);
        }

        /// <summary>
        /// The method throws whenever PromptToSaveChanges is off, even if changes are still queued
        /// from an earlier period when it was on.
        /// </summary>
        internal void SaveChanges()
        {
            if (!PromptToSaveChanges)
            {
				throw new InvalidOperationException("There are no changes to save, all changes are saved immediately");
			}

            GUI.Common.Design.DisplayWaitCursor(() =>
            {
				while (unsavedChanges.Count > 0)
				{
					// Each change is removed before it is written. If that write throws, the
					// failed change is already gone and the changes after it stay queued.
					UnsavedChange setting = unsavedChanges.Dequeue();

                    // We could perform the ItemStore.SaveItems call each time the IPohodaSettingsProvider.SetSetting
				    // is called, but then only IItemStore.SaveItems would be used instead.
				    // Using SetSetting instead leads to a reuse of the same connection
				    // and disposal of the unsaved changes in case of an error.
					base.SetSetting(setting.Name, setting.Value, setting.Encrypt,
						itemStore: triggersRaisingItemStore);
				}
			} );
		}

		/// <summary>
		/// When the queue is empty, the method returns at once. When settingNames is empty, it
		/// clears the whole queue.
		/// </summary>
		internal void ClearChanges(string[] settingNames = null)
		{
            if (unsavedChanges.IsEmpty())
            {
				return;
			}

			if (settingNames.IsEmpty())
			{
				unsavedChanges.Clear();
				return;
			}

			// The remaining entries keep their order. For example, a queue of [A, B, A] filtered
			// with {A} becomes [B].
			unsavedChanges = new Queue<UnsavedChange>(unsavedChanges
                .Where(x => !settingNames.Contains(x.Name)));
		}

		/// <summary>
		/// For example, a queue holding Timeout=30 and then Timeout=60 yields 60 and true. A name
		/// that is not queued yields default(T) and false.
		/// </summary>
		protected bool TryGetUnsavedChange<T>(string settingName, out T value)
        {
			if (!unsavedChanges.Any(x => x.Name == settingName))
			{
                value = default;

                return false;
			}

			// Returns the last change but it should be the only one except if a setting
			// was overriden in a service
			value = (T)unsavedChanges.Last(x => x.Name == settingName).Value;

            return true;
        }


		/// <summary>
		/// This is an immutable record of one pending write, replayed by SaveChanges with the same
		/// encrypt flag.
		/// </summary>
		private class UnsavedChange
		{
			public UnsavedChange(string name, object value, bool encrypt)
			{
				Name = name;
				Value = value;
				Encrypt = encrypt;
			}


			internal string Name { get; }

			internal object Value { get; }

			internal bool Encrypt { get; }
		}
	}
}
