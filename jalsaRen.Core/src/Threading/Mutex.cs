/*
 * Opens a named mutex, or creates it when none exists with an access rule giving every account
 * full control, and returns it without taking ownership.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace jalsaRen.Core.Threading
{
	//Provides a wrapper around <see cref="Mutex"/>
	public static class Mutex
	{
		//Returns a named mutex.
		public static System.Threading.Mutex GetNamedMutex(string name)
		{
			System.Threading.Mutex mutex = null;

			bool mutexExists = true;
			try
			{
				// Any failure other than a missing mutex, such as lacking rights to open it,
				// propagates to the caller.
				mutex = System.Threading.Mutex.OpenExisting(name);
			}
			catch (WaitHandleCannotBeOpenedException)
			{
				mutexExists = false;
			}
			if (!mutexExists)
			{
				SecurityIdentifier sidEveryone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
				MutexSecurity mutexSecurity = new MutexSecurity();

				// Allow Everyone full control of the Mutex.
				MutexAccessRule rule = new MutexAccessRule(
					sidEveryone,
					MutexRights.FullControl,
					AccessControlType.Allow);
				mutexSecurity.AddAccessRule(rule);

				// If another process creates the same name between the open attempt and here, this
				// constructor opens that existing mutex instead.
				mutex = new System.Threading.Mutex(false, name, out bool newMutex, mutexSecurity);
			}

			return mutex;
		}
	}
}
