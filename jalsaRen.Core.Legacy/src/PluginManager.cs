/*
 * Gives the rest of the application one static access point to its plugin interfaces. Six of them
 * (HTML, thread synchronization, printing and three messenger wrappers) are loaded lazily here.
 * Each property getter calls its Initialize method. That method takes the shared lock and, only
 * while the cached field is still null, loads the plugin assembly that matches a file mask and an
 * interface name. The other interfaces are forwarded to PluginLoader, which keeps their state.
 * Initialize sets PluginLoader up once from the install path; the lazy loaders do not call it
 * themselves.
 */
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.Utils;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Profiling;

namespace jalsaRen.Core
{
	public abstract class PluginManager
	{
		#region Singleton Definition
		/// <summary>
		/// One lock guards Initialize and all six lazy loaders, so a slow plugin load blocks every
		/// other loader until it finishes.
		/// </summary>
		private static readonly SyncLock synchronizationObject = new SyncLock("PluginManagerLock");

		public static void Initialize()
		{
			using (synchronizationObject.Lock()) {
				// The flag is checked inside the lock, so concurrent callers run
				// PluginLoader.Initialize at most once. Initialized is set only after that call
				// returns, so if it throws, the next call tries again.
				if (Initialized)
					return;

				PluginLoader.Initialize(ApplicationSettings.InstallPath);
				Initialized = true;
			}
		}
		#endregion

		private static IHTMLInterface HTML;
		
		private static bool Initialized = false;

		public static IHTMLInterface HTMLInterface {
			get {
				// Initializing before reading means the first access pays for the assembly load;
				// later reads only take the lock and find the field already set.
				InitializeHTMLInterface();
				return HTML;
			}
		}

		public static void InitializeHTMLInterface() {
			using (synchronizationObject.Lock()) {
				// The result is cast with as, so a loaded object that does not implement the
				// interface leaves the field null, and the next access attempts the load again.
				if (HTML == null)
					HTML = PluginLoader.LoadAssemblyByInterface("jalsaRen.Core.Interfaces.IHTMLInterface", "*.HTMLInterface.dll") as IHTMLInterface;
			}
		}

		private static ISynchronizeThread Synchronization;
		public static ISynchronizeThread SynchronizationInterface {
			get {
				InitializeSynchronizationInterface();
				return Synchronization;
			}
		}

		public static void InitializeSynchronizationInterface() {
			using (synchronizationObject.Lock()) {
				if (Synchronization == null)
					Synchronization = PluginLoader.LoadAssemblyByInterface("jalsaRen.Core.Interfaces.ISynchronizeThread", "*.Synchronization.dll") as ISynchronizeThread;
			}
		}

		private static IPrintInterface Print;
		public static IPrintInterface PrintInterface {
			get {
				InitializePrintInterface();
				return Print;
			}
		}

		public static void InitializePrintInterface() {
			using (synchronizationObject.Lock()) {
				if (Print == null)
					Print = PluginLoader.LoadAssemblyByInterface("jalsaRen.Core.Interfaces.IPrintInterface", "*.Printing.dll") as IPrintInterface;
			}
		}

		private static ISkypeWrapper SkypeWrapper;
		public static ISkypeWrapper SkypeWrapperInterface {
			get {
				InitializeSkypeWrapperInterface();
				return SkypeWrapper;
			}
		}

		public static void InitializeSkypeWrapperInterface() {
			using (synchronizationObject.Lock()) {
				if (SkypeWrapper == null)
					SkypeWrapper = PluginLoader.LoadAssemblyByInterface("jalsaRen.Core.Interfaces.ISkypeWrapper", "*.SkypeWrapper.dll") as ISkypeWrapper;
			}
		}

		private static IMSNWrapper MSNWrapper;
		public static IMSNWrapper MSNWrapperInterface {
			get {
				InitializeMSNWrapperInterface();
				return MSNWrapper;
			}
		}

		public static void InitializeMSNWrapperInterface() {
			using (synchronizationObject.Lock()) {
				if (MSNWrapper == null)
					MSNWrapper = PluginLoader.LoadAssemblyByInterface("jalsaRen.Core.Interfaces.IMSNWrapper", "*.MSNWrapper.dll") as IMSNWrapper;
			}
		}

		private static IICQWrapper ICQWrapper;
		public static IICQWrapper ICQWrapperInterface {
			get {
				InitializeICQWrapperInterface();
				return ICQWrapper;
			}
		}

		public static void InitializeICQWrapperInterface() {
			using (synchronizationObject.Lock()) {
				if (ICQWrapper == null)
					ICQWrapper = PluginLoader.LoadAssemblyByInterface("jalsaRen.Core.Interfaces.IICQWrapper", "*.ICQWrapper.dll") as IICQWrapper;
			}
		}

		/// <summary>
		/// From here on the interfaces live in PluginLoader; these members only forward to it, so
		/// caching and locking for them are whatever PluginLoader does.
		/// </summary>
		public static IFileStore FileStoreInterface {
			get {
				return PluginLoader.FileStoreInterface;
			}
		}

		public static void InitializeFileStoreInterface() {
			PluginLoader.InitializeFileStoreInterface();
		}

		public static IPermissionManager PermissionManagerInterface {
			get {
				return PluginLoader.PermissionManagerInterface;
			}
		}

		public static void InitializePermissionManagerInterface() {
			PluginLoader.InitializePermissionManagerInterface();
		}

		public static IEnumerations EnumerationsInterface {
			get {
				return PluginLoader.EnumerationsInterface;
			}
		}

		public static void InitializeEnumerationsInterface() {
			PluginLoader.InitializeEnumerationsInterface();
		}

		public static IWorkflow WorkflowInterface {
			get {
				return PluginLoader.WorkflowInterface;
			}
		}

		public static void InitializeWorkflowInterface() {
			PluginLoader.InitializeWorkflowInterface();
		}

		public static IActions ActionsInterface {
			get {
				return PluginLoader.ActionsInterface;
			}
		}

		public static void InitializeActionsInterface() {
			PluginLoader.InitializeActionsInterface();
		}

		/// <summary>
		/// The three settings interfaces have no Initialize counterpart in this class.
		/// </summary>
		public static ISettings GlobalSettingsInterface {
			get {
				return PluginLoader.GlobalSettingsInterface;
			}
		}

		public static ICategorizedSettings UserSettingsInterface {
			get {
				return PluginLoader.UserSettingsInterface;
			}
		}

		public static ICategorizedSettings RegistrySettingsInterface {
			get {
				return PluginLoader.RegistrySettingsInterface;
			}
		}
	}
}
