using System.Diagnostics;
using System.IO;

namespace jalsaRen.Core.WmiWrapper
{
	/// <summary>
	/// A helper class used to run a service with administrative privileges
	/// </summary>
	public class ServiceStarter
	{
        #region Properties...

        /// <summary>
        /// Name of the service which will be started if it's not running already
        /// </summary>
        private string serviceName;

        #endregion

        #region Constructor...

        /// <summary>
        /// Creates a <code>ServiceStarter</code> used to start a service with administrative privileges
        /// </summary>
        /// <param name="serviceName">Name of the service to start</param>
        public ServiceStarter(string serviceName)
        {
            this.serviceName = serviceName;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Checks if the service needs to be started
        /// </summary>
        /// <returns>Returns True if the service needs to be started, otherwise false</returns>
        public bool IsStartRequired()
        {
            var service = new ServiceWrapper(serviceName);
            return service.IsServiceRegistered() && (! service.IsServiceRunning());
        }

        /// <summary>
        /// Starts the service
        /// </summary>
        /// <returns>Returns True if the server was started successfully, otherwise false</returns>
        public bool Start()
        {
			// Starting goes through a separate helper executable shipped in the install folder,
			// which receives the service name as its only argument.
			var executablePath = Path.Combine(ApplicationSettings.InstallPath, "ServiceStarter.exe");
            var processStartInfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                FileName = executablePath,
                Arguments = serviceName
            };

            try
            {
                // The helper is run elevated, which may show a UAC prompt.
                using (var process = Utility.RunEvaluated(processStartInfo))
                {
                    process.WaitForExit();
                    // Exit code 0 is the helper's only success signal.
                    return process.ExitCode == 0;
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // EWY-8750 Do not log exception if it's not a real error
                // (Operation was cancelled by user because of continuous UAC prompts)
                if (ex.NativeErrorCode == 1223)
                    return false;

                Logger.LogError(string.Format("Unable to start SQL Server ({0}) service", serviceName), ex);
                return false;
            }
        }

        #endregion
    }
}
