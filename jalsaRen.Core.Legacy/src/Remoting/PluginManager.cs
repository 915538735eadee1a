/*
 * Remotable wrapper that lets another process reach a subset of the static plugin interfaces. Each
 * property forwards to the static PluginManager in jalsaRen.Core, so reading PrintInterface
 * triggers the same lazy load there. Ping always returns true and serves as the liveness check
 * that RemoteObject uses before handing out an instance.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Remoting
{
	[XmlRoot("PluginManager", Namespace="jalsaRen.Remotable")]
	public class PluginManager : MarshalByRefObject, IRemotable
	{
		public IPermissionManager PermissionManagerInterface {
			get {
				return jalsaRen.Core.PluginManager.PermissionManagerInterface;
			}
		}

		public IEnumerations EnumerationsInterface {
			get {
				return jalsaRen.Core.PluginManager.EnumerationsInterface;
			}
		}

		public IPrintInterface PrintInterface {
			get {
				return jalsaRen.Core.PluginManager.PrintInterface;
			}
		}

		public ISettings GlobalSettingsInterface {
			get {
				return jalsaRen.Core.PluginManager.GlobalSettingsInterface;
			}
		}

		public ICategorizedSettings UserSettingsInterface {
			get {
				return jalsaRen.Core.PluginManager.UserSettingsInterface;
			}
		}

		public ICategorizedSettings RegistrySettingsInterface {
			get {
				return jalsaRen.Core.PluginManager.RegistrySettingsInterface;
			}
		}

		public bool Ping() {
			return true;
		}
	}
}
