/*
 * Creates Redemption objects in one of two ways. After InitializeRedemption has loaded the 32- or
 * 64-bit Redemption DLL from the install directory and found its DllGetClassObject export, each
 * Create method asks that export for a class factory for its class's CLSID. The factory then
 * creates the object, so the DLL is used from that path rather than located through COM
 * registration. Before that, or if loading failed, IsLibraryLoaded is false and the Create methods
 * construct the interop classes with new instead. The static constructor reads the install path
 * from the registry once, and InitializeRedemption uses that value.
 */
using System;
using System.Runtime.InteropServices;
using jalsaRen.Core.Interfaces;
using Microsoft.Win32;
using stdole;
using Redemption;

namespace jalsaRen.Core.OutlookAccess
{
    public static class RedemptionObjectBuilder
    {
        #region Imported Dlls
        /// <summary>
        /// Win32 imports used only by InitializeRedemption. LoadLibraryW maps the DLL into the
        /// process, and GetProcAddress finds an export by its ANSI name, hence CharSet.Ansi.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode)]
        public static extern IntPtr LoadLibraryW(string lpFileName);
        #endregion
        #region Private Fields
        /// <summary>
        /// Key under HKEY_LOCAL_MACHINE whose InstallPath value names the folder that holds the
        /// Redemption DLLs.
        /// </summary>
        private const string REGISTRY_KEY = @"Software\Memos\jalsaRen Outlook Client";
        private static readonly string _installPath;
        private const string REDEMPTION_32 = "Redemption.dll";
        private const string REDEMPTION_64 = "Redemption64.dll";
        /// <summary>
        /// Standard COM interface IDs of IClassFactory and IUnknown, passed by ref to
        /// DllGetClassObject and to CreateInstance.
        /// </summary>
        private static Guid IID_IClassFactory = new Guid("00000001-0000-0000-C000-000000000046");
        private static Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        /// <summary>
        /// Serialises NewRedemptionObject so that only one thread calls into the class factory at a
        /// time.
        /// </summary>
        private static readonly object _synchronizationObject;
        /// <summary>
        /// The module handle from LoadLibraryW and the address of its DllGetClassObject export.
        /// Each stays zero until its step in InitializeRedemption succeeds.
        /// </summary>
        private static IntPtr _redemptionHandle;
        private static IntPtr _getClassObjectHandle;
        #endregion

        static RedemptionObjectBuilder()
        {
            _synchronizationObject = new object();
            _redemptionHandle = IntPtr.Zero;
            _getClassObjectHandle = IntPtr.Zero;
            _installPath = GetInstallationDirectory();
        }

