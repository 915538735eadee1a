/*
 * Runs the external executable configured in IPohodaSettingsProvider to process XML input files.
 * It writes a filled-in ini template to a uniquely named temp file, starts the executable with the
 * user name, password and ini path, and waits up to ExecutionTimeout. On timeout it first closes
 * child processes named StwPh and then kills the main process. Afterwards, even after an error,
 * files still left in the input folder count as unprocessed and are moved to the archive folder:
 * the single named file, or every *.xml in folder mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    public static class PohodaInvoker
    {
        /// <param name="inputFileName">File name which is located in '<see cref="IPohodaSettingsProvider.InputFolderPath"/>'. File will be moved to the archive folder after process execution is finished if it was not processed</param>
        /// <param name="useDatabaseNameIdentifier">If true then <see cref="IPohodaSettingsProvider.PohodaDatabaseName"/> will be used as database identification in generated configuration file</param>
        public static void InvokePohodaForProcessInput(IPohodaSettingsProvider settingsProvider, string inputFileName = null, bool useDatabaseNameIdentifier = true)
        {
            // Any exception in this block is logged and rethrown as
            // PohodaInaccessibleExecutableException, whether it comes from writing the ini file,
            // starting the process or the timeout cleanup. A timeout on its own only logs an error
            // and returns normally.
            try
            {
                // Placeholders 0 to 2 are the user name, the password and the ini path. Each is
                // wrapped in quotes so that a value containing spaces stays one argument.
                const string arguments = @"/XML ""{0}"" ""{1}"" ""{2}""";
                var fileName = CreatePohodaIniFile(settingsProvider, inputFileName, useDatabaseNameIdentifier);

                var userName = settingsProvider.PohodaUserName;
                var userPassword = settingsProvider.PohodaUserPassword;
                var argumentsFormatted = string.Format(arguments, userName, userPassword, fileName);
                // The log line is formatted separately with *** in place of the password, so the
                // logged command line does not contain it.
                Logger.LogDebug("Starting Pohoda process with arguments : '" + string.Format(arguments, userName, "***", fileName) + "'");
                var processParameters = new ProcessStartInfo { FileName = settingsProvider.PohodaExecutablePath, WorkingDirectory = settingsProvider.SynchronizationFolderPath, Arguments = argumentsFormatted, UseShellExecute = false };
                using (var process = Process.Start(processParameters))
                {
                    // On timeout, the StwPh children of this process are closed before the parent
                    // is killed.
                    if (!process.WaitForExit(settingsProvider.ExecutionTimeout))
                    {
                        CloseProcesses("StwPh", process.Id);

                        process.Kill();
                        Logger.LogError("Pohoda did not exited in specified time");
                    }
                    else
                    {
                        Logger.LogDebug($"Pohoda process finished with exit code = '{process.ExitCode}'");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Pohoda process could not be started", ex);
                throw new PohodaInaccessibleExecutableException(ex);
            }
            finally
            {
                // Runs after success, timeout and failure alike. An exception thrown in here
                // replaces the one being propagated from the catch block.
                if (inputFileName == null)
                {
                    ClearInputFolder(settingsProvider);
                }
                else
                {
                    ArchiveFileIfNotProcessed(settingsProvider, inputFileName);
                }
            }
        }

        /// <summary>
        /// Touches only processes owned by the current user whose parent is parentProcessId. Each
        /// one first gets CloseMainWindow and up to miliseconds (5000 by default) to exit. It is
        /// killed if it has no window to close or does not exit in time. A failure on one process
        /// is logged, and the loop continues with the next.
        /// </summary>
        private static void CloseProcesses(string name, int parentProcessId, int miliseconds = 5000)
        {
            foreach (var process in Process.GetProcessesByName(name))
            {
                try
                {
                    if (!Utility.IsCurrentUserProcessOwner(process))
                    {
                        continue;
                    }

                    if (process.Parent().Id != parentProcessId)
                    {
                        continue;
                    }

                    var closed = false;
                    if (process.CloseMainWindow())
                    {
                        closed = process.WaitForExit(miliseconds);
                    }

                    if (closed)
                    {
                        continue;
                    }

                    process.Kill();
                }
                catch (Exception ex)
                {
                    Logger.LogError("Unable to close process " + name, ex);
                }
            }
        }

        /// <summary>
        /// Writes the filled template to a timestamp-named file in the system temp folder. The
        /// returned full path becomes the third command-line argument.
        /// </summary>
        private static string CreatePohodaIniFile(IPohodaSettingsProvider settingsProvider, string inputFileName = null, bool useDatabaseNameIdentifier = true)
        {
            var template = GetTemplate(settingsProvider, inputFileName, useDatabaseNameIdentifier);
            var fileName = GenerateUniqueFileName(Path.GetTempPath());
            File.WriteAllText(fileName, template);
            return fileName;
        }

        /// <summary>
        /// inputFileName selects the mode. Null picks the folder template with {InputDir} and
        /// {OutputDir}. A name picks the single-file template, where input and output both use that
        /// name: an input folder In, an output folder Out and a.xml give In\a.xml and Out\a.xml.
        /// </summary>
        private static string GetTemplate(IPohodaSettingsProvider settingsProvider, string inputFileName = null, bool useDatabaseNameIdentifier = true)
        {
            var templateType = inputFileName == null ? Enumerations.TemplateType.PohodaXmlCommunicationConfigurationFileForMultipleFilesProcessing : Enumerations.TemplateType.PohodaXmlCommunicationConfigurationFile;
            var template = EmbeddedTemplateProvider.GetTemplate(templateType);

            if (template == null)
            {
                throw new InvalidOperationException("Cannot obtain Pohoda ini template");
            }

            var templateBuilder = new StringBuilder(template);
            switch (templateType)
            {
                case Enumerations.TemplateType.PohodaXmlCommunicationConfigurationFile:
                    templateBuilder.Replace("{InputXml}", Path.Combine(settingsProvider.InputFolderPath, inputFileName));
                    templateBuilder.Replace("{OutputXml}", Path.Combine(settingsProvider.OutputFolderPath, inputFileName));
                    templateBuilder.Replace("{ArchiveDir}", settingsProvider.ArchiveFolderPath);
                    break;
                case Enumerations.TemplateType.PohodaXmlCommunicationConfigurationFileForMultipleFilesProcessing:
                    templateBuilder.Replace("{InputDir}", settingsProvider.InputFolderPath);
                    templateBuilder.Replace("{OutputDir}", settingsProvider.OutputFolderPath);
                    templateBuilder.Replace("{ArchiveDir}", settingsProvider.ArchiveFolderPath);
                    break;
                // Only the two values chosen above can reach this switch, so the default branch is
                // hit only if that selection changes.
                default:
                    throw new InvalidOperationException($"'{templateType}' is unknown template type");
            }

            if (useDatabaseNameIdentifier)
            {
                templateBuilder.Replace("{DatabaseName}", settingsProvider.PohodaDatabaseName);
            }
            else
            {
                // Passing null to StringBuilder.Replace deletes the match, so the whole
                // database={DatabaseName} text is removed from the ini content.
                templateBuilder.Replace("database={DatabaseName}", null);
            }

            return templateBuilder.ToString();
        }

        /// <summary>
        /// The name uses local time down to the millisecond (17 digits). While a file with that
        /// name exists, the name is rebuilt. It only changes once the clock reaches the next
        /// millisecond, so the loop spins until then.
        /// </summary>
        private static string GenerateUniqueFileName(string path)
        {
            var fileName = "PohodaIni_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".ini";
            var filePath = Path.Combine(path, fileName);
            while (File.Exists(filePath))
            {
                fileName = "PohodaIni_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".ini";
                filePath = Path.Combine(path, fileName);
            }

            return filePath;
        }

        /// <summary>
        /// Folder-mode cleanup: every *.xml still in the input folder after the run is logged and
        /// moved to the archive under the same name. An IOException on one file, such as the name
        /// already existing in the archive, is logged and the remaining files are still moved. A
        /// missing input folder means there is nothing to do.
        /// </summary>
        private static void ClearInputFolder(IPohodaSettingsProvider settingsProvider)
        {
            if (!Directory.Exists(settingsProvider.InputFolderPath))
            {
                return;
            }

            foreach (var xmlFile in Directory.GetFiles(settingsProvider.InputFolderPath, "*.xml"))
            {
                LogWaningAboutFileWasNotProcessed(xmlFile);
                try
                {
                    File.Move(xmlFile, Path.Combine(settingsProvider.ArchiveFolderPath, Path.GetFileName(xmlFile)));
                }
                catch (IOException ex)
                {
                    Logger.LogWarning($"Input file '{xmlFile}' could not be moved to archive", ex);
                }
            }
        }

        /// <summary>
        /// Single-file cleanup: a file still present in the input folder is logged and moved to the
        /// archive. Only an IOException that IsFileIsBeingUsedByAnotherProcessException accepts is
        /// swallowed with a warning. Any other exception leaves the finally block.
        /// </summary>
        private static void ArchiveFileIfNotProcessed(IPohodaSettingsProvider settingsProvider, string inputFileName)
        {
            var xmlFile = Path.Combine(settingsProvider.InputFolderPath, inputFileName);

            if (!File.Exists(xmlFile))
            {
                return;
            }

            try
            {
                LogWaningAboutFileWasNotProcessed(xmlFile);
                File.Move(xmlFile, Path.Combine(settingsProvider.ArchiveFolderPath, Path.GetFileName(xmlFile)));
            }
            catch (IOException ex)
            {
                if (!ex.IsFileIsBeingUsedByAnotherProcessException())
                {
                    throw;
                }

                Logger.LogWarning("File could not be moved because it is being used by another process", ex);
            }
        }

        private static void LogWaningAboutFileWasNotProcessed(string fileName)
        {
            Logger.LogWarning($@"Input file '{fileName}' could not be processed. Moving input file to archive.");
        }
    }
}
