/*
 * Writes XML documents into an input folder and reads XML ResponsePack replies from an output
 * folder. SaveDocumentForImport creates a unique file and returns its bare name.
 * GetPohodaResponsePack resolves a name against the output folder and deserializes it. When a
 * reply is missing, OnResponseMissing first checks write access to the output folder. It then
 * reads a recent xml_err.xml log to raise a more specific exception, and otherwise throws
 * FileNotFoundException.
 */
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    public class FileService
    {
        private const string POHODA_UPDATE_PENDING_CS_NOTE = "Při spouštění programu POHODA došlo k chybě: Program nemohl být spuštěn se zadanými parametry. Spusťte program bez parametrů.";
        private const string POHODA_UPDATE_PENDING_SK_NOTE = "Pri spúšťaní programu POHODA došlo k chybe: Program nemohol byť spustený so zadanými parametrami. Spustite program bez parametrov.";

        private readonly IPohodaSettingsProvider settingsProvider;
        private readonly string archiveFolderPath;
        private readonly string inputFolderPath;
        private readonly string outputFolderPath;
        private readonly string itemType;

        /// <summary>
        /// The folder paths are copied here, so later changes to the settings do not affect this
        /// instance; only PohodaDataPath is read from the settings when it is needed.
        /// </summary>
        public FileService(IPohodaSettingsProvider settingsProvider, string itemType)
        {
            this.settingsProvider = settingsProvider;
            this.inputFolderPath = settingsProvider.InputFolderPath;
            this.outputFolderPath = settingsProvider.OutputFolderPath;
            this.archiveFolderPath = settingsProvider.ArchiveFolderPath;
            this.itemType = itemType;
        }

        public string SaveDocumentForImport(XmlDocument document, Guid? itemGuid = null, int? pohodaId = null)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            // An XmlDocument with no content writes an empty string, so an empty document is
            // rejected before any folder or file is created.
            if (string.IsNullOrEmpty(GetDocumentContent(document)))
            {
                throw new InvalidOperationException("File content is null or empty");
            }

            CreateInputFolderIfRequired();
            string fileName;
            string fullFileName;

            // File names include DateTime.UtcNow.Ticks, so a clash with an existing file is
            // resolved by generating names until one is unused.
            do
            {
                fullFileName = GenerateFileName(itemGuid, pohodaId, out fileName);
            } while (File.Exists(fullFileName));

            // The file is written in code page 1250 with indentation, the same code page
            // GetPohodaResponsePack uses to read replies.
            using (var xmlWriter = new XmlTextWriter(fullFileName, Encoding.GetEncoding(1250)))
            {
                xmlWriter.Formatting = Formatting.Indented;
                document.Save(xmlWriter);
            }

            // Returns the bare name, not the full path; GetPohodaResponsePack resolves a name
            // against the output folder.
            return fileName;
        }

        public ResponsePack GetPohodaResponsePack(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty", nameof(fileName));
            }

            // Path.Combine returns the second argument unchanged when it is rooted, which lets
            // OnResponseMissing pass the full log path through this method.
            var fileFullPath = Path.Combine(outputFolderPath, fileName);

            if (!File.Exists(fileFullPath))
            {
                // OnResponseMissing usually throws. If the log is more than five minutes old it
                // returns, and the StreamReader below then fails on the missing file.
                OnResponseMissing(fileName);
            }

            using (var reader = new StreamReader(fileFullPath, Encoding.GetEncoding(1250)))
            {
                var serializer = new XmlSerializer(typeof(ResponsePack));
                return serializer.Deserialize(reader) as ResponsePack;
            }
        }

        private void CreateInputFolderIfRequired()
        {
            if (!Directory.Exists(this.inputFolderPath))
            {
                Directory.CreateDirectory(this.inputFolderPath);
            }
        }

        private static string GetDocumentContent(XmlDocument document)
        {
            var stringBuilder = new StringBuilder();

            using (var writer = XmlWriter.Create(stringBuilder))
            {
                document.WriteTo(writer);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// With a GUID the name is itemType_pohodaId_ticks_guid.xml, using 0 for a missing
        /// pohodaId, e.g. Invoice_0_&lt;ticks&gt;_&lt;guid&gt;.xml. Without a GUID it is
        /// itemType_ticks.xml, and pohodaId is ignored.
        /// </summary>
        private string GenerateFileName(Guid? itemGuid, int? pohodaId, out string fileName)
        {
            if (itemGuid.HasValue)
            {
                fileName = $"{this.itemType}_{pohodaId ?? 0}_{DateTime.UtcNow.Ticks}_{itemGuid.Value.ToString()}.xml";
            }
            else
            {
                fileName = $"{this.itemType}_{DateTime.UtcNow.Ticks}.xml";
            }

            return Path.Combine(this.inputFolderPath, fileName);
        }

        internal void OnResponseMissing(string fileName)
        {
            // Access problems on the output folder are reported before the log is read.
            CheckOutputDirectoryAccessPermissions();

            var logFilePath = Path.Combine(Path.Combine(settingsProvider.PohodaDataPath, "Log"), "xml_err.xml");

            if (File.Exists(logFilePath))
            {
                // A log last written more than five minutes ago is ignored, and the method returns
                // without throwing.
                if ((DateTime.Now - File.GetLastWriteTime(logFilePath)).TotalMinutes > 5)
                {
                    return;
                }

                try
                {
                    var importResult = GetPohodaResponsePack(logFilePath);

                    if (IsPohodaUpdatePendingImportResult(importResult))
                    {
                        // A log whose Note equals one of the two known messages becomes
                        // PohodaUpgradePendingException; any other parsed log becomes
                        // PohodaInputFileProcessingException.
                        throw new PohodaUpgradePendingException(importResult.Note);
                    }

                    throw new PohodaInputFileProcessingException(importResult);
                }
                catch (XmlException e)
                {
                    // An XmlException is only logged, and control falls through to the
                    // FileNotFoundException.
                    Logger.LogWarning($"Pohoda log file ({logFilePath}) is of unexpected format.", e);
                }
            }

            throw new FileNotFoundException("Expected file was not found in Pohoda output folder", fileName);
        }

        internal void CheckOutputDirectoryAccessPermissions()
        {
            try
            {
                if (!Directory.Exists(outputFolderPath))
                {
                    throw new DirectoryNotFoundException();
                }

                // Rules are read including inherited ones and keyed by SecurityIdentifier, so they
                // can be compared with the identity's user and group SIDs.
                var rules = Directory.GetAccessControl(outputFolderPath).GetAccessRules(true, true, typeof(SecurityIdentifier));

                var identity = WindowsIdentity.GetCurrent();

                // The check passes on the first Allow rule that grants Write to the current
                // identity's user or to one of its groups.
                foreach (FileSystemAccessRule rule in rules)
                {
                    // HasFlag needs every bit of FileSystemRights.Write, so a rule that grants
                    // only part of it, such as AppendData alone, does not pass.
                    if ((rule.IdentityReference.Equals(identity.User) || identity.Groups.Contains(rule.IdentityReference)) &&
                        rule.FileSystemRights.HasFlag(FileSystemRights.Write) &&
                        rule.AccessControlType == AccessControlType.Allow)
                    {
                        // Current identity has write access on output directory
                        return;
                    }
                }

                throw new UnauthorizedAccessException("Identity '" + identity.Name + "' does not have write permissions on '" + outputFolderPath + "' directory.");
            }
            catch (DirectoryNotFoundException)
            {
                var errorMsg = "Dirrectory '" + outputFolderPath + "' could not be found.";
                Logger.LogError(errorMsg);

                throw new DirectoryNotFoundException(errorMsg);
            }
            catch (UnauthorizedAccessException)
            {
                Logger.LogError("Dirrectory '" + outputFolderPath + "' is not accessible.");
                // throw; keeps the original stack trace; this catch also handles an
                // UnauthorizedAccessException raised by GetAccessControl itself.
                throw;
            }
        }

        private bool IsPohodaUpdatePendingImportResult(ResponsePack importResult)
        {
            var note = importResult.Note;

            // This is an exact string comparison, so any difference in wording or whitespace makes
            // the result false.
            if (note == POHODA_UPDATE_PENDING_CS_NOTE || note == POHODA_UPDATE_PENDING_SK_NOTE)
            {
                return true;
            }

            return false;
        }
    }
}
