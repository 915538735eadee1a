using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using System.Xml.Serialization;

using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Remoting.Interfaces;

namespace jalsaRen.Core.Remoting
{
	/// <summary>
	/// Calls add-in objects across processes, with timeouts so an unresponsive server cannot block
	/// the caller.
	/// </summary>
	public static class RemoteObjectCaller
	{
		#region constants

		public const int PING_TIMEOUT = 30000; // 30 s
		public const int EXECUTE_TIMEOUT = 10000; // 10 s

		#endregion

		#region hidden methods

		private static class RemoteObject<T> where T : IRemotable
		{
			private const int RETRY_COUNT = 3;

			/// <summary>
			/// Builds a new proxy and pings it on every access; nothing is cached, and RETRY_COUNT
			/// is not used here.
			/// </summary>
			public static T Instance
			{
				get
				{
					Type type = typeof( T );
					IRemotable objReference = CreateRemoteObjectInstance(type);

					if (objReference != null && PingRemoteObject(objReference, PING_TIMEOUT))
					{
						return (T)objReference;
					}

					throw new RemotingException( "Unable to create instance of the '" + type.FullName + "' object" );
				}
			}
		}

		public delegate object RemoteMethodDelegate();

		/// <summary> Runs the method in another thread and waits till the method is completed or given timeout elapsed </summary>
		/// <returns> Result of the method invocation, null in the case of timeout or method failure </returns>
		public static object RunMethodSafely(RemoteMethodDelegate method, int timeOut = EXECUTE_TIMEOUT, bool logError = true)
		{
			object result = null;
			Exception exception = null;

			if (Utility.IsInsideAddinAppDomain())
			{
				// Inside the add-in domain the method runs inline, with no thread and no timeout.
				return method();
			}

			Thread methodThread = new Thread(() =>
			{
				try
				{
					result = method();
				} catch( Exception ex )
				{
					exception = ex;

					if (logError)
					{
						string methodName = method.Method.Name;
						Logger.LogError("Remoting call of method '" + methodName + "' failed", ex);
					}
				}
			} );

			methodThread.Start();

			// After a timeout the thread keeps running; only its result is dropped.
			if (methodThread.Join(timeOut) == false)
				return null;

			// A failure and a null result from the method both come back as null.
			return (exception == null) ? result : null;
		}

		private static FormManager BuildFormManager()
		{
			return RemoteObject<FormManager>.Instance;
		}

		private static Notificator BuildNotificator()
		{
			return RemoteObject<Notificator>.Instance;
		}

		/// <summary>
		/// Creates instance of the remote object of the given type
		/// </summary>
		private static IRemotable CreateRemoteObjectInstance(Type type)
		{
			// Remotable types have private parameterless constructors, so only non-public ones are
			// looked up.
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { }, null);

			if (ctor == null)
				throw new Exception("The object type does not contain needed constructor.");

			// With remoting registered on the client, this constructor call can yield a proxy to
			// the server object.
			return ctor.Invoke(new object[] {}) as IRemotable;
		}

		private static bool PingRemoteObject(IRemotable remoteObject, int timeOut = PING_TIMEOUT)
		{
			if (remoteObject == null)
				return false;

			var result = RunMethodSafely(() => remoteObject.Ping(), timeOut, false);
			// A timeout or failure yields null, and that counts as not alive.
			return (bool)(result ?? false);
		}

		#endregion hidden methods

		#region public methods

		/// <summary>
		/// Checks whether the remote server is still running
		/// </summary>
		public static bool IsRemoteServerAlive(int timeout = PING_TIMEOUT)
		{
			try
			{
				ConnectionTester tester = CreateRemoteObjectInstance(typeof(ConnectionTester)) as ConnectionTester;
				return PingRemoteObject(tester, timeout);
			} catch (RemotingException e)
			{
				Logger.LogWarning("Unable to check whether the remoting server is alive", e);
				return false;
			}
		}

		public static bool IsRemoteServerAliveQuick()
		{
			// A 100 ms ping is meant for quick checks; a slow server reads as dead.
			return IsRemoteServerAlive(100);
		}

		public static void ShowNotification(string text, NotifyInfoFlags flag, bool? wait = null)
		{
			if (wait == null)
			{
				// On the Outlook GUI thread the notification is fired without waiting, so the UI
				// thread is not blocked.
				wait = !IsInsideOutlookAndGuiThread();
			}

			RunMethodSafely(() =>
			{
				BuildNotificator().ShowNotification(text, flag, wait.Value);
				return null;
			});
		}

		/// <summary> Method for calling on form using remoting or direcly if in our Outlook gui thread </summary>
		/// <param name="command">Type of action (see RemoteCommands enum for details)</param>
		/// <param name="parameters">Additional parameters of form managers (dealing w. our dialogs)</param>
		public static object ExecuteCommand(RemoteCommands command, Hashtable parameters = null )
		{
			if (parameters == null)
			{
				parameters = new Hashtable();
			}

			if (CanExecuteCommandWithoutRemoting())
			{
				return ModuleManager.ExecuteFormCommand(command, parameters);
			}

			AllowSetForeground(command);

			// Returns null on timeout (10 s by default) or on failure.
			return RunMethodSafely(() => BuildFormManager().ExecuteCommand( command, parameters ) );
		}

		internal static bool CanExecuteCommandWithoutRemoting()
		{
			if (Utility.IsInsideNUnit())
			{
				return true;
			}

			return IsInsideOutlookAndGuiThread();
		}

		private static bool IsInsideOutlookAndGuiThread()
		{
			// This treats managed thread id 1 as the Outlook GUI thread.
			return Utility.IsInsideOutlook() && Thread.CurrentThread.ManagedThreadId == 1;
		}

		private static void AllowSetForeground(RemoteCommands command)
		{
			// Only commands that bring a window to the front need foreground rights passed to
			// Outlook.
			if (command != RemoteCommands.OpenRecord && command != RemoteCommands.NewRecord)
			{
				return;
			}

			using (Process currentProcess = Process.GetCurrentProcess())
			{
				int outlookProcessId = ApplicationSettings.OutlookProcessId;

				// An id of 0 means the call is made inside the built-in process.
				if (outlookProcessId == 0)
				{
					// It is the build-in process call
					return;
				}

				if (outlookProcessId == currentProcess.Id)
				{
					// No need to AllowSetForeground for the same process
					return;
				}

				if (!APIWrapper.AllowSetForegroundWindowEx(outlookProcessId))
				{
					// The call is only logged on failure; the command still runs.
					Logger.LogDebug($"Unable to allow Outlook '{outlookProcessId}' set foreground window, error code is: {APIWrapper.GetLastError()}");
				}
			}
		}

		#endregion public methods

	}
}
