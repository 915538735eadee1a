/*
 * Declares a messenger wrapper that reports a contact's status, initializes the messenger, starts
 * chats and exposes whether it is running.
 */
using System;

namespace jalsaRen.Core.Interfaces
{

	/// <summary>
	/// Summary description for IMSNWrapper.
	/// </summary>
	public interface IMSNWrapper
	{
		MessengerStatusEnum GetContactStatus(string contact);

        void InitializeMsn();
		void StartChat(string contact);

		bool IsRunning
		{
			get;
		}

        event MsnRunRequestEventHandler RunRequest;
	}

	public enum MessengerStatusEnum 
	{
		Online, 
		Away, 
		Offline, 
		Busy, 
		Lunch, 
		BeInAMinute, 
		DoNotDisturb, 
		Unknown, 
		NotInMyContacts, 
		MessengerNotRunning
	};

    /// <summary>
    /// RunRequest handlers return a bool, so the raiser gets an answer back from the handler.
    /// </summary>
    public delegate bool MsnRunRequestEventHandler(object sender, EventArgs e);
}
