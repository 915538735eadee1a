/*
 * Produces a checked instance of a remotable type, retrying while the remoting layer is not
 * reachable.
 */
using System;
using System.Reflection;
using System.Threading;

namespace jalsaRen.Core.Remoting {
	public class RemoteObject<T> where T : IRemotable {
		private RemoteObject() {}

		/// <summary>
		/// Each read builds a new T with its parameterless constructor and returns it only if Ping
		/// answers true. A RemotingException, a null result or a false Ping waits 500 ms and
		/// retries without limit. Any other exception, including the missing-constructor one thrown
		/// below, still sleeps 500 ms, then ends the loop and returns default(T).
		/// </summary>
		public static T Instance {
			get {
				bool tryNext = true;
				while (tryNext) {
					try {
						ConstructorInfo constructor = typeof(T).GetConstructor(new Type[] { });
						if (constructor == null)
							throw new Exception("The object type does not contain needed constructor.");

						IRemotable instance = constructor.Invoke(new Object[] { }) as IRemotable;
						if (instance != null && instance.Ping())
							return (T)instance;
					} catch (System.Runtime.Remoting.RemotingException) {
						tryNext = true;
					} catch (Exception) {
						tryNext = false;
					}
					Thread.Sleep(500);
				}

				return default(T);
			}
		}
	}
}
