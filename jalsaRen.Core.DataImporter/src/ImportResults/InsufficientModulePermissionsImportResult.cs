/*
 * Builds the failure message for a user who lacks create or edit permission on a module folder.
 * The folder name and permission rule are stored at construction, and the text is produced only
 * when GetResultMessage runs. The rule picks a resource format, and the folder's
 * FOLDER_TAB_CAPTION resource is placed into that format. A permissions-extension request then
 * follows on a new line.
 */
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.ImportResults.Base;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Modules;
using System;
using System.Text;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    public class InsufficientModulePermissionsImportResult : InvalidImportResultBase
    {
        private readonly string folderName;
        private readonly ModulePermission permissionRule;

        public InsufficientModulePermissionsImportResult(string folderName, ModulePermission permissionRule)
        {
            this.folderName = folderName;
            this.permissionRule = permissionRule;
        }

        public override string GetResultMessage()
        {
            var stringBuilder = new StringBuilder();

            string errorMessageFormat;
            // Only mpCreate and mpEdit have messages. Any other rule throws when the message is
            // built, not when the object is constructed.
            switch (permissionRule)
            {
                case ModulePermission.mpCreate:
                    errorMessageFormat = this.GetResourceString("Import_CreateModulePermissionsViolated");
                    break;
                case ModulePermission.mpEdit:
                    errorMessageFormat = this.GetResourceString("Import_EditModulePermissionsViolated");
                    break;
                default:
                    throw new NotImplementedException(string.Format("'{0}' is unexpected permission rule", permissionRule));
            }

            string folderCaption = ModuleManager.GetModuleResourceString(folderName, "FOLDER_TAB_CAPTION");
            // The caption is format argument {0}; a format that refers to {1} or higher makes
            // AppendFormat throw FormatException.
            stringBuilder.AppendFormat(errorMessageFormat, folderCaption);
            stringBuilder.AppendLine();
            // Because of the AppendLine above, this request starts on its own line after the
            // violation text.
            stringBuilder.Append(this.GetResourceString("PermissionsExtensionRequest"));

            return stringBuilder.ToString();
        }
    }
}
