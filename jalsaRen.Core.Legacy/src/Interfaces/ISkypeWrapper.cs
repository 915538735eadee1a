/*
 * Declares a Skype wrapper that reports a user's status, tells whether Skype runs, calls or
 * messages a user, hangs up, and raises call start and end events.
 */
using System;

namespace jalsaRen.Core.Interfaces
{
	public interface ISkypeWrapper
	{
	  SkypeStatusEnum GetSkypeUserStatus(string userName);
		bool IsRunning();
		bool CallUser(string userName);
		bool SendMessage(string userName);
		void HangUp();
	  void InitializeSkype();
		event EventHandler CallEnded;
		event EventHandler CallStarted;
	}

	public enum SkypeStatusEnum
	{
		Online,
		Offline,
		Away,
		DoNotDisturb,
		SkypeMe,
		NotAvailable,
		SkypeOut,
		Unknown,
		SkypeNotRunning,
    NoSkype
	}
}
