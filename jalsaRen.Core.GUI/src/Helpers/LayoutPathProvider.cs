/*
 * Builds backslash-separated layout paths for grids, lookups and reports from fixed prefixes, view
 * types and names. Every builder goes through one concatenation helper. It drops null or empty
 * parts and adds a backslash after each remaining part that lacks one, so built paths end in a
 * backslash. Paths under the lookup prefix are refused where user views would be needed.
 */
using System;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Enums;

namespace jalsaRen.Core.GUI.Helpers
{
   public static class LayoutPathProvider
   {
      public const string DEFAULT_VIEW_ID = "Default";
      public const string ALL_COLUMNS_VIEW_ID = "AllColumns";

      private const string LAYOUT_GRID_PATH = "\\Layouts\\Grid\\";
      private const string LAYOUT_LOOKUP_PATH = "\\Layouts\\LookUp\\";
      private const string LAYOUT_REPORT_PATH = "\\Layouts\\Report\\";      
      private const string SYSTEM_VIEWS = "SystemViews";
      private const string USER_VIEWS = "UserViews";
      private const string SHARED_USER_VIEWS = "SharedUserViews";
      public const string LATEST_VIEW_REGISTRY_KEY = "LatestView";
      public const string LATEST_VIEW_IS_CHANGED_REGISTRY_KEY = "LatestViewHasUnsavedChanges";
      public const string LATEST_VIEW_TYPE_REGISTRY_KEY = "LatestViewType";
      public const string IS_LATEST_VIEW_SHARED_REGISTRY_KEY = "IsLatestViewShared";

      /// <summary>
      /// Gets layout path based on settings.
      /// </summary>
      public static string GetLayoutPath(bool useNewVersionPath, string currentSettingsPath, string layoutName, GridViewType viewType)
      {
         if (string.IsNullOrEmpty(currentSettingsPath))
         {
            throw new ArgumentNullException("currentSettingsPath");
         }

         if (string.IsNullOrEmpty(layoutName))
         {
            throw new ArgumentNullException("layoutName");
         }

         // The test is a plain StartsWith on the lookup prefix, so only settings paths that begin
         // exactly with it are refused.
         if (IsLookupLayoutName(currentSettingsPath))
         {
            throw new InvalidOperationException("LookUp edits do not support UserViews");
         }

         // For example, settings path "\Layouts\Grid\Contacts", view type V and layout "Mine" give
         // "\Layouts\Grid\Contacts\V\Mine\".
         string layoutPath = ConcatWithPathPartsWithNormalisation(currentSettingsPath, viewType.ToString(), layoutName);

         if (useNewVersionPath)
         {
            layoutPath = GetNewLayoutPath(layoutPath);
         }

         return layoutPath;
      }

      /// <summary>
      /// Transform layout path to new version path.
      /// </summary>
      public static string GetNewLayoutPath(string layoutBasePath)
      {
         // All trailing backslashes are trimmed before the suffix, so "...\Mine\" becomes
         // "...\Mine_DX\", a sibling key rather than a child.
         return layoutBasePath.TrimEnd('\\') + "_DX\\";
      }

      public static string BuildReportSettingsPath(string reportName)
      {
         if (string.IsNullOrEmpty(reportName))
         {
            throw new ArgumentNullException("reportName");
         }

         return ConcatWithPathPartsWithNormalisation(LAYOUT_REPORT_PATH, reportName);
      }

      public static string BuildReportSettingsPath(string reportName, string viewName, bool isShared)
      {
         if (string.IsNullOrEmpty(reportName))
         {
            throw new ArgumentNullException("reportName");
         }

         if (string.IsNullOrEmpty(viewName))
         {
            throw new ArgumentNullException("viewName");
         }

         // For example, report "Sales", view "Q1" and isShared true give
         // "\Layouts\Report\Sales\SharedUserViews\Q1\".
         return ConcatWithPathPartsWithNormalisation(LAYOUT_REPORT_PATH, reportName,
            string.IsNullOrEmpty(viewName) ? null : (isShared ? SHARED_USER_VIEWS : USER_VIEWS), viewName);
      }

      public static string BuildGridSettingsPath(string layoutStorageKey, string layoutStorageSubKey)
      {
         // One key may be empty and is then dropped, so ("Contacts", null) gives
         // "\Layouts\Grid\Contacts\".
         if (string.IsNullOrEmpty(layoutStorageKey) && string.IsNullOrEmpty(layoutStorageSubKey))
         {
            throw new ArgumentException("At least one of the parameters has to be definied");
         }

         return ConcatWithPathPartsWithNormalisation(LAYOUT_GRID_PATH, layoutStorageKey, layoutStorageSubKey);
      }

      /// <summary>
      /// Concats path parts preserving exactly one "\" between parts.
      /// </summary>
      private static string ConcatWithPathPartsWithNormalisation(params string[] pathParts)
      {
         if (pathParts == null || pathParts.Length == 0)
         {
            return string.Empty;
         }

         StringBuilder completePath = new StringBuilder();

         foreach (string pathPart in pathParts)
         {
            // Empty parts are skipped entirely, so missing segments leave no doubled separators. A
            // part that already ends in a backslash gets no second one.
            if (!string.IsNullOrEmpty(pathPart))
            {
               completePath.Append(pathPart);

               if (!pathPart.EndsWith("\\"))
               {
                  completePath.Append("\\");
               }
            }
         }

         return completePath.ToString();
      }

      public static string GetUserViewsPath(string settingsBasePath, GridViewType viewType)
      {
         return ConcatWithPathPartsWithNormalisation(settingsBasePath, viewType.ToString());
      }

      public static string GetUserViewNamesPath(string settingsBasePath, GridViewType viewType)
      {
         // The names list sits one level below the view type's path, e.g. "...\V\Names\".
         return ConcatWithPathPartsWithNormalisation(GetUserViewsPath(settingsBasePath, viewType), "Names");
      }

      public static bool IsLookupLayoutName(string path)
      {
         // Matching is case-sensitive and anchored at the start, so a path without the leading
         // backslash is not recognised.
         return path.StartsWith(LAYOUT_LOOKUP_PATH);
      }

      /// <summary>
      /// Returns path to lookup layout. For example: <c>Layouts\LookUp\Groups\Assigned</c>.
      /// </summary>
      /// <param name="layoutFolderName">Specifies folder name - can be left empty for closed edits.</param>
      /// <param name="layoutKey">Specifies identifier of layout in registry.</param>
      public static string GetLookUpLayoutRegistryPath(string layoutFolderName, string layoutKey)
      {
         // Returns null, not a partial path, when either part is null or empty.
         if (string.IsNullOrEmpty(layoutFolderName) || string.IsNullOrEmpty(layoutKey))
         {
            return null;
         }

         // The folder name goes through ObjectTypeItem.GetCorrectFolderName before it becomes a
         // path segment.
         layoutFolderName = ObjectTypeItem.GetCorrectFolderName(layoutFolderName);

         return ConcatWithPathPartsWithNormalisation(LAYOUT_LOOKUP_PATH, layoutFolderName, layoutKey);
      }
   }
}
