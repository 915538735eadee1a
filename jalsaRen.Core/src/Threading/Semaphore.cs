using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace jalsaRen.Core.Threading
{
	///<summary>
	/// Provides a wrapper around <see cref="Semaphore"/>
	///</summary>
	public class Semaphore
	{
		///<summary>
		/// Returns a named semaphore.
		///</summary>
		public static System.Threading.Semaphore GetNamedSemaphore(string name, out bool isNew, int maximumCount = 5)
		{
			System.Threading.Semaphore semaphore = null;
			try
			{
				// When the semaphore already exists, maximumCount is ignored and the existing
				// count is kept.
				semaphore = System.Threading.Semaphore.OpenExisting(name);
				isNew = false;
			}
			catch (WaitHandleCannotBeOpenedException)
			{
				isNew = true;
			}
			
			if (isNew)
			{
				// Semaphore security.

				SecurityIdentifier sidEveryone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
				SemaphoreSecurity semaphoreSecurity = new SemaphoreSecurity();

				// Allow Everyone full control of the semaphore.
				SemaphoreAccessRule accessRule = new SemaphoreAccessRule(sidEveryone,
					SemaphoreRights.FullControl, AccessControlType.Allow);
				// Full control for Everyone lets processes running as other accounts open the same
				// semaphore.
				semaphoreSecurity.AddAccessRule(accessRule);

				// Create a new named Semaphore.
				semaphore = new System.Threading.Semaphore(maximumCount, maximumCount, name, out isNew, semaphoreSecurity);
			}

			return semaphore;
		}
	}
}
