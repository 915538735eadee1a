using System;
using System.ServiceProcess;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.WmiWrapper
{
    public class ServiceWrapper
    {
        #region Properties...

        private string ServiceName { get; set; }

        #endregion
        
        #region Constructor...

        public ServiceWrapper(string serviceName)
        {
            this.ServiceName = serviceName;
        }

        public ServiceWrapper(ConnectionStringParser connectionStringParser)
            : this (connectionStringParser.ServiceName)
        {
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Tries to run the service.
        /// </summary>
        /// <param name="waitTimeToRun">Time in milliseconds to wait for after attempt to run the service in case
        /// the service takes longer to run.</param>
        /// <returns>Returns True if the service is running (or has been running), otherwise false</returns>
        public bool RunService(int waitTimeToRun = 0)
        {
            if (string.IsNullOrEmpty(ServiceName))
                throw new ArgumentException("Specified argument is empty", "serviceName");

            // Returns false rather than throwing for unknown services, since ServiceController
            // would fail on them.
            if (! IsServiceRegistered(ServiceName))
                return false;

            try
            {
                using (var service = new ServiceController(this.ServiceName))
                {
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Running:
                            {
                                return true;
                            }
                        case ServiceControllerStatus.PausePending:
                        case ServiceControllerStatus.Paused:
                            {
                                // A pending pause must finish before Continue is valid.
                                service.WaitForStatus(ServiceControllerStatus.Paused);
                                service.Continue();
                                break;
                            }
                        case ServiceControllerStatus.Stopped:
                        case ServiceControllerStatus.StopPending:
                            {
                                // A pending stop must finish before Start is valid.
                                service.WaitForStatus(ServiceControllerStatus.Stopped);
                                service.Start();
                                break;
                            }
                    }

                    if (waitTimeToRun != 0)
                        service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(waitTimeToRun));
                    else
                        service.WaitForStatus(ServiceControllerStatus.Running);

                    service.Refresh();

                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        return true;
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                // The base exception is inspected because the Win32 error may be wrapped.
                var targetSite = ex.GetBaseException();
                if (targetSite is System.ComponentModel.Win32Exception
                    && ((System.ComponentModel.Win32Exception)targetSite).NativeErrorCode == 1056)
                {
                    // The instance of the service is already running
                    return true;
                }

                Logger.LogError("Could not force service to run", ex);

                return false;
            }
        }

        /// <summary>
        /// Checks if the service is registered on the machine
        /// </summary>
        /// <returns>Returns True if the service is registered, otherwise false</returns>
        public bool IsServiceRegistered()
        {
            return IsServiceRegistered(ServiceName);
        }

        /// <summary>
        /// Checks if the service is running
        /// </summary>
        /// <returns>Returns True if the service is running, otherwise false</returns>
        public bool IsServiceRunning()
        {
            return GetServiceStatus(ServiceName) == ServiceControllerStatus.Running;
        }

        #endregion

        #region Private methods...

        /// <summary>
        /// Check if the service is registered on the machine
        /// </summary>
        /// <returns>Returns True if the service is registered, otherwise false</returns>
        private bool IsServiceRegistered(string serviceName)
        {
            // Service names are compared without regard to case.
            return Array.Exists(ServiceController.GetServices(), x => String.Compare(x.ServiceName, serviceName, StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Returns the status (running, stopped...) of the specified service
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns>Status of the service</returns>
        private ServiceControllerStatus GetServiceStatus(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                // Throws for an unregistered service; callers are expected to check registration
                // first.
                return service.Status;
            }
        }
        #endregion
    }
}
