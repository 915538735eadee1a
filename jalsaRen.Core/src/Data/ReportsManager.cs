/*
 * Lists the active reports attached to a folder and loads report definitions prepared for display.
 * Report lists are kept in a static cache that all instances share, keyed by folder name and
 * guarded by a lock. The cache is dropped when ApplicationSettings.ReportsLastUpdate is newer than
 * the time of the last clear. A definition is read from the Reports table, and its XML gets a
 * Language element for the current culture when that culture is supported. Values marked with
 * localisation IDs are then replaced by texts from the Translations enumeration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Xml;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Reports;

namespace jalsaRen.Core.Data
{
	public class ReportsManager
	{
		public ReportsManager(IItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.itemStore = itemStore;
			// The enumerations manager supplies the translated texts that TranslateReport writes
			// into the definition.
			enumerationsManager = new EnumerationsManager(itemStore, true, null);
		}

		/// <summary>
		/// Returns all available reports - active ones manually attached to module.
		/// </summary>
		public IEnumerable<ReportItem> GetAvailableReportsForModule(string folderName)
		{
			// Loads the folder's reports into the cache if needed; a folder with no reports is
			// cached as null, so this then returns null rather than an empty list.
			CacheReports(folderName);
			ReportItem[] result;
			lock (cache)
			{
				if (cache.TryGetValue(folderName, out result))
				{
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Also records the current time, so CheckForChangesAndPurgeCache does not clear again
		/// until the settings time moves past it.
		/// </summary>
		public static void ClearCache()
		{
			lock (cache)
			{
				cache.Clear();
				reportsLastUpdate = DateTime.Now.Ticks;
			}
		}

		#region Implementation
		/// <summary>
		/// With the doubled braces the format yields patterns such as '%=Orders}%' and
		/// '%;Orders;%', which match the folder name between '=' or ';' and ';' or '}' in the Data
		/// text.
		/// </summary>
		private const string ACTIVE_REPORTS_BY_FOLDER_CONDITION = "Active = 1 AND [Data] IS NOT NULL AND ([Data] LIKE '%={0}}}%' OR [Data] LIKE '%;{0};%' OR [Data] LIKE '%={0};%' OR [Data] LIKE '%;{0}}}%')";
		private readonly IItemStore itemStore;
		private readonly EnumerationsManager enumerationsManager;
		private static readonly Dictionary<string, ReportItem[]> cache = new Dictionary<string, ReportItem[]>();
		private static long reportsLastUpdate = DateTime.Now.Ticks;

		private void CacheReports(string folderName)
		{
			CheckForChangesAndPurgeCache();
			// Every read and write of the cache runs under the lock, and an entry is added only
			// once its reports are loaded, so a failed load is retried on the next call.
			lock (cache)
			{
				if (cache.ContainsKey(folderName))
				{
					return;
				}

				// Single quotes in the folder name are doubled because it is placed inside the
				// LIKE literals.
				var dataSet = itemStore.SearchItemsIntoDataSet(string.Format(ACTIVE_REPORTS_BY_FOLDER_CONDITION, folderName.Replace("'", "''")), "Reports", null, "FileAs", "ItemID", "Name", "FileAs");
				if (!dataSet.DataSetHasData())
				{
					// a folder without reports is cached as null
					cache.Add(folderName, null);
					return;
				}

				// items are sorted by FileAs in the query
				var reports = new ReportItem[dataSet.GetRowsCount()];
				var i = 0;
				foreach (DataRow row in dataSet.Tables[0].Rows)
				{
					reports[i++] = new ReportItem((Guid)row.GetGuid("ItemID"), row.GetString("Name"), row.GetString("FileAs"));
				}
				cache.Add(folderName, reports);
				return;
			}
		}
		/// <summary>
		/// Returns the definition at http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition schemas.
		/// </summary>
		public string GetDefinition(Guid reportItemGuid, string reportName)
		{
			var dataSet = itemStore.SearchItemsIntoDataSet("ItemID = @ItemGUID", "Reports", new[] { new DbQueryParameter("@ItemGUID", reportItemGuid) }, null, "Definition");
			if (!dataSet.DataSetHasData())
			{
				throw new InvalidOperationException(string.Format("Could not found '{0}' report with {1} = '{2}'", reportName, "ItemID", reportItemGuid));
			}
			var reportDefinition = dataSet.GetFirstRow().GetString("Definition");
			if (string.IsNullOrEmpty(reportDefinition))
			{
				throw new InvalidOperationException(string.Format("Could not obtain definition of report with {0} = '{1}'", "ItemID", reportItemGuid));
			}

			return UpdateReportDefinition(reportDefinition);
		}

		private string UpdateReportDefinition(string reportDefinition)
		{
			var defaultNamespace = ReportData.GetDefaultNamespace(reportDefinition);
			if (string.IsNullOrEmpty(defaultNamespace))
			{
				throw new InvalidOperationException("Unable to get default namespace, probably unsupported file format");
			}
			var doc = new XmlDocument();
			// External resources referenced from the definition are not resolved while it is
			// loaded.
			doc.XmlResolver = null;
			var namespaces = new XmlNamespaceManager(doc.NameTable);
			namespaces.AddNamespace("def", defaultNamespace);
			doc.LoadXml(reportDefinition);
			// Both steps edit the same document, whose InnerXml is returned with their changes.
			AddOrUpdateLanguageElement(doc, namespaces, defaultNamespace);
			TranslateReport(doc, namespaces);
			return doc.InnerXml;
		}

		private void TranslateReport(XmlDocument doc, XmlNamespaceManager namespaces)
		{
			// Translate value for table parameters
			var valueNodes = doc.SelectNodes("//def:Value", namespaces);
			foreach (XmlNode valueNode in valueNodes)
			{
				// Only Value elements carrying an rd:LocID attribute are translated; the key is
				// "Translations - " plus the attribute value, and a missing translation leaves the
				// text as it is.
				var rdLocIdAttribute = valueNode.Attributes["rd:LocID"];
				if (rdLocIdAttribute == null)
				{
					continue;
				}
				var enumValueItem = enumerationsManager.GetEnumValueItemByName(GetTranslationKey(rdLocIdAttribute.Value), "Translations");
				if (enumValueItem != null)
				{
					valueNode.InnerText = enumValueItem.Text;
				}
			}

			// Translate report, label, legend titles
			var keyNodes = doc.SelectNodes("//def:Prompt|//def:Caption|//def:LegendText", namespaces);
			foreach (XmlNode keyNode in keyNodes)
			{
				var nodeValue = keyNode.InnerText;

				if (string.IsNullOrEmpty(nodeValue) || !nodeValue.StartsWith("LocID:"))
				{
					continue;
				}
				// Text "LocID:Title" gives the key "Translations - Title", since the six-character
				// prefix is cut off.
				var enumValueItem = enumerationsManager.GetEnumValueItemByName(GetTranslationKey(nodeValue.Substring(6)), "Translations");
				if (enumValueItem != null)
				{
					keyNode.InnerText = enumValueItem.Text;
				}
			}
		}

		private string GetTranslationKey(string locId)
		{
			return "Translations - " + locId;
		}

		private void AddOrUpdateLanguageElement(XmlDocument doc, XmlNamespaceManager namespaces, string defaultNamespace)
		{
			var supportedCulture = Thread.CurrentThread.CurrentCulture;
			// An unsupported current culture leaves the definition's language unchanged.
			if (!jalsaRen.Core.Utility.IsCultureSupported(supportedCulture))
			{
				return;
			}
			var languageNode = doc.SelectSingleNode("/def:Report/def:Language", namespaces);
			if (languageNode == null)
			{
				// The element is created in the report's default namespace so that the
				// def-prefixed lookup finds it next time.
				languageNode = doc.CreateElement("Language", defaultNamespace);
				doc.DocumentElement.AppendChild(languageNode);
			}
			languageNode.InnerText = supportedCulture.IetfLanguageTag;
		}

		private void CheckForChangesAndPurgeCache()
		{
			if (reportsLastUpdate < ApplicationSettings.ReportsLastUpdate)
			{
				ClearCache();
			}
		}
		#endregion
	}
}
