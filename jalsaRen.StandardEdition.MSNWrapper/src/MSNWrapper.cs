/*
 * Wraps a locally installed MSN Messenger client so callers can query a contact's status or open a
 * chat window with that contact. InitializeMsn records whether the client is installed and
 * connects if its process is already running. Each later status or chat call first checks the
 * connection and the signed-in state. It then calls CheckMessangerAvailability, which drops the
 * connection if the process has exited and may ask subscribers, through RunRequest, whether to
 * launch the client. Any state that is not usable yields Unknown, MessengerNotRunning or no action
 * instead of an exception.
 */
using System;
using Microsoft.Win32;

using jalsaRen.Core;
using jalsaRen.Core.Interfaces;

using MessengerAPI;
using System.Diagnostics;

namespace jalsaRen.StandardEdition.MSNWrapper
{
    /// <summary>
    /// Summary description for MSNWrapper.
    /// </summary>
    public class MSNWrapper : IMSNWrapper
    {
        // flag for checking: whether the MSN Messenger is installed
        private bool installed;
        /// <summary>
        /// Null means there is no connection; it is set only by CreateMsnConnection and cleared by
        /// CheckMessangerAvailability when no client process is found.
        /// </summary>
        private MessengerClass messenger;
        /// <summary>
        /// Handlers return true to have the client launched when it is not running; with no
        /// subscriber, nothing is launched.
        /// </summary>
        public event MsnRunRequestEventHandler RunRequest;

        /// <summary>
        /// Must run before GetContactStatus or StartChat can succeed; until then messenger stays
        /// null and both calls bail out early.
        /// </summary>
        public void InitializeMsn()
        {
            // Installed counts as true if either the per-user registry value exists or the default
            // program file is present.
            this.installed = jalsaRen.Core.RegistrySettings.IsUserSetting(
                    @"Software\Microsoft\MSNMessenger", "MessengerPath")
                    || System.IO.File.Exists(Environment.ExpandEnvironmentVariables(@"%ProgramFiles%\Messenger\msmsgs.exe"));
            if (this.installed && this.IsRunning)
                this.CreateMsnConnection();
        }

        public MessengerStatusEnum GetContactStatus(string contactName)
        {
            if (string.IsNullOrEmpty(contactName))
                return MessengerStatusEnum.Unknown;

            // Both status and chat require a live connection and a signed-in user; any other state
            // reports Unknown rather than throwing.
            if (this.messenger == null || !this.IsUserLoggedIn)
                return MessengerStatusEnum.Unknown;

            // string.Equals is ordinal and case-sensitive, so asking for "Bob@x" while signed in
            // as "bob@x" does not count as the user's own name.
            if (this.messenger.MySigninName.Equals(contactName))
                return MessengerStatusEnum.Unknown;

            // This can replace the connection: if the process has exited it is dropped, and if a
            // RunRequest handler agrees, the client is started and a fresh connection is made.
            this.CheckMessangerAvailability();

            // Still null here means the client is not running and was not started.
            if (this.messenger == null)
                return MessengerStatusEnum.MessengerNotRunning;

            IMessengerContact contact = this.messenger.GetContact(contactName,
                                                            this.messenger.MyServiceId) as IMessengerContact;
            if (contact == null)
                return MessengerStatusEnum.Unknown;


            switch (contact.Status)
            {
                case MISTATUS.MISTATUS_ONLINE:
                    return MessengerStatusEnum.Online;
                case MISTATUS.MISTATUS_OFFLINE:
                    return MessengerStatusEnum.Offline;
                case MISTATUS.MISTATUS_AWAY:
                    return MessengerStatusEnum.Away;
                case MISTATUS.MISTATUS_BUSY:
                    return MessengerStatusEnum.Busy;
                case MISTATUS.MISTATUS_BE_RIGHT_BACK:
                    return MessengerStatusEnum.BeInAMinute;
                case MISTATUS.MISTATUS_OUT_TO_LUNCH:
                    return MessengerStatusEnum.Lunch;
                // On-the-phone and idle are reported as Away because MessengerStatusEnum has no
                // matching value.
                case (MISTATUS.MISTATUS_ON_THE_PHONE):
                case (MISTATUS.MISTATUS_IDLE):
                    return MessengerStatusEnum.Away;
                default:
                    return MessengerStatusEnum.Unknown;
            }
        }

