using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace jalsaRen.Core.Proxy
{
	/// <summary>
	/// This class creates an <see cref="AppDomain"/> and loads an assembly to this <see cref="AppDomain"/>, then
	/// can proxy the method call to the assembly outside the default <see cref="AppDomain"/>, finally unload
	/// the created <see cref="AppDomain"/>.
	/// </summary>
	[ComVisible(false)]
	public class DomainMaker
	{
		// The registry key of jalsaRen.  
		public const string REGISTRY_KEY = @"Software\Memos\jalsaRen Outlook Client";

		// The method call will always be proxy to this AppDomain.
		private AppDomain appDomain;

		/// <summary>
		/// Creates the <see cref="AppDomain"/>, <paramref name="assemblyName"/> will be used to load as a assembly.
		/// </summary>
		/// <param name="assemblyName"></param>
		public void CreateDomain(string assemblyName)
		{
			// The install folder is read from the 64-bit or 32-bit view matching this process, so
			// the key must exist in that view.
			RegistryKey hklm = Registry.LocalMachine;

			RegistryKey regkey = hklm.OpenSubKey(REGISTRY_KEY, false);

			// ApplicationBase and PrivateBinPath both point at the install folder, so the assembly
			// named by assemblyName is resolved from there rather than from the host application's
			// folder.
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationName = "jalsaRenProxy";
			setup.ApplicationBase = setup.PrivateBinPath = regkey.GetValue("InstallPath").ToString();

			appDomain = AppDomain.CreateDomain("jalsaRenProxyDomain", null, setup);

			// Values passed with SetData are the only channel into MethodInvokerCallBack, because
			// a CrossAppDomainDelegate takes no arguments.
			appDomain.SetData("assemblyName", assemblyName);
			regkey.Close();
		}


		/// <summary>
		/// Unloads the <see cref="AppDomain"/>.
		/// </summary>
		public void UnloadDomain()
		{
			AppDomain.Unload(appDomain);
		}

		/// <summary>
		/// Invoke the method <paramref name="methodName"/> of the type <paramref name="typeName"/> with parameters <paramref name="parameters"/>.
		/// </summary>
		/// <param name="typeName">Type name</param>
		/// <param name="methodName">Method name</param>
		/// <param name="parameters">Parameters</param>
		/// <returns>The return value of the method <paramref name="methodName"/>.</returns>
		public object InvokeMethod(string typeName, string methodName, object[] parameters)
		{
			// These three values must be set before DoCallBack; the callback reads them from the
			// created domain, not from this one.
			appDomain.SetData("typeName", typeName);
			appDomain.SetData("methodName", methodName);
			appDomain.SetData("parameters", parameters);

			appDomain.DoCallBack(new CrossAppDomainDelegate(MethodInvokerCallBack));

			// executed stays false when the type, its constructor result or the method is missing,
			// so all three cases report "not found".
			if ((bool)appDomain.GetData("executed") != true)
				throw new InvalidOperationException("Method " + methodName + " not found!");

			return appDomain.GetData("returnValue");
		}


		/// <summary>
		/// Because <see cref="AppDomain"/> has a specified <see cref="AppDomain.DoCallBack"/> can receive a
		/// <see cref="CrossAppDomainDelegate"/>, so it needs a static method, and this method have to know which class and method
		/// are called.
		/// </summary>
		internal static void MethodInvokerCallBack()
		{
			object[] parameters = (object[])AppDomain.CurrentDomain.GetData("parameters");
			string methodName = AppDomain.CurrentDomain.GetData("methodName").ToString();
			string typeName = AppDomain.CurrentDomain.GetData("typeName").ToString();
			string assemblyName = AppDomain.CurrentDomain.GetData("assemblyName").ToString();

			// Reset before loading so a failed lookup never returns the previous call's result.
			AppDomain.CurrentDomain.SetData("returnValue", null);
			AppDomain.CurrentDomain.SetData("executed", false);

			Assembly assembly = AppDomain.CurrentDomain.Load(assemblyName);
			Type type = assembly.GetType(typeName);

			if (type != null)
			{
				// Only a public parameterless constructor is looked up here.
				ConstructorInfo myConstructorInfo = type.GetConstructor(new Type[0] { });
				object mytypeobj = myConstructorInfo.Invoke(null);

				if (mytypeobj == null)
					return;
				// GetMethod by name alone finds only public methods and expects the name to be
				// unambiguous among overloads.
				MethodInfo methodInfo = type.GetMethod(methodName);

				if (methodInfo == null)
					return;

				AppDomain.CurrentDomain.SetData("returnValue", methodInfo.Invoke(mytypeobj, parameters));

				AppDomain.CurrentDomain.SetData("executed", true);
			}
		}
	}
}
