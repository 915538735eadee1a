/*
 * Appends numbered, timestamped profiling entries to ProfilerLog.txt in a directory fixed by the
 * first Initialize call. WriteEntry does nothing until Initialize has run. It can capture the
 * jalsaRen frames of the current call stack, and it writes only while holding a mutex obtained by
 * name, so concurrent writers append whole entries one at a time.
 */
using jalsaRen.Core.Threading;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;


namespace jalsaRen.Core.Profiling
{
	public static class Logger
	{
		private const int LOG_FILE_LOCK_TIMEOUT = 3000;
		private const string MUTEX_NAME = "jalsaRenProfilerFile";
		private static int entryCounter;
		private static string baseDirectory;
		private static bool initialized;

		public static void Initialize(string directory)
		{
			// Later calls are ignored, so the first directory passed stays in use.
			if (initialized)
				return;

			baseDirectory = directory;

			initialized = true;
		}

		public static bool Initialized
		{
			get
			{
				return initialized;
			}
		}

		public static void WriteEntry(string entryText, bool callStack)
		{
			if (!initialized)
				return;

			if (null == entryText)
				throw new ArgumentNullException("entryText");

			string stack = string.Empty;
			if (callStack)
				stack = string.Format(
					CultureInfo.InvariantCulture,
					"{0}",
					GetCallStack()
				);

			System.Threading.Mutex syncMutex = Core.Threading.Mutex.GetNamedMutex(MUTEX_NAME);
			// Waits at most three seconds; if the mutex is not obtained, the entry is dropped
			// rather than blocking the caller.
			bool lockGranted = syncMutex.WaitOne(LOG_FILE_LOCK_TIMEOUT, true);

			if (false == lockGranted)
			{
				syncMutex.Close();
				return;
			}

			try
			{
				string fileName = Path.Combine(
					baseDirectory,
					"ProfilerLog.txt"
				);

				// An entry reads as "0. (local time - tick count): text", then a line break and
				// the stack text. The counter starts at 0 and rises by one on each write attempted
				// while the mutex is held, even if the append then fails.
				File.AppendAllText(
					fileName,
					string.Format(
						CultureInfo.InvariantCulture,
						"{0}. ({1} - {2}): {3}\r\n{4}",
						entryCounter++,
						DateTime.Now,
						Environment.TickCount,
						entryText,
						stack
					)
				);
			}
			catch (Exception)
			{
				//Do not fail execution if error occurred
			}
			finally
			{
				syncMutex.ReleaseMutex();
			}
		}

		private static string GetCallStack()
		{
			StringBuilder stack = new StringBuilder();
			// Passing true asks for file information in each frame, though only the type and
			// method names are written.
			StackTrace trace = new StackTrace(true);
			StackFrame[] frames = trace.GetFrames();

			// Starts at index 2 to skip GetCallStack and WriteEntry themselves. The walk stops at
			// the first frame whose type is outside the jalsaRen namespaces.
			for (int i = 2; i < frames.Length; ++i)
			{
				StackFrame frame = frames[i];
				MethodBase method = frame.GetMethod();

				if (!method.ReflectedType.FullName.StartsWith("jalsaRen."))
					break;

				stack.AppendLine(
					string.Format("{0}.{1}",
						method.ReflectedType.FullName,
						method.Name
					)
				);
			}
			return stack.ToString();
		}
	}
}
