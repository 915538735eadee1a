using System;
using System.Linq;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.Reports
{
	/// <summary>
	/// Represents Report.rdl file metadata definition.
	/// </summary>
	public class ReportData
	{
		/// <summary>
		/// Gets the supported versions of the report definition schema.
		/// </summary>
		public static readonly int[] SupportedVersions = new[] { 2003, 2005, 2008, 2016 };

		/// <summary>
		/// Gets or sets the data sets.
		/// </summary>
		/// <value>The data sets.</value>
		public DataSet[] DataSets;

		/// <summary>
		/// Gets or sets the report parameters.
		/// </summary>
		/// <value>The report parameters.</value>
		public ReportParameter[] ReportParameters;

		/// <summary>
		/// Gets the default namespace of the report definition.
		/// </summary>
		public string DefaultReportNamespace;

		/// <summary>
		/// Loads the specified report definition.
		/// </summary>
		/// <param name="reportDefinition">The report definition.</param>
		/// <returns>Report data</returns>
		/// <exception cref="System.ArgumentNullException">reportDefinition</exception>
		public static ReportData Load(string reportDefinition)
		{
			#region Parameters Control

			// An empty definition is reported as ArgumentNullException, the same as null.
			if (string.IsNullOrEmpty(reportDefinition)) { throw new ArgumentNullException("reportDefinition"); }

			#endregion

			string defaultNamespace = GetDefaultNamespace(reportDefinition);

			if (string.IsNullOrEmpty(defaultNamespace))
				throw new InvalidOperationException("Unable to get default namespace, probably unsupported file format");

			// Report.Load is given the namespace found above. The result is tagged with it so it
			// can be saved back under the same schema.
			ReportData result = Report.Load(reportDefinition, defaultNamespace);
			result.DefaultReportNamespace = defaultNamespace;
			return result;
		}

		/// <summary>
		/// Gets the default namespace of the report definition.
		/// </summary>
		public static string GetDefaultNamespace(string reportDefinition)
		{
			#region Parameters Control

			if (string.IsNullOrEmpty(reportDefinition)) { throw new ArgumentNullException("reportDefinition"); }

			#endregion

			// Versions are tried in array order and the first match wins, so a text naming both
			// the 2003 and 2016 namespaces resolves to 2003.
			foreach (int supportedVersion in SupportedVersions)
			{
				string retVal = string.Format("http://schemas.microsoft.com/sqlserver/reporting/{0}/01/reportdefinition", supportedVersion);
				// This is a plain substring search, so the namespace anywhere in the text counts,
				// even outside the root element.
				if (reportDefinition.Contains(retVal))
					return retVal;
			}

			return null;
		}
	}

	public class Value
	{
		[XmlText]
		public string Text;
	}
}
