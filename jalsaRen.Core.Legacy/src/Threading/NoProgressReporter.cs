/*
 * Implements IProgressReporter for work whose progress is not shown: ReportProgress accepts a
 * percentage and optional text and discards both.
 */
using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Threading
{
	public class NoProgressReporter : IProgressReporter
	{
		public bool Ask(string message)
		{
			throw new NotImplementedException();
		}

		public void Error(string message)
		{
			throw new NotImplementedException();
		}

		public void Inform(string message)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// No-op
		/// </summary>
		public void ReportProgress(int percent, string text = null)
		{ }
	}
}
