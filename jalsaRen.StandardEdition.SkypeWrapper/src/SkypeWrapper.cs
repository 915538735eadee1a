/*
 * Wraps the Skype COM client to read contacts' online status, place calls, open chats and report
 * call start and end. InitializeSkype records whether the SkypePath user setting exists and
 * connects only if a process named skype is running. CallUser and SendMessage first refresh the
 * connection through CheckSkypeAvailability. They then require an available status and refuse the
 * signed-in user's own handle. All members share the skype and installed fields, so nothing
 * connects until InitializeSkype has set installed.
 */
namespace jalsaRen.StandardEdition.SkypeWrapper {
    using System;
    using jalsaRen.Core;
    using jalsaRen.Core.Interfaces;
    using SKYPE4COMLib;

    public partial class SkypeWrapper : ISkypeWrapper {
        /// <summary>
        /// Null whenever there is no usable connection; the public members test it before touching
        /// the COM object.
        /// </summary>
        private SKYPE4COMLib.Skype skype;
        /// <summary>
        /// Set only by InitializeSkype, so CheckSkypeAvailability does nothing and never reconnects
        /// until that method has run.
        /// </summary>
        private bool installed;

        public event EventHandler CallEnded;

        public event EventHandler CallStarted;

        public void InitializeSkype() {
            installed = RegistrySettings.IsUserSetting("Software\\Skype\\Phone", "SkypePath");
            // Connects at most once here: an existing connection is kept, and without a running
            // process no attach is tried.
            if ((skype == null) && (installed && this.IsRunning())) {
                CreateSkypeConnection();
            }
        }

        public SkypeStatusEnum GetSkypeUserStatus(string userName) {
            // Passes starting as false, so a running client's real status is read rather than
            // SkypeNotRunning.
            return GetSkypeUserStatus(userName, false);
        }

        private SkypeStatusEnum GetSkypeUserStatus(string userName, bool starting) {
            try {
                if (string.IsNullOrEmpty(userName)) {
                    return SkypeStatusEnum.Unknown;
                }
                if (skype == null) {
                    return SkypeStatusEnum.SkypeNotRunning;
                }
                // The status is read only for a running client, and never for the starting
                // overload, which falls through to SkypeNotRunning.
                if (((SKYPE4COMLib.ISkype)skype).Client.IsRunning && (!starting)) {
                    User user = ((SKYPE4COMLib.ISkype)skype).get_User(userName);
                    if (user != null) {
                        switch (user.OnlineStatus) {
                            case SKYPE4COMLib.TOnlineStatus.olsAway:
                                return SkypeStatusEnum.Away;

                            case SKYPE4COMLib.TOnlineStatus.olsDoNotDisturb:
                                return SkypeStatusEnum.DoNotDisturb;

                            case SKYPE4COMLib.TOnlineStatus.olsNotAvailable:
                                return SkypeStatusEnum.NotAvailable;

                            case SKYPE4COMLib.TOnlineStatus.olsOffline:
                                return SkypeStatusEnum.Offline;

                            case SKYPE4COMLib.TOnlineStatus.olsOnline:
                                return SkypeStatusEnum.Online;

                            case SKYPE4COMLib.TOnlineStatus.olsSkypeMe:
                                return SkypeStatusEnum.SkypeMe;

                            case SKYPE4COMLib.TOnlineStatus.olsSkypeOut:
                                return SkypeStatusEnum.SkypeOut;

                            case SKYPE4COMLib.TOnlineStatus.olsUnknown:
                            default:
                                return SkypeStatusEnum.Unknown;
                        }
                    } else {
                        // An unknown user is only logged; the method then returns
                        // SkypeNotRunning rather than a user status.
                        Logger.LogEntry(string.Format("Skype user {0} was not found.", userName), Core.Enums.LogEntryType.leError);
                    }
                }
            } catch (Exception exception) {
                // Any failure while querying the client is logged and reported as
                // Unknown instead of being thrown.
                Logger.LogEntry(string.Format("Failed to get skype status for user {0}. Error={1}", userName, exception.Message), Core.Enums.LogEntryType.leError);
                return SkypeStatusEnum.Unknown;
            }
            // Reached when the client reports it is not running, when starting is true, or when
            // the user was not found.
            return SkypeStatusEnum.SkypeNotRunning;
        }

