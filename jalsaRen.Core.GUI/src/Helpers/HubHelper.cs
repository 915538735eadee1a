using jalsaRen.Core.Data;
using jalsaRen.Core.Xml.Base;
using System.Linq;

namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// Hub Helper
    /// </summary>
    public static class HubHelper
    {
        /// <summary>
        /// Folder names are matched case-sensitively against item table names.
        /// </summary>
        private static readonly string[] _hubViewSupportedFolderNames = new string[]
        {
            "Tasks",
            "Calendar",
            "Journal",
            "Documents",
            "Emails",
            "WorkReports",
            "Carts"
        };

        /// <summary>
        /// Check if user should display hub page tab on item detail
        /// </summary>
        public static bool ShouldBeHubPageCreated(PermissionsManager permissionsManager, RelationItems items)
        {
            // if user has access permissions to one of showed folders, hub is shown
            if (items.Items.Any(x => IsFolderIncludedInHub(x.TableName) && permissionsManager.IsModuleAccessible(x.TableName)))
            {
                return true;
            }

            return false;
        }

        /// <summary>Gets the supported folder names.</summary>
        /// <value>The supported folder names.</value>
        public static string[] SupportedFolderNames => _hubViewSupportedFolderNames;


        public static bool IsFolderIncludedInHub(string folderName)
        {
            return _hubViewSupportedFolderNames.Contains(folderName);
        }
    }
}
