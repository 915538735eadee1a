/*
 * Adds internal setters to the Pohoda connection and scheduling settings used by the
 * administration page. Each getter returns the parent's overridden value, which is the latest
 * queued unsaved value when PromptToSaveChanges is on. Each setter calls the parent's public
 * SetSetting, which uses the trigger-raising store and either queues the change or writes it
 * immediately. Because these members hide the parent's members with new, code that holds the
 * object through a parent-typed reference sees only the read-only getters.
 */
using jalsaRen.Core.Api.Pohoda;
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage
{
	internal sealed class AdministrationInterfacePohodaSettingsProvider : ChangesSavePostponingPohodaSynchronizationSettingsProvider
	{
		public AdministrationInterfacePohodaSettingsProvider(
			SynchronizationItemStore synchronizationItemStore,
			jalsaRenWSManagementStore triggersRaisingItemStore)
			: base(synchronizationItemStore, triggersRaisingItemStore)
		{ }


		internal new string PohodaDatabaseName
		{
			get => base.PohodaDatabaseName;
			set => SetSetting("PohodaDatabaseName", value);
		}

        internal new string PohodaDatabaseLocation
        {
            get => base.PohodaDatabaseLocation;
            set => SetSetting("PohodaDatabaseLocation", value);
        }

		internal new string PohodaDatabaseLoginName
		{
			get => base.PohodaDatabaseLoginName;
			set => SetSetting("PohodaDatabaseLoginName", value);
		}

		internal new string PohodaDatabasePassword
		{
			get => base.PohodaDatabasePassword;
			// Both password setters pass encrypt: true, so the queued change keeps that flag until
			// it is written.
			set => SetSetting("PohodaDatabasePassword", value, encrypt: true);
		}

		internal new string PohodaUserName
		{
			get => base.PohodaUserName;
			set => SetSetting("PohodaUserName", value);
		}

		internal new string PohodaUserPassword
		{
			get => base.PohodaUserPassword;
			set => SetSetting("PohodaUserPassword", value, encrypt: true);
		}

		internal new string PohodaExecutablePath
		{
			get => base.PohodaExecutablePath;
			set => SetSetting("PohodaExecutablePath", value);
		}

		internal new int ExecutionTimeout
		{
			get => base.ExecutionTimeout;
			// The key is "PohodaExecutionTimeout" rather than the property name, because the
			// parent's getter looks up pending changes under that same key.
			set => SetSetting("PohodaExecutionTimeout", value);
		}

		internal new bool IsSynchronizationActive
		{
			get => base.IsSynchronizationActive;
			// The flag is stored as an int, 1 or 0, because the parent's getter reads a pending
			// value as int and treats only 1 as true; queuing a bool would make that cast throw.
			set => SetSetting("PohodaSynchronizationActive",
				value: value ? 1 : 0);
		}

		internal new int SynchronizationInterval
		{
			get => base.SynchronizationInterval;
			set => SetSetting("PohodaSynchronizationInterval", value);
		}

		internal new int SynchronizationWeekInterval
		{
            // The enum is exposed as int here and stored as int, and the parent casts the pending
            // int back to the enum.
            get => (int)base.SynchronizationWeekInterval;
            set => SetSetting(SYNCHRONIZATION_WEEK_INTERVAL_GLOBAL_SETTINGS_NAME, value);
		}

		internal new string CompanyIdentificationNumber
		{
			get => base.CompanyIdentificationNumber;
            set => SetSetting("PohodaCompanyIdentificationNumber", value);
		}
	}
}
