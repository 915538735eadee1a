/*
 * Remotable wrapper that exposes to other processes the synchronization and add-in settings held
 * by the static XmlManager in jalsaRen.Core. Both properties forward on every read, and Ping
 * answers the liveness check.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

using jalsaRen.Core.Data;
using jalsaRen.Core.Profiling;

namespace jalsaRen.Core.Remoting
{
	[XmlRoot("XmlManager", Namespace="jalsaRen.Remotable")]
    public class XmlManager : MarshalByRefObject, IRemotable
	{
		public SynchronizationSettings SynchronizationSettings {
			get {
				return jalsaRen.Core.XmlManager.SynchronizationSettings;
			}
		}

		public AddinSettings AddinSettings {
			get {
				return jalsaRen.Core.XmlManager.AddinSettings;
			}
		}

		public bool Ping() {
			return true;
		}
	}
}
