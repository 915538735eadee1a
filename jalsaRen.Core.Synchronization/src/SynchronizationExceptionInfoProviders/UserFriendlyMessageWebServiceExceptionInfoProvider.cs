/*
 * Turns a web service exception that carries a server-written message into a critical balloon and,
 * for Pohoda synchronization and trigger responses, into parameters for remote item commands.
 * Process first builds the balloon, whose click action comes from GetNotificationCallBack, then
 * asks GetRecordParameters again to decide whether the item opens at once. Each call to
 * GetRecordParameters builds a fresh table, so the balloon callback and the immediate command get
 * separate tables. Other response types give no parameters and no callback, so only the plain
 * message is shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using System.Linq;

namespace jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders
{
    /// <summary>
    /// Shows the server's own user message, and opens the related item when the response names one.
    /// </summary>
    internal class UserFriendlyMessageWebServiceExceptionInfoProvider : SynchronizationExceptionInfoProviderBase
    {
        public override bool IsHandled(System.Exception exception)
        {
            return exception is jalsaRenUserFriendlyMessageWebServiceException;
        }

        public override void Process(SynchronizeThread synchronizeThread, bool isUpload, System.Exception exception)
        {
            // The cast relies on IsHandled having accepted the exception; any other exception type
            // here throws InvalidCastException.
            var userFriendlyMessageWebServiceException = (jalsaRenUserFriendlyMessageWebServiceException)exception;
            StatusIcon = ConnectionStatusEnum.Error;
            ShowNotification = true;
            // The callback may be null, for example for a response type that GetRecordParameters
            // does not recognise.
            BallonNotification = new BaloonNotification(userFriendlyMessageWebServiceException.UserFriendlyMessage, NotifyInfoFlags.Critical, GetNotificationCallBack(userFriendlyMessageWebServiceException));

            var parameters = GetRecordParameters(userFriendlyMessageWebServiceException.WebServiceResponse);
            // When the item can be located it is opened in the explorer immediately; otherwise the
            // balloon is forced so the message is not lost.
            if (parameters != null && parameters.ContainsKey("ItemId") && parameters.ContainsKey("FolderName"))
            {
                RemoteObjectCaller.ExecuteCommand(Enums.RemoteCommands.ShowItemInExplorer, parameters);
            }
            else
            {
                ForceNotification = true;
            }
        }

        private Hashtable GetRecordParameters(GeneralResponse response)
        {
            if (response is PohodaSynchronizationResponse pohodaSynchronizationResponse)
            {
                // The Pohoda table always carries the message, a fixed title and the error type;
                // the item keys are added below only when an import response exists.
                var parameters = new Hashtable
                {
                    { "InfoMessage", response.UserFriendlyDescription },
                    { "InfoMessageTitle", "Stormware Pohoda" },
                    { "WindowNotificationType", NotificationType.Error }
                };

                // Single throws if there is more than one import response; a null list skips the
                // item keys.
                var importResponse = pohodaSynchronizationResponse.ImportResponses?.Single();
                if (importResponse != null)
                {
                    parameters.Add("ItemId", importResponse.ItemGuid);
                    parameters.Add("FolderName", importResponse.FolderName);
                }
                
                return parameters;
            }
            
            if (response is TriggerResponse triggerResponse)
            {
                // A trigger response always adds both item keys, even when their values are null,
                // so the callers' key checks always pass for it.
                return new Hashtable
                {
                    { "ItemId", triggerResponse.ItemGuid },
                    { "FolderName", triggerResponse.FolderName },
                    { "InfoMessage", triggerResponse.UserFriendlyDescription },
                    { "InfoMessageTitle", triggerResponse.ApplicationName },
                    { "WindowNotificationType", NotificationType.Error }
                };
            }

            // A null response also ends here, because the type patterns above do not match null.
            return null;
        }

        private Action GetNotificationCallBack(jalsaRenUserFriendlyMessageWebServiceException webServiceException)
        {
            var recordParameters = GetRecordParameters(webServiceException.WebServiceResponse);
            // This is the same key test Process uses, so a clickable item here also means Process
            // opens it in the explorer at once.
            if (recordParameters != null && recordParameters.ContainsKey("ItemId") && recordParameters.ContainsKey("FolderName"))
            {
                return () => RemoteObjectCaller.ExecuteCommand(Enums.RemoteCommands.ShowItemInNewWindow, recordParameters);
            }

            // A Pohoda response without import results leads to the Pohoda synchronization page of
            // the administration application.
            if (webServiceException.WebServiceResponse is PohodaSynchronizationResponse && (webServiceException.WebServiceResponse as PohodaSynchronizationResponse).ImportResponses == null)
            {
                return () => jalsaRen.Core.GUI.Helpers.AdminAppHelper.StartAdministrationApplication("SynchronizationWithPohoda");
            }

            // With no callback, clicking the balloon does nothing beyond its default behaviour.
            return null;
        }
    }
}
