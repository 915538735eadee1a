/*
 * Runs a method by name inside another application domain of the same process. GetAppDomain finds
 * the domain by friendly name through the unmanaged runtime host, and InvokeMethod stores the
 * call's assembly, type, method, arguments and static flag as named data slots on that domain,
 * then has it run the static MethodInvokerCallBack. The callback reads the slots, loads the
 * assembly, reuses one instance per type for instance methods, invokes the method and writes
 * returnValue and executed back as slots. The static caches therefore fill inside the target
 * domain, which keeps its own copies.
 */
namespace jalsaRen.Core.Proxy
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;

    using global::jalsaRen.Core.Extensions;

    [ComVisible(false)]
    public partial class DomainProxyBase
    {
        /// <summary>
        /// Target domain, found once by name; also the lock that serializes InvokeMethod calls
        /// through this proxy.
        /// </summary>
        private readonly AppDomain appDomain;

        private static readonly Dictionary<string, Assembly> _assemblyCache = new Dictionary<string, Assembly>();

        /// <summary>
        /// One instance per type full name, created on the first instance call and reused
        /// afterwards, so instance state persists between calls.
        /// </summary>
        private static readonly Dictionary<string, object> _typeInstanceCache = new Dictionary<string, object>();

        #region Native COM calls, all of these methods taken from                                       
        // http://stackoverflow.com/questions/337353/how-to-determine-if-an-appdomain-with-a-specific-name-is-already-running
        [Guid("CB2F6722-AB3A-11D2-9C40-00C04FA30A3E")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ICorRuntimeHost
        {
            /// <summary>
            /// With InterfaceIsIUnknown, methods map to native vtable slots by declaration order,
            /// so each entry, including the parameterless ones never called, keeps EnumDomains,
            /// NextDomain and CloseEnum at the right slots.
            /// </summary>
            void CreateLogicalThreadState();

            void DeleteLogicalThreadState();

            void SwitchInLogicalThreadState();

            void SwitchOutLogicalThreadState();

            void LocksHeldByLogicalThread();

            void MapFile();

            void GetConfiguration();

            void Start();

            void Stop();

            void CreateDomain();

            void GetDefaultDomain();

            void EnumDomains(out IntPtr enumHandle);

            void NextDomain(IntPtr enumHandle, [MarshalAs(UnmanagedType.IUnknown)] ref object appDomain);

            void CloseEnum(IntPtr enumHandle);

            void CreateDomainEx();

            void CreateDomainSetup();

            void CreateEvidence();

            void UnloadDomain();

            void CurrentDomain();
        }
        #endregion

        /// <summary>
        /// The domain must already exist; if none has that name, GetAppDomain returns null and that
        /// null is stored.
        /// </summary>
        public DomainProxyBase(string domainName)
        {
            if (string.IsNullOrEmpty(domainName))
            {
                throw new ArgumentNullException(nameof(domainName));
            }

            appDomain = GetAppDomain(domainName);
        }

        /// <summary>
        /// Enumerates the domains in the process through the COM host and returns the first whose
        /// FriendlyName matches exactly (case-sensitive), or null if none does.
        /// </summary>
        public static AppDomain GetAppDomain(string domainName)
        {
            ICorRuntimeHost host;
            try
            {
                host = (ICorRuntimeHost)new CorRuntimeHost();
            }
            catch (DllNotFoundException)
            {
                // No unmanaged hosting interface here (as under Mono): only the default domain is found, through Mono's own property.
                return domainName == "DefaultDomain" ? (AppDomain)typeof(AppDomain).GetProperty("DefaultDomain", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) : null;
            }
            try
            {
                IntPtr enumHandle = IntPtr.Zero;
                host.EnumDomains(out enumHandle);

                try
                {
                    object domain = null;
                    // NextDomain leaves domain null once the enumeration is finished, which ends
                    // the loop.
                    host.NextDomain(enumHandle, ref domain);
                    while (domain != null)
                    {
                        var appDomain = (AppDomain)domain;
                        if (appDomain.FriendlyName.Equals(domainName, StringComparison.InvariantCulture))
                        {
                            return appDomain;
                        }

                        domain = null;
                        host.NextDomain(enumHandle, ref domain);
                    }
                    return null;
                }
                finally
                {
                    host.CloseEnum(enumHandle);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(host);
            }
        }

        /// <summary>
        /// Sets the call's data slots, runs MethodInvokerCallBack inside the domain and returns the
        /// value it stored; parameterTypes is used only to pick a static overload, while instance
        /// methods are found by name alone.
        /// </summary>
        public object InvokeMethod(string assemblyName, string typeName, string methodName, object[] parameters, Type[] parameterTypes, bool isStatic = false)
        {
            // Arguments without their types are rejected up front because the static lookup
            // matches overloads by parameterTypes.
            if (parameters != null && parameterTypes == null)
            {
                throw new ArgumentNullException(nameof(parameterTypes), "Parameter types has to be specified when parameters are not null");
            }

            // The lock keeps the slots set here from being overwritten by another call through
            // this proxy before the callback reads them and the results are read back.
            lock (appDomain)
            {
                appDomain.SetData("assemblyName", assemblyName);
                appDomain.SetData("typeName", typeName);
                appDomain.SetData("methodName", methodName);
                appDomain.SetData("parameters", parameters);
                appDomain.SetData("parameterTypes", parameterTypes);
                appDomain.SetData("isStatic", isStatic);
                // Hook for derived classes to prepare the domain after the slots are set and
                // before the callback runs.
                SetupAppDomain(appDomain);
                appDomain.DoCallBack(MethodInvokerCallBack);
                // executed stays false when GetTypeInstance returned null, so that case surfaces
                // as this not-found error.
                if (!(bool)appDomain.GetData("executed"))
                {
                    throw new InvalidOperationException("Method " + methodName + " not found!");
                }
                return appDomain.GetData("returnValue");
            }
        }

        /// <summary>
        ///     Extendable implementation for inherits
        /// </summary>
        protected virtual void SetupAppDomain(AppDomain appDomain)
        {
        }

        /// <summary>
        /// Static so DoCallBack can run it in the target domain without marshalling an object;
        /// every AppDomain.CurrentDomain here is therefore the target domain.
        /// </summary>
        private static void MethodInvokerCallBack()
        {
            var parameters = (object[])AppDomain.CurrentDomain.GetData("parameters");
            var parameterTypes = (Type[])AppDomain.CurrentDomain.GetData("parameterTypes");
            var methodName = AppDomain.CurrentDomain.GetData("methodName").ToString();
            var typeName = AppDomain.CurrentDomain.GetData("typeName").ToString();
            var assemblyName = AppDomain.CurrentDomain.GetData("assemblyName").ToString();
            var isStatic = Convert.ToBoolean(AppDomain.CurrentDomain.GetData("isStatic"));

            // Results are reset first, so an earlier call's returnValue or executed value cannot
            // carry into this one if this run stops early.
            AppDomain.CurrentDomain.SetData("returnValue", null);
            AppDomain.CurrentDomain.SetData("executed", false);
            Type type = null;
            var assembly = GetAssembly(assemblyName);
            if (assembly == null)
            {
                throw new InvalidOperationException("Unable to load assembly with name '" + assemblyName + "'");
            }

            type = assembly.GetType(typeName);
            if (type == null)
            {
                throw new InvalidOperationException("Unable to find type '" + typeName + "'");
            }

            object typeInstance = null;
            MethodInfo method;
            if (!isStatic)
            {
                typeInstance = GetTypeInstance(assembly, type);
                if (typeInstance == null)
                {
                    return;
                }

                // Instance methods are looked up by name only, public or not.
                method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    throw new InvalidOperationException("Unable to find method '" + methodName + "'");
                }
            }
            else
            {
                // With no arguments the name alone decides; otherwise parameterTypes picks the
                // matching overload.
                if (parameters.IsEmpty())
                {
                    method = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                }
                else
                {
                    method = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, parameterTypes, null);
                }

                if (method == null)
                {
                    throw new InvalidOperationException("Unable to find method '" + methodName + "'");
                }
            }

            // executed is set only after Invoke returns; an exception from the method propagates
            // and leaves it false.
            AppDomain.CurrentDomain.SetData("returnValue", method.Invoke(typeInstance, parameters));
            AppDomain.CurrentDomain.SetData("executed", true);
        }

        /// <summary>
        /// Checks the cache without the lock first, then again under it so only one thread loads
        /// and adds a given name.
        /// </summary>
        private static Assembly GetAssembly(string assemblyName)
        {
            if (_assemblyCache.ContainsKey(assemblyName))
            {
                return _assemblyCache[assemblyName];
            }

            lock (_assemblyCache)
            {
                if (!_assemblyCache.ContainsKey(assemblyName))
                {
                    var assembly = AppDomain.CurrentDomain.Load(assemblyName);
                    _assemblyCache.Add(assemblyName, assembly);

                    if (assembly == null)
                    {
                        return null;
                    }
                }

                return _assemblyCache[assemblyName];
            }
        }

        private static object GetTypeInstance(Assembly assembly, Type type)
        {
            var typeFullName = type.FullName;

            if (_typeInstanceCache.ContainsKey(typeFullName))
            {
                return _typeInstanceCache[typeFullName];
            }

            lock (_typeInstanceCache)
            {
                if (!_typeInstanceCache.ContainsKey(typeFullName))
                {
                    // Creates the instance through a parameterless constructor, public or not, and
                    // caches it under the type's full name.
                    var typeInstance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null).Invoke(null);

                    if (typeInstance == null)
                    {
                        return null;
                    }

                    _typeInstanceCache.Add(typeFullName, typeInstance);
                }

                return _typeInstanceCache[typeFullName];
            }
        }
    }
}