        /// <summary>
        /// Follows the same guard order as GetContactStatus, but fails silently instead of
        /// returning a status.
        /// </summary>
        public void StartChat(string contactName)
        {
            if (string.IsNullOrEmpty(contactName))
                return;

            if (this.messenger == null || !this.IsUserLoggedIn)
                return;

            if (this.messenger.MySigninName.Equals(contactName))
                return;

            this.CheckMessangerAvailability();

            if (this.messenger != null)
            {
                IMessengerContact contact = this.messenger.GetContact(contactName,
                                                                      this.messenger.MyServiceId) as IMessengerContact;
                if (contact != null)
                    this.messenger.InstantMessage(contact);
            }
        }

        /// <summary>
        /// Checks if process is running.
        /// </summary>
        /// <param name="processName">Name of the process to check.</param>
        /// <returns>True if process is running and False otherwise.</returns>
        public bool IsProcessRunning(string processName)
        {
            // Process names are matched without the ".exe" extension.
            Process[] r = Process.GetProcessesByName(processName);
            if (r != null && r.Length > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Checks if messengers are running
        /// </summary>
        public bool IsRunning
        {
            // Either of the two known client executables counts as running.
            get { return this.IsProcessRunning("msnmsgr") || this.IsProcessRunning("msmsgs"); }
        }


        /// <summary>
        /// Checks the messanger availability and notify the user
        /// </summary>
        private void CheckMessangerAvailability()
        {
            if (!this.installed)
                return;

            bool isRunning = this.IsRunning;
            if (!isRunning)
                this.messenger = null;

            // The event is raised only when the process is missing and at least one handler is
            // attached.
            if (!isRunning && this.RunRequest != null
                && this.RunRequest(this, new EventArgs()))
            {
                this.StartMessengerApp();
                isRunning = true;
            }

            // A connection is only made when none exists, so a live connection is reused.
            if (this.messenger == null)
                if (isRunning)
                    this.CreateMsnConnection();
        }

        /// <summary>
        /// Starts Messenger
        /// </summary>
        private void StartMessengerApp()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\MSNMessenger\");
            if (key == null)
                return;
            string installationDirectory = key.GetValue("InstallationDirectory") as string;

            Process process = new Process();
            // The registry value is concatenated directly, so it must end with a backslash, e.g.
            // "C:\Apps\Messenger\" gives "C:\Apps\Messenger\msnmsgr.exe"; a missing value leaves
            // just "msnmsgr.exe".
            process.StartInfo.FileName = installationDirectory + @"msnmsgr.exe";

            process.Start();
            // Blocks until the new client is idle, so the connection made right after targets a
            // ready client.
            process.WaitForInputIdle();
        }

        /// <summary>
        /// Checks whether user is logged in the MSN Messenger.
        /// </summary>
        private bool IsUserLoggedIn
        {
            get
            {
                // Dereferences messenger without a check, so callers must test it for null first.
                // Transitional and unknown states count as signed out, and any other status counts
                // as signed in.
                if (this.messenger.MyStatus == MISTATUS.MISTATUS_LOCAL_CONNECTING_TO_SERVER
                    || this.messenger.MyStatus == MISTATUS.MISTATUS_LOCAL_DISCONNECTING_FROM_SERVER
                    || this.messenger.MyStatus == MISTATUS.MISTATUS_LOCAL_FINDING_SERVER
                    || this.messenger.MyStatus == MISTATUS.MISTATUS_LOCAL_SYNCHRONIZING_WITH_SERVER
                    || this.messenger.MyStatus == MISTATUS.MISTATUS_UNKNOWN)
                    return false;

                return true;
            }
        }

        private void CreateMsnConnection()
        {
            try
            {
                // Creating the COM class attaches to the running client; if this throws, messenger
                // keeps its earlier value.
                this.messenger = new MessengerClass();
            }
            catch
            {
                // A failed connection is only logged; messenger stays null and callers report
                // Unknown.
                Logger.LogEntry("Cannot connect to the MSN Messenger.", jalsaRen.Core.Enums.LogEntryType.leWarning);
            }
        }
    }
}
