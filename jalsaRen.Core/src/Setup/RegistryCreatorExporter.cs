/*
 * Builds a .reg file in the registry folder path one value at a time and later imports it through
 * RegistrySettings. AddKeyToExport writes the file header on first use and then appends one block
 * per value; ImportRegFile hands the file to REG IMPORT, after which it is deleted.
 */
using System;
using System.IO;
using System.Text;

namespace jalsaRen.Core.Setup
{
    public class RegistryCreatorExporter
    {
        private readonly string regFileName;

        private string RegFilePath
        {
            get
            {
                // Recomputed on every access from ApplicationSettings, so a changed registry
                // folder path is picked up by the next call.
                return Path.Combine(ApplicationSettings.RegistryFolderPath, regFileName);
            }
        }

        public RegistryCreatorExporter(string regFileName)
        {
            this.regFileName = regFileName;
        }

        public void AddKeyToExport(string keyName, object value, string keyPath = @"[HKEY_CURRENT_USER\Software\Memos\jalsaRen Outlook Client]")
        {
            if (!File.Exists(RegFilePath))
            {
                // The header is written only when the file is new, so every later value is
                // appended below it.
                File.WriteAllText(RegFilePath, string.Format("Windows Registry Editor Version 5.00{0}{0}", Environment.NewLine), Encoding.ASCII);
            }

            AddKey(keyName, value, keyPath);
        }

        public void ClearRegFile()
        {
            if (RegFileExists())
            {
                File.Delete(RegFilePath);
            }
        }

        public bool RegFileExists()
        {
            return File.Exists(RegFilePath);
        }

        public void ImportRegFile()
        {
            var registrySettings = new RegistrySettings();
            registrySettings.ImportRegistryFolder(regFileName);
        }

        private void AddKey(string keyName, object value, string keyPath)
        {
            using (var sw = new StreamWriter(RegFilePath, true)) // appends to the end of the file
            {
                // Brackets are added only where missing, so both "[HKEY_...]" and "HKEY_..." are
                // accepted.
                if (!keyPath.EndsWith("]"))
                {
                    keyPath += "]";
                }

                if (!keyPath.StartsWith("["))
                {
                    keyPath = "[" + keyPath;
                }

                sw.WriteLine(keyPath);

                // value must be non-null, because its runtime type picks the format; any type
                // other than int, string and bool throws.
                switch (Type.GetTypeCode(value.GetType()))
                {
                    case TypeCode.Int32:
                        // Written as eight upper-case hex digits, so 255 becomes dword:000000FF.
                        sw.WriteLine(string.Format("\"{0}\"=dword:{1:X8}", keyName, value));
                        break;

                    case TypeCode.String:
                    case TypeCode.Boolean:
                        // Backslashes are doubled before quotes are escaped, so the backslashes
                        // added for quotes are not doubled again; a bool is written as the string
                        // "True" or "False".
                        sw.WriteLine(string.Format("\"{0}\"=\"{1}\"", keyName, Convert.ToString(value).Replace("\\", "\\\\").Replace("\"", "\\\"")));
                        break;

                    default:
                        throw new NotImplementedException("Unknown type for writing to registry.");
                }

                sw.WriteLine();
                sw.Flush(); // flush updates the corresponding backing store.
            }
        }
    }
}
