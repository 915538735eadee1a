/*
 * Maps an exception to a user-facing reaction, judged by its innermost base exception, and reports
 * whether it was handled. The web service return codes for a missing record or a moved service log
 * an error, show a message and restart the application. A full data storage logs a warning and
 * shows a message. Network and socket failures show a message and exit the application. Any other
 * exception returns false, so the caller keeps handling it.
 */
using System;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using System.Net;
using System.Net.Sockets;

namespace jalsaRen.Core.Administration.AdministrationPage.Helpers
{
    public class ResolveExceptionHelper
    {
        private Exception exception;

        public ResolveExceptionHelper(Exception exception)
        {
            this.exception = exception;
        }

        public bool Resolve()
        {
            // GetBaseException follows InnerException down to the innermost exception, so a
            // service or network error wrapped in other exceptions is still recognised.
            Exception baseException = exception.GetBaseException();
            if (baseException is jalsaRenWebServiceException)
            {
                var webServiceException = baseException as jalsaRenWebServiceException;

                switch (webServiceException.ReturnCode)
                {
                    case enReturnCode.recordNotFound:
                        {
                            Logger.LogError(exception.Message, exception);
                            MessageBoxHelper.ShowError(this.GetResourceString("WarnLoginFailed"));

                            System.Windows.Forms.Application.Restart();
                            return true;
                        }

                    case enReturnCode.databaseOrWebserviceIsNotOnItsNewLocation:
                        {
                            Logger.LogError(exception.Message, exception);
                            MessageBoxHelper.ShowError(
                                String.Format(this.GetResourceString("WarnWebServiceWasMoved"), webServiceException.Message));

                            System.Windows.Forms.Application.Restart();
                            return true;
                        }

                    // Storage full is the only handled case that keeps the application running.
                    case enReturnCode.rcDataStorageFull:
                        {
                            Logger.LogWarning(exception.Message, exception);
                            MessageBoxHelper.ShowError(this.GetResourceString("WarnCloudStorageIsFull"));
                            return true;
                        }
                }
            }
            else if (baseException is WebException || baseException is SocketException)
            {
                Logger.LogError(exception.Message, exception);
                MessageBoxHelper.ShowError(this.GetResourceString("WarnUnableToConnectToWebService"));

                System.Windows.Forms.Application.Exit();
                return true;
            }

            // Also reached for web service return codes the switch does not list.
            return false;
        }
    }
}
