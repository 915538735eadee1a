using jalsaRen.Core.Enums;
using jalsaRen.Core.Net;
using jalsaRen.Core.Office.Addins;
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.Office
{
     /// <summary>
    /// Class for easier work with folder views.
    /// </summary>
    public class FolderViewHelper
    {
        #region Fields

        private readonly UrlBuilder urlBuilder;
        private readonly string baseUrl;

        #endregion

        #region Constructors

        /// <summary>
        /// Class initialization.
        /// </summary>
        /// <param name="url">Url to work with.</param>
        public FolderViewHelper(string url)
        {
            // Both null and empty input throw ArgumentNullException.
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }

            urlBuilder = HttpUrlBuilder.Create(url);
            // The base address is read once, so later changes to the setting do not affect this
            // instance.
            baseUrl = ApplicationSettings.WebServerAddress;
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Returns whether specified folder (Users, Projects) has view displayed in accordance with
        /// current situation.
        /// </summary>
        public static bool HasCurrentFolderViews(string folderName)
        {
            // only folders Users and Projects supports folder views currently
            if ((folderName != "Users") && (folderName != "Projects"))
            {
                return false;
            }

            return IsFolderViewRelatedTablesAccessible();
        }

        /// <summary>
        /// Returns whether current system is currently at specified type of folder and
        /// if it has view displayed in accordance with current situation.
        /// </summary>
        public bool HasCurrentFolderViews()
        {
            // This is a plain prefix test: a URL such as base + "/UsersX" also passes.
            if (!urlBuilder.Url.StartsWith(baseUrl + @"/Users") && !urlBuilder.Url.StartsWith(baseUrl + @"/Projects"))
            {
                return false;
            }

            return IsFolderViewRelatedTablesAccessible();
        }

        /// <summary>
        /// Returns whether folder view of specified type is active.
        /// </summary>
        public bool IsFolderViewActive(FolderViewType view)
        {
            // A missing view parameter is treated as empty, which matches only Classic.
            string viewParameter = urlBuilder["view"] ?? string.Empty;

            switch (view)
            {
                // WorkCommitment and ResourcePlan share the "plan" parameter, so the URL cannot tell them apart
                // and both report active together.
                case FolderViewType.WorkCommitment:
                case FolderViewType.ResourcePlan:
                    return viewParameter == "plan";

                case FolderViewType.AvailableResources:
                    return viewParameter == "availableplan";

                case FolderViewType.Classic:
                    return (string.IsNullOrEmpty(viewParameter) || (viewParameter == "classic"));
                default:
                    // Any view type not listed here throws.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns whether currently active folder view of current system is alternative.
        /// </summary>
        public bool IsFolderViewActive()
        {
            string viewParameter = urlBuilder["view"];

            // we want only alternative folder views
            return (!string.IsNullOrEmpty(viewParameter) && (viewParameter != "classic"));
        }

        /// <summary>
        /// Returns URL of folder view that was last active in current system.
        /// </summary>

        public static string GetLastFolderViewUrl(string folderName)
        {
            var view = GetLastFolderViewType(folderName);
            // For example, Projects with PlanListing gives "Projects?view=availableplan". An
            // unknown folder throws in GetLastFolderViewType.
            return folderName + "?view=" + ConvertFolderViewTypeToUrlParameter(view);
        }

        /// <summary>
        /// Returns view type that was last active in specified folder.
        /// </summary>
        public static FolderViewType GetLastFolderViewType(string folderName)
        {
            switch (folderName)
            {
                case "Users":
                    return ApplicationSettings.UsersLastViewType;

                case "Projects":
                    return ApplicationSettings.ProjectsLastViewType;

                default:
                    throw new ArgumentException(
                        String.Format("Invalid folder '{0}'", folderName), "folderName");
            }
        }

        /// <summary>
        /// Returns folder name of current sytem, or null if the system is currently not in folder.
        /// This doesn't include any folder-view parameters.
        /// </summary>
        public string GetCurrentFolder()
        {
            if (!urlBuilder.Url.StartsWith(baseUrl))
            {
                return null;
            }

            // Replace removes every occurrence of the base address, not only the prefix. After
            // that, spaces and slashes are trimmed from both ends, so base + "/Users/?view=plan"
            // gives "Users/?view=plan", which the query cut below turns into "Users/". A URL equal
            // to the base address gives an empty string, not null.
            string folder = urlBuilder.Url.Replace(baseUrl, string.Empty).Trim(' ', '/');
            int index = folder.IndexOf('?');

            if (index >= 0)
            {
                return folder.Substring(0, index);
            }

            return folder;
        }

        /// <summary>
        /// Returns URL parameter that corresponds with specified folder view type.
        /// </summary>
        public static string ConvertFolderViewTypeToUrlParameter(FolderViewType view)
        {
            switch (view)
            {
                case FolderViewType.Classic:
                    return "classic";

                // WorkCommitment and ResourcePlan map to the same parameter, so converting back to a view type
                // cannot recover which one was meant.
                case FolderViewType.WorkCommitment:
                case FolderViewType.ResourcePlan:
                    return "plan";

                case FolderViewType.AvailableResources:
                    return "availableplan";

                default:
                    throw new ArgumentException(String.Format("Invalid view '{0}'", view), "view");
            }
        }

        /// <summary>
        /// Folder views are offered only if every listed module is accessible; the first one that
        /// is not makes the result false.
        /// </summary>
        internal static bool IsFolderViewRelatedTablesAccessible()
        {
            List<string> tablesToCheck = new List<string>(new[]
            {
                "ProjectAssignments",
                "WorkReports"
            });

            foreach (string moduleName in tablesToCheck)
            {
                if (!AddinsHelper.IsModuleAccessible(moduleName, true))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
