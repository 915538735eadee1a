/*
 * Translates a synchronization exception into status text, icon, notification and log settings by
 * asking an ordered list of handlers whether they recognise it. The first handler that accepts
 * either the exception itself or its base exception is run against the synchronize thread, and its
 * properties become the out values. When no handler accepts, the per-instance default provider
 * supplies them. The handler list is static and shared by all instances, and every handler in it
 * is reset after its values are read.
 */
using System;
using System.Collections.Generic;

using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Synchronization.SynchronizationExceptionInfoProviders;

namespace jalsaRen.Core.Synchronization
{
    internal class SynchronizationExceptionInfoProvider
    {
        /// <summary>
        /// Order sets priority: the loop stops at the first handler that accepts, so a more
        /// specific handler must come before a broader one that would also match the same
        /// exception.
        /// </summary>
        private static readonly List<SynchronizationExceptionInfoProviderBase> _infoProviders = new List<SynchronizationExceptionInfoProviderBase>
                                                                          {
                                                                              //-- Handlers for concrete exceptions.
                                                                              new UserNameChangedLoginExceptionInfoProvider(),
                                                                              new AuthenticationExceptionInfoProvider(),
                                                                              new InternetConnectionExceptionInfoProvider(),
                                                                              new BinaryDataNotReadyExceptionInfoProvider(),
                                                                              new UnknownColumnExceptionInfoProvider(),
                                                                              new ItemUploadRequiredExceptionInfoProvider(),
                                                                              new WebExceptionInfoProvider(),
                                                                              new ThreadAbortExceptionInfoProvider(),
                                                                              new jalsaRenWebServiceExceptionInfoProvider(),
                                                                              new COMExceptionInfoProvider(),
                                                                              new SqlExceptionInfoProvider(),
                                                                              new SynchronizationSuspendedExceptionInfoProvider(),
                                                                              new UserFriendlyMessageWebServiceExceptionInfoProvider()
                                                                              //-- Do not add Default exception handler here (use defaultInfoProvider variable instead).
                                                                          };
        private readonly SynchronizeThread synchronizeThread;
        /// <summary>
        /// Used only when no listed handler accepts. It is not in the list, so Process never runs
        /// it, never resets it, and never records a last error for it.
        /// </summary>
        private readonly SynchronizationExceptionInfoProviderBase defaultInfoProvider = new DefaultInfoProvider();

        public SynchronizationExceptionInfoProvider(SynchronizeThread synchronizeThread)
        {
            if (synchronizeThread == null)
                throw new ArgumentNullException("synchronizeThread");

            this.synchronizeThread = synchronizeThread;
        }

        public void Process(
          Exception exception,
          bool isUpload,
          out string statusText,
          out ConnectionStatusEnum statusIcon,
          out bool showNotification,
          out bool forceNotification,
          out BaloonNotification ballonNotification,
          out DialogNotification dialogNotification,
          out LogEntryType logEntryType)
        {
            var infoProvider = this.defaultInfoProvider;
            // GetBaseException returns the innermost exception of the chain, so handlers can match
            // either the outer wrapper or the root cause.
            var baseException = exception.GetBaseException();
            foreach (var provider in _infoProviders)
            {
                var handledException = this.Process(provider, exception, baseException);
                if (handledException != null)
                {
                    // The handler receives whichever layer it accepted, which is not always the
                    // outer exception, and it runs before its properties are copied out below.
                    provider.Process(this.synchronizeThread, isUpload, handledException);
                    if (provider.SetLastErrorEncountered)
                    {
                        // Recorded only for a matching handler that requests it. When the default
                        // provider is used, no last error is set.
                        ApplicationSettings.SetLastErrorEncountered();
                    }

                    infoProvider = provider;
                    break;
                }
            }

            statusText = infoProvider.StatusText;
            statusIcon = infoProvider.StatusIcon;
            showNotification = infoProvider.ShowNotification;
            forceNotification = infoProvider.ForceNotification;
            ballonNotification = infoProvider.BallonNotification;
            dialogNotification = infoProvider.DialogNotification;
            logEntryType = infoProvider.LogEntryType;

            // Every listed handler is reset, not only the one that matched, so the next call
            // starts from reset handlers.
            foreach (var provider in _infoProviders)
            {
                provider.Reset();
            }
        }

        private Exception Process(SynchronizationExceptionInfoProviderBase infoProvider, Exception exception, Exception baseException)
        {
            // The outer exception is tested first, so a handler that accepts both layers gets the
            // outer one. Null means this handler accepts neither.
            if (infoProvider.IsHandled(exception))
            {
                return exception;
            }

            if (infoProvider.IsHandled(baseException))
            {
                return baseException;
            }

            return null;
        }
    }
}
