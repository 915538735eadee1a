/*
 * Holds a required path for derived file and directory helpers. It retries an action on that path
 * while the action fails with an IOException that IsFileIsBeingUsedByAnotherProcessException
 * accepts, sleeping between tries until the timeout is used up. Any other IOException is logged
 * with its error code and rethrown.
 */
using System;
using System.IO;
using System.Threading;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core
{
	public class SafeFileSystemOperations
	{
		private readonly string path;
		private const int BASE_WAITING_DELAY = 500;

		public SafeFileSystemOperations(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			this.path = path;
		}

		protected string FilePath
		{
			get
			{
				return path;
			}
		}

		protected bool TryRepeatAction(int timeout, Action action)
		{
			IOException lastBreakingException;
			return TryRepeatAction(timeout, action, out lastBreakingException);
		}

		protected bool TryRepeatAction(int timeout, Action action, out IOException lastBreakingException)
		{
			if (timeout <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(timeout), "Timeout has to be a positive number of milliseconds.");
			}

			lastBreakingException = null;

			var sleepCoefficient = 0;

			while (timeout >= 0)
			{
				try
				{
					action();
					return true;
				}
				catch (IOException ex)
				{
					lastBreakingException = ex;
					if (!ex.IsFileIsBeingUsedByAnotherProcessException())
					{
						int errorCode = ex.GetErrorCode();

						Logger.LogWarning($"TryRepeatAction failed with error code = {errorCode}", ex);
						throw;
					}
				}

				if (timeout == 0)
				{
					break;
				}

				sleepCoefficient++;
				// Waits grow as 500, 2000 and 4500 ms, each capped at the budget left. With a
				// timeout of 1000, tries come at about 0, 500 and 1000 ms, and then false is
				// returned.
				int sleepTime = Math.Min(sleepCoefficient * sleepCoefficient * BASE_WAITING_DELAY, timeout);
				timeout -= sleepTime;
				Thread.Sleep(sleepTime);
			}

			return false;
		}
	}
}