        #region Private Methods
        private static string GetInstallationDirectory()
        {
            try
            {
                // Any failure ends in the catch and yields null. This includes a missing key,
                // where OpenSubKey returns null and GetValue then throws. A missing InstallPath
                // value also yields null.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY, false))
                {
                    object value = key.GetValue("InstallPath");
                    return value != null ? value.ToString() : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Precondition: _getClassObjectHandle holds the DllGetClassObject address, which the
        /// Create methods ensure by checking IsLibraryLoaded first. Returns the new object as
        /// IUnknown, or null if it does not implement that interface.
        /// </summary>
        private static stdole.IUnknown NewRedemptionObject(Guid guid)
        {
            IClassFactory pIClassFactory = null;
            object pDynamicDelegateIUnknown = null;
            lock (_synchronizationObject)
            {
                try
                {
                    // Turns the raw export address into a callable delegate with the
                    // DllGetClassObject signature declared at the end of the class.
                    DllGetClassObject getClassObject = (DllGetClassObject)Marshal.GetDelegateForFunctionPointer(_getClassObjectHandle, 
                        typeof(DllGetClassObject));
                    // The HRESULT must be exactly zero (S_OK). Any other value throws before the
                    // factory is used.
                    if (getClassObject(ref guid, ref IID_IClassFactory, out pDynamicDelegateIUnknown) != 0)
                    {
                        throw new Exception("DllGetClassObject failed");
                    }
                    pIClassFactory = pDynamicDelegateIUnknown as IClassFactory;
                    object result = null;
                    // Asks the factory for a fresh object through IUnknown, with no aggregating
                    // outer object.
                    pIClassFactory.CreateInstance(null, ref IID_IUnknown, out result);
                    return result as stdole.IUnknown;
                }
                finally
                {
                    // The factory references are released whether creation succeeded or threw. The
                    // created object itself is returned to the caller unreleased.
                    InteropUtils.ReleaseComObject(pDynamicDelegateIUnknown);
                    InteropUtils.ReleaseComObject(pIClassFactory);
                }
            }
        }
        #endregion
        /// <summary>
        /// True once InitializeRedemption has loaded the library. Where COM does not exist (the
        /// library cannot be loaded, as under Mono), the Create methods give the library's classes
        /// directly.
        /// </summary>
        internal static bool IsLibraryLoaded
        {
            // True only after GetProcAddress has found the export. A DLL that loads but lacks the
            // export leaves this false.
            get { return _getClassObjectHandle != IntPtr.Zero; }
        }
        #region Public Methods
        internal static void InitializeRedemption()
        {
            String dllName;
            // The DLL must match the process bitness, because a process can only load native code
            // built for its own architecture.
            if (Utility.Is64Bit())
            {
                dllName = REDEMPTION_64;
            }
            else
            {
                dllName = REDEMPTION_32;
            }
            Logger.LogDebug(String.Format("Initializing {0} library", dllName));
            // Joins the registry install path and the file name with a backslash.
            dllName = _installPath + @"\" + dllName;
            // LoadLibraryW returns a null handle on failure, which is checked next. The exception
            // then names the full path that was tried.
            _redemptionHandle = LoadLibraryW(dllName);
            if (_redemptionHandle.Equals(IntPtr.Zero))
            {
                throw new Exception(String.Format("Could not load '{0}', make sure the dll exists", dllName));
            }
            _getClassObjectHandle = GetProcAddress(_redemptionHandle, "DllGetClassObject");
            if (_getClassObjectHandle.Equals(IntPtr.Zero))
            {
                throw new Exception("Could not retrieve a pointer to the 'DllGetClassObject' function exported by the dll");
            }
        }
        /// <summary>
        /// Loads a new instance of <see cref="SafeAppointmentItem"/>.
        /// </summary>
        /// <returns></returns>
        public static SafeAppointmentItem CreateSafeAppointmentItem()
        {
            Logger.LogTrace("Creating Redemption SafeAppointmentItem item");
            // Each Create method has this same shape and differs only in its class's CLSID and the
            // cast. Casting the returned COM object to the interop type makes the runtime query it
            // for that interface.
            return IsLibraryLoaded ? (SafeAppointmentItem)NewRedemptionObject(new Guid("620D55B0-F2FB-464E-A278-B4308DB1DB2B")) : new SafeAppointmentItem();
        }
        /// <summary>
        /// Loads a new instance of <see cref="SafeInspector"/>.
        /// </summary>
        /// <returns></returns>
        public static SafeInspector CreateSafeInspector()
        {
            Logger.LogTrace("Creating Redemption SafeInspector item");
            // Inspector.SafeInspector calls this on first use and then sets the result's Item to
            // the Outlook inspector it wraps.
            return IsLibraryLoaded ? (SafeInspector)NewRedemptionObject(new Guid("ED323630-B4FD-4628-BC6A-D4CC44AE3F00")) : new SafeInspector();
        }
        /// <summary>
        /// Loads a new instance of <see cref="SafeTaskItem"/>.
        /// </summary>
        /// <returns></returns>
        public static SafeTaskItem CreateSafeTaskItem()
        {
            Logger.LogTrace("Creating Redemption SafeTaskItem item");
            return IsLibraryLoaded ? (SafeTaskItem)NewRedemptionObject(new Guid("7A41359E-0407-470F-B3F7-7C6A0F7C449A")) : new SafeTaskItem();
        }
        /// <summary>
        /// Loads a new instance of <see cref="SafeMailItem"/>.
        /// </summary>
        /// <returns></returns>
        public static SafeMailItem CreateSafeMailItem()
        {
            Logger.LogTrace("Creating Redemption SafeMailItem item");
            return IsLibraryLoaded ? (SafeMailItem)NewRedemptionObject(new Guid("741BEEFD-AEC0-4AFF-84AF-4F61D15F5526")) : new SafeMailItem();
        }
        /// <summary>
        /// Loads a new instance of <see cref="MAPIUtils"/>.
        /// </summary>
        /// <returns></returns>
        public static MAPIUtils CreateMAPIUtils()
        {
            Logger.LogTrace("Creating Redemption MAPIUtils item");
            return IsLibraryLoaded ? (MAPIUtils)NewRedemptionObject(new Guid("4A5E947E-C407-4DCC-A0B5-5658E457153B")) : new MAPIUtils();
        }
        /// <summary>
        /// Loads a new instance of <see cref="RDOSession"/>.
        /// </summary>
        /// <returns></returns>
        public static RDOSession CreateRDOSession()
        {
            Logger.LogTrace("Creating Redemption RDOSession item");
            // Same pattern; every call returns a new RDOSession, and nothing is cached here.
            return IsLibraryLoaded ? (RDOSession)NewRedemptionObject(new Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")) : new RDOSession();
        }
        /// <summary>
        /// Loads a new instance of <see cref="SafeContactItem"/>.
        /// </summary>
        /// <returns></returns>
        public static SafeContactItem CreateSafeContactItem()
        {
            Logger.LogTrace("Creating Redemption SafeContactItem item");
            return IsLibraryLoaded ? (SafeContactItem)NewRedemptionObject(new Guid("4FD5C4D3-6C15-4EA0-9EB9-EEE8FC74A91B")) : new SafeContactItem();
        }
        /// <summary>
        /// Loads a new instance of <see cref="SafeExplorer"/>.
        /// </summary>
        /// <returns></returns>
        public static SafeExplorer CreateSafeExplorer()
        {
            Logger.LogTrace("Creating Redemption SafeExplorer item");
            return IsLibraryLoaded ? (SafeExplorer)NewRedemptionObject(new Guid("C3B05695-AE2C-4FD5-A191-2E4C782C03E0")) : new SafeExplorer();
        }
        /// <summary>
        /// Loads a new instance of <see cref="SafeCurrentUser"/>.
        /// </summary>
        /// <returns></returns>
        public static SafeCurrentUser CreateSafeCurrentUser()
        {
            Logger.LogTrace("Creating Redemption SafeCurrentUser item");
            return IsLibraryLoaded ? (SafeCurrentUser)NewRedemptionObject(new Guid("7ED1E9B1-CB57-4FA0-84E8-FAE653FE8E6B")) : new SafeCurrentUser();
        }
        #endregion Public Methods & Properties
        #region Delegates
        /// <summary>
        /// Encapsulates a method that creates a class factory object.
        /// </summary>
        /// <param name="ClassId">The CLSID that is associated with the class object.</param>
        /// <param name="InterfaceId">Reference identifier of the interface that is to be used to communicate with the class object.</param>
        /// <param name="ppunk">Pointer to the interface pointer identified by InterfaceId.</param>
        /// <returns></returns>
        private delegate int DllGetClassObject(ref Guid ClassId, ref Guid InterfaceId, [Out, MarshalAs(UnmanagedType.Interface)] out Object ppunk);
        #endregion
    }
}
