using System.Collections.Generic;
using System.Globalization;
using System.Reflection;


using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Resources;

using jalsaRen.Core.OutlookAccess;

using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
using Microsoft.Office.Interop.Outlook;

using OfficeApp = Microsoft.Office.Interop.Excel.Application;
using WordApp = Microsoft.Office.Interop.Word.Application;

namespace jalsaRen.Core.Office.Addins
{
	public static class AddinsHelper
	{
		#region AddGtdPanel

		internal enum GtdSeparatorPosition
		{
			None,
			AtTheBegining,
			AtTheEnd
		}

		internal static void AddGtdPanel(ref string ribbonDefinition, GtdSeparatorPosition gtdSeparatorPosition, bool useTabNamePrefixInControlIdentifiers = false)
		{
			// Placeholder in the panel XML; it is kept to make control ids unique per tab, or
			// removed when no prefix is wanted.
			const string gtdRibbonIdentifierPrefix = "@@TABNAME@@_";
			// remove GTD panel if database is already connected and user doesn't have functionality Extended Tasks
			if (ApplicationSettings.IsDatabaseReady && !FormManager.Instance.GlobalSettingsManager.EnableExtendedTasksFunctionality)
				return;

			string gtdPanelXml = jalsaRenResources.LoadStringFromResource(typeof(AddinsHelper), "GtdPanel.xml");
			if (gtdSeparatorPosition != GtdSeparatorPosition.None)
			{
				// The separator carries the same prefix placeholder, so it is prefixed or stripped
				// together with the panel controls.
				const string separatorXml = "<separator id=\"" + gtdRibbonIdentifierPrefix + "GTD_Separator\" getVisible=\"GetGtdRibbonControlVisible\" />";
				gtdPanelXml = gtdSeparatorPosition == GtdSeparatorPosition.AtTheBegining
					? separatorXml + gtdPanelXml
					: gtdPanelXml + separatorXml;
			}
			if (!useTabNamePrefixInControlIdentifiers)
			{
				gtdPanelXml = gtdPanelXml.Replace(gtdRibbonIdentifierPrefix, string.Empty);
			}
			// The ribbon XML must contain this exact comment marker; without it the definition is
			// left unchanged.
			ribbonDefinition = ribbonDefinition.Replace("<!-- @@GTD_PANEL@@ -->", gtdPanelXml);
		}

        /// <summary>
        /// Only these modules are reported as accessible while the database structure is not ready.
        /// </summary>
        public static readonly HashSet<string> ModulesAccessibleOnUncompleteConfiguration = new HashSet<string> { "Contacts", "Companies", "Journal", "Documents", "Emails", "Users", "Reports" };

		/// <summary>
		/// Checks whether the specified folder name is now enabled.
		/// </summary>
		/// <param name="folderName">Folder name to check.</param>
		/// <param name="suppressLicenseRestrictionsCheck">True to not check license restrictions otherwise false</param>
		public static bool IsModuleAccessible(string folderName, bool suppressLicenseRestrictionsCheck = false)
		{
			if (!ApplicationSettings.IsDatabaseStructureReady)
                return ModulesAccessibleOnUncompleteConfiguration.Contains(folderName);

			// Before synchronization the module's Active flag is used instead of the permissions
			// manager.
			if (!ApplicationSettings.Synchronized) // this case cause problems for example on DatabaseSetupFrorm
				return ObjectTypeItem.GetObjectTypeItem(FormManager.Instance.ItemStore, folderName).Active;

			return FormManager.Instance.PermissionsManager.IsModuleAccessible(folderName, suppressLicenseRestrictionsCheck);
		}

		public static bool IsAnyOfModulesAccessible(params string[] folderNames)
		{
			foreach (string folderName in folderNames)
			{
				if (IsModuleAccessible(folderName))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks whether the user has right to create new records in the specified module.
		/// </summary>
		/// <param name="folderName"></param>
		/// <returns></returns>
		internal static bool CanCreateNewRecordInModule(string folderName)
		{
			// With the database not ready, creating records is always refused.
			if (!ApplicationSettings.IsDatabaseReady)
				return false;

			return FormManager.Instance.PermissionsManager.CanCreateItemsInModule(folderName);
		}
        /// <summary>
        /// Determine whether window of the type Microsoft.Office.Interop.Excel.Application is in protected view.
        /// </summary>
        /// <param name="application">Window in which is checked whether it is in protected view</param>
        /// <returns>True if window is in protected view otherwise false.</returns>
        public static bool IsProtectedViewActive(OfficeApp application)
        {
            if (!IsProtectedViewSupported(application.Version))
                return false;

            return IsProtectedViewActiveInternal(application);
        }

        /// <summary>
        /// Determine whether window of the type Microsoft.Office.Interop.Word.Application is in protected view.
        /// </summary>
        /// <param name="application">Window in which is checked whether it is in protected view</param>
        /// <returns>True if window is in protected view otherwise false.</returns>
        public static bool IsProtectedViewActive(WordApp application)
        {
            if (!IsProtectedViewSupported(application.Version))
                return false;

            return IsProtectedViewActiveInternal(application);
        }

        /// <summary>
        /// Check whether specified version of Office supports protected view
        /// </summary>
        /// <param name="version">Version of Office</param>
        /// <returns>True it is supported otherwise false.</returns>
        private static bool IsProtectedViewSupported(string version)
        {
            // Versions below Office 2007 have no protected view, so the reflective lookup is never
            // run for them.
            if (OfficeUtils.GetOfficeVersionType(version) < OfficeVersionType.Office2007)
                return false;
            return true;
        }

        /// <summary>
        /// Determine whether the application object is in protected view.
        /// </summary>
        /// <param name="application">Examined window</param>
        /// <returns>True if window is in protected view otherwise false.</returns>
        private static bool IsProtectedViewActiveInternal(object application)
        {
            // Read late-bound so both Excel and Word share one path; a non-null
            // ActiveProtectedViewWindow means protected view is active.
            object value = application.GetType().InvokeMember("ActiveProtectedViewWindow", BindingFlags.GetProperty, null, application, null, new CultureInfo("en-US"));
            return null != value;
        }
		#endregion
	}
}
