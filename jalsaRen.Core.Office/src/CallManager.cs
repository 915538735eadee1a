using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Telephony;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Thread = jalsaRen.Core.Threading.Thread;

namespace jalsaRen.Core.Office
{
    #region Class CallManager
    /// <summary>
    /// Class for outlook phone calls.
    /// </summary>
    public static class CallManager
    {
        #region Fields

        private static TelephonyCallDialogBase _activeDialog = null;
        private static object _syncLock = new object();

        #endregion

        #region Properties

        /// <summary>
        /// Whether any call is active.
        /// </summary>
        public static bool ActiveCall
        {
            get { return _activeDialog != null; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Receive phone call and opens call dialog.
        /// </summary>
        /// <param name="incomingCall">Incomming call from phone.</param>
        public static void ReceivePhoneCall(IncomingCall incomingCall)
        {
            // check usage of telephone conntecting plugins
            if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(
                Functionality.TapiIntegration))
            {
                return;
            }

            // Checked before switching to the GUI thread, so a second caller fails here instead of
            // queuing. The real guard is the re-check under the lock below, since ReceivePhoneCall
            // may be called while a dialog is still being created.
            if (ActiveCall)
            {
                throw new InvalidOperationException("There is already active call");
            }

            AgentLoader.ExecuteActionInGuiThread(delegate
            {
                try
                {
                    TelephonyCallDialogBase dialog;
                    lock (_syncLock)
                    {
                        // Another GUI action may have set the dialog between the earlier check and
                        // this lock; the first one wins and later ones return without opening a
                        // second dialog.
                        if (_activeDialog != null)
                        {
                            // dialog was already created, have to do nothing
                            return;
                        }
                        // The field and the local are set together under the lock. Show runs after
                        // the lock is released, so the lock is not held while the form opens.
                        dialog = _activeDialog = new InboundCallDialog(FormManager.Instance.ItemStore, incomingCall);
                        // The handler clears the field when this dialog closes, and that makes
                        // ActiveCall false again.
                        _activeDialog.FormClosed += activeDialog_FormClosed;
                    }
                    dialog.Show();
                }
                catch (Exception ex)
                {
                    // Errors are only logged here because the action runs on the GUI thread, where
                    // no caller could catch them.
                    Logger.LogError("Unhandled exception in ReceivePhoneCall", ex);
                }
            });
        }

        /// <summary>
        /// Places phone call and opens call dialog.
        /// </summary>
        /// <param name="telephoneNumber">phone number to be called.</param>
        /// <param name="parentItem">Parentitem for journal entry.</param>
        /// <param name="createNewJournal">Create new journal entry if true, otherwise don't.</param>
        public static void PlacePhoneCall(string telephoneNumber, OutlookItem parentItem, bool createNewJournal = false)
        {
            // check usage of telephone conntecting plugins
            if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(
                Functionality.TapiIntegration))
            {
                return;
            }

            // verify that there's no call in progress
            if (ActiveCall || LineManager.IsLineBusy)
            {
                MessageBoxHelper.Inform(StaticCachedResourceStringManager.GetResourceString(
                    Assembly.GetAssembly(typeof(jalsaRenPhoneBox)), "LINE_IS_BUSY"), MessageBoxButtons.OK);
                return;
            }

            // Dialling and polling run on a separate STA thread so the GUI thread is not blocked
            // while it waits for the call state.
            Thread.RunInNewStaThread(delegate
            {
                try
                {
                    OutgoingCall outgoingCall = LineManager.Call(telephoneNumber);

                    // wait until call receives status initiated
                    while (outgoingCall.CallState == CallState.Unknown)
                    {
                        // If the line reports the call back first and a dialog opens that way,
                        // this thread stops instead of opening an outbound dialog.
                        if (_activeDialog != null)
                        {
                            // we've received call from line, and dialog was opened, nothing more to do in this thread
                            return;
                        }

                        // The state is polled every 100 ms, with no time limit, until it leaves
                        // Unknown.
                        System.Threading.Thread.Sleep(100);
                    }

                    // Idle and Disconnected (ended or busy) both mean the call was not initiated, so no dialog is opened.
                    if ((outgoingCall.CallState == CallState.Idle) || (outgoingCall.CallState == CallState.Disconnected))
                    {
                        // call was not initiated, busy signal, therefore can't open dialog
                        return;
                    }

                    AgentLoader.ExecuteActionInGuiThread(delegate
                    {
                        TelephonyCallDialogBase dialog;
                        lock (_syncLock)
                        {
                            // The same first-wins check as for incoming calls; whichever path
                            // creates the dialog first keeps it.
                            if (_activeDialog != null)
                            {
                                // dialog was already created, have to do nothing
                                return;
                            }
                            dialog = _activeDialog = new OutboundCallDialog(FormManager.Instance.ItemStore, outgoingCall, parentItem, createNewJournal);
                            _activeDialog.FormClosed += activeDialog_FormClosed;
                        }
                        dialog.Show();
                    });
                }
                catch (Exception ex)
                {
                    Logger.LogError("Unhandled exception in PlacePhoneCall", ex);
                }
            });

            // This runs right after the thread is started, so the journal entry is created without
            // waiting for the call or its dialog.
            if (createNewJournal)
            {
                LineManager.CreateNewJournal(
                    FormManager.Instance.ItemStore,
                    FormManager.Instance.PermissionsManager.UserGuid,
                    parentItem,
                    telephoneNumber,
                    false,
                    null,
                    null);
            }
        }

        /// <summary>
        /// Answers phone call.
        /// </summary>
        /// <exception cref="InvalidOperationException">If there is no active call to answer.</exception>
        public static void AnswerPhoneCall()
        {
            if (!ActiveCall)
            {
                throw new InvalidOperationException("There is no active call to answer");
            }

            // The dialog is used through SafeInvoke so that its methods run on its own thread. The
            // field is read again inside the delegate, after the ActiveCall check.
            _activeDialog.SafeInvoke(
                (MethodInvoker)delegate
                                   {
                                       _activeDialog.AnswerCall();
                                   });
        }

        /// <summary>
        /// Save current call info and create new journal with call's information.
        /// </summary>
        public static void CreateNewJournal()
        {
            // There is no ActiveCall check here, unlike the answer and disconnect methods, so
            // callers must make sure a dialog exists.
            _activeDialog.SafeInvoke(
                (MethodInvoker)delegate
                                   {
                                       _activeDialog.CreateNewJournal(false, null);
                                   });
        }

        /// <summary>
        /// Disconnects phone call.
        /// </summary>
        /// <exception cref="InvalidOperationException">If there is no active call to disconnect.</exception>
        public static void DisconnectPhoneCall()
        {
            if (!ActiveCall)
            {
                throw new InvalidOperationException("There is no active call to disconnect");
            }

            _activeDialog.SafeInvoke(
                (MethodInvoker)delegate
                                   {
                                       _activeDialog.DisconnectCall();
                                   });
        }

        /// <summary>
        /// Whether there is an active call dialog of type incoming call.
        /// </summary>
        public static bool IsActiveCallOfIncomingType()
        {
            if (_activeDialog == null)
            {
                return false;
            }
            
            return (_activeDialog as InboundCallDialog) != null;
        }

        #region Private Methods

        private static void activeDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (_syncLock)
            {
                // Only the dialog that is currently registered clears the field, so a late close
                // event from an older dialog cannot drop a newer one.
                if ((object)_activeDialog != sender)
                {
                    return;
                }
                _activeDialog = null;
            }
        }

        #endregion
        #endregion
    }
    #endregion
}