        private bool IsAvailable(string userName) {
            if (skype == null) {
                return false;
            }
            SkypeStatusEnum skypeUserStatus = GetSkypeUserStatus(userName);
            // Online, Away, DoNotDisturb, NotAvailable, SkypeMe and SkypeOut all count as
            // available. For example, a contact who is Away still gets a call, while Offline
            // returns false.
            if (((skypeUserStatus != SkypeStatusEnum.Offline) && (skypeUserStatus != SkypeStatusEnum.Unknown)) && (skypeUserStatus != SkypeStatusEnum.SkypeNotRunning)) {
                return true;
            }
            return false;
        }

        public bool CallUser(string userName) {
            if (string.IsNullOrEmpty(userName)) {
                return false;
            }
            // Rechecks the process before each action, so a client closed or started since
            // initialization is dropped or attached first.
            CheckSkypeAvailability();
            if (!this.IsAvailable(userName)) {
                return false;
            }
            // An exact match with the signed-in account's handle is refused, so nobody calls
            // themselves.
            if (((SKYPE4COMLib.ISkype)skype).CurrentUser.Handle.Equals(userName)) {
                return false;
            }
            ((SKYPE4COMLib.ISkype)skype).PlaceCall(userName, string.Empty, string.Empty, string.Empty);
            return true;
        }

        public void HangUp() {
            // The COM ActiveCalls collection is indexed from 1, so this finishes the first active
            // call.
            if (skype != null) {
                ((SKYPE4COMLib.ISkype)skype).ActiveCalls[1].Finish();
            }
        }

        public bool SendMessage(string userName) {
            if (string.IsNullOrEmpty(userName)) {
                return false;
            }
            CheckSkypeAvailability();
            if (!this.IsAvailable(userName)) {
                return false;
            }
            if (((SKYPE4COMLib.ISkype)skype).CurrentUser.Handle.Equals(userName)) {
                return false;
            }
            // Only opens a chat window with the contact; no message text is sent.
            Chat chat = ((SKYPE4COMLib.ISkype)skype).CreateChatWith(userName);
            chat.OpenWindow();
            return true;
        }

        public bool IsRunning() {
            // Matches by process name without extension, so any process named skype counts as the
            // client.
            System.Diagnostics.Process[] processesByName = System.Diagnostics.Process.GetProcessesByName("skype");
            if ((processesByName != null) && (processesByName.Length > 0)) {
                return true;
            }
            return false;
        }

        private void CheckSkypeAvailability() {
            if (installed) {
                bool running = IsRunning();
                if (!running) {
                    // A vanished process discards the stale COM object, so the check below builds
                    // a fresh connection once the client runs again.
                    skype = null;
                }
                if (skype == null) {
                    if (running) {
                        CreateSkypeConnection();
                    }
                }
            }
        }

        /// <summary>
        /// Connects to the running client and listens to its call status; a failed connection is
        /// only logged and leaves skype null.
        /// </summary>
        private void CreateSkypeConnection() {
            try {
                skype = new SKYPE4COMLib.Skype();
                // The handler is subscribed before Attach so status changes right after attaching
                // are not missed; Attach(5, false) asks for protocol 5 without waiting for the
                // attach to finish.
                skype.CallStatus += skype_CallStatus;
                ((SKYPE4COMLib.ISkype)skype).Attach(5, false);
            } catch (Exception exception) {
                // Resetting to null keeps a half-built object from being used and lets the next
                // availability check retry.
                skype = null;
                Logger.LogEntry("Cannot connect to Skype. Error=" + exception.Message, Core.Enums.LogEntryType.leError);
            }
        }

        private void skype_CallStatus(SKYPE4COMLib.Call pCall, SKYPE4COMLib.TCallStatus Status) {
            // Failed, Finished, Cancelled and Refused all raise CallEnded, InProgress raises
            // CallStarted, and every other status is ignored.
            switch (Status) {
                case SKYPE4COMLib.TCallStatus.clsFailed:
                case SKYPE4COMLib.TCallStatus.clsFinished:
                case SKYPE4COMLib.TCallStatus.clsCancelled:
                case SKYPE4COMLib.TCallStatus.clsRefused:
                    // A null delegate means no subscribers, so the event is skipped.
                    if (CallEnded != null) {
                        CallEnded(this, new EventArgs());
                    }
                    break;

                case SKYPE4COMLib.TCallStatus.clsInProgress:
                    if (CallStarted != null) {
                        CallStarted(this, new EventArgs());
                    }
                    break;
            }
        }
    }
}
