using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.Reports
{
	/// <summary>
	/// Reads the parts of a report definition (.rdl) that the application uses: data sets with
	/// their queries and fields, and report parameters. Other elements are skipped.
	/// </summary>
	public static class Report
	{
		/// <summary>
		/// Reads the definition whose elements are in the given schema namespace.
		/// </summary>
		public static ReportData Load(string reportDefinition, string defaultNamespace)
		{
			var serializer = new XmlSerializer(typeof(ReportData), null, new Type[0],
				new XmlRootAttribute("Report") { Namespace = defaultNamespace }, defaultNamespace);
			using (var reader = new StringReader(reportDefinition))
			{
				return (ReportData)serializer.Deserialize(reader);
			}
		}
	}

	public class DataSet
	{
		[XmlAttribute]
		public string Name;

		public Query Query;

		[XmlArrayItem("Field")]
		public Field[] Fields;
	}

	public class Query
	{
		public string DataSourceName;

		public CommandType CommandType = CommandType.Text;

		public string CommandText;

		[XmlArrayItem("QueryParameter")]
		public QueryParameter[] QueryParameters;
	}

	public class QueryParameter
	{
		[XmlAttribute]
		public string Name;

		public string Value;
	}

	public class Field
	{
		[XmlAttribute]
		public string Name;

		public string DataField;
	}

	public class ReportParameter
	{
		[XmlAttribute]
		public string Name;

		public string DataType;

		public bool Nullable;

		public DefaultValue DefaultValue;

		public bool AllowBlank;

		public string Prompt;

		public bool Hidden;

		public ValidValues ValidValues;

		public bool MultiValue;
	}

	public class DefaultValue
	{
		public DataSetReference DataSetReference;

		[XmlArrayItem("Value")]
		public Value[] Values;
	}

	public class ValidValues
	{
		public DataSetReference DataSetReference;
	}

	public class DataSetReference
	{
		public string DataSetName;

		public string ValueField;

		public string LabelField;
	}
}
