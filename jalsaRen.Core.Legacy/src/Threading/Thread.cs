/*
 * Wraps System.Threading.Thread so that every started thread first runs ThreadSetupHelper setup,
 * then the caller's delegate. Static helpers start threads in one call. They can choose STA, wait
 * for a stored item to appear, or run inline when no message loop is active.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Threading
{
	public class Thread
	{
		private readonly System.Threading.Thread thread;
		private readonly ThreadStart start;

		public Thread(ThreadStart start, ApartmentState? apartmentState = null)
		{
			this.start = start;
			this.thread = new System.Threading.Thread(ThreadStart);

			if (apartmentState.HasValue)
			{
				SetApartmentState(apartmentState.Value);
			}
		}

		public string Name
		{
			get { return thread.Name; }
			set { thread.Name = value; }
		}

		public ThreadPriority Priority
		{
			get { return thread.Priority; }
			set { thread.Priority = value; }
		}

		public bool IsAlive
		{
			get { return thread.IsAlive; }
		}

		public void Start()
		{
			thread.Start();
		}

		public void Abort()
		{
			thread.Abort();
		}

		public void Join()
		{
			thread.Join();
		}

		public bool Join(int timeout)
		{
			return thread.Join(timeout);
		}

		public void SetApartmentState(ApartmentState apartmentState)
		{
			thread.SetApartmentState(apartmentState);
		}

		public static void RunInNewStaThread(ThreadStart threadStart)
		{
			RunInNewThread(threadStart, ApartmentState.STA);
		}

		public static Thread RunInNewThread(ThreadStart threadStart, ApartmentState? apartmentState = null)
		{
			Thread newThread = new Thread(threadStart, apartmentState);
			newThread.Start();
			return newThread;
		}

		/// <summary>
		/// The new thread checks ItemExists every 500 ms with no time limit, then runs action. The
		/// caller returns at once.
		/// </summary>
		public static void RunInNewThreadAndWaitUntilItemExists(ILocalItemStore itemStore, Guid itemGuid, string folderName, Action action, ApartmentState? apartmentState = null)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			RunInNewThread(() =>
			{
				while (!itemStore.ItemExists(itemGuid, folderName))
				{
					System.Threading.Thread.Sleep(500);
				}

				action();
			}, apartmentState);
		}

		/// <summary>
		/// Offloads only when the current thread runs a message loop; otherwise the delegate runs
		/// synchronously on the caller.
		/// </summary>
		public static void RunInNewThreadIfInsideMessageLoop(ThreadStart threadStart)
		{
			if (Application.MessageLoop)
			{
				RunInNewThread(threadStart);
				return;
			}

			threadStart();
		}

		private void ThreadStart()
		{
			// A null delegate ends the thread at once, without running setup.
			if (start == null)
			{
				return;
			}

			new ThreadSetupHelper().SetUp(true);
			start();
		}
	}
}
