/*
 * Holds plain data classes that XmlSerializer fills from a gzip-compressed XML file, with
 * DatabaseDescriptor as the root. The root keeps arrays of tables with their columns, enum types
 * with their values, scripts, workflow models with their flows, reports, XSLT transformations,
 * settings, marketing list sources, additional fields and holidays. Load is the only method: it
 * opens the file, decompresses it as it reads and builds the whole object tree in one pass.
 * Nothing is cached, so each call reads and parses the file again.
 */
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml
{
	[Serializable]
	public class ColumnDescriptor
	{
		public string ColumnName;
		public string ColumnType;
		public bool Nullable;
		public string DefaultValue;
		public int Size;
		public int Precision;
		public int Scale;
		public bool Identity;
		public bool IsComputed;
	}

	[Serializable]
	public class TableDescriptor
	{
		/// <summary>
		/// Id is a byte, so a value outside 0 to 255 in the file makes deserialization fail.
		/// </summary>
		public byte Id;
		public string FolderName;
		public ColumnDescriptor[] Columns;
	}

	public class EnumValue
	{
		public Guid ItemGUID;
		public int ItemVersion;
		public string FileAs;
		public int Rank;
		public string En;
		public string Cs;
		public string Ru;
		public string De;
	}

	[Serializable]
	public class EnumType
	{
		public Guid ItemGUID;
		public int ItemVersion;
		public string EnumName;
		public EnumValue[] EnumValues;
	}

	public class Script
	{
		public Guid ItemGUID;
		public string Name;
		public int ItemVersion;
		public int Type;
		public string Value;
		public int Rank;
	}

	public class Flow
	{
		public Guid ItemGUID;
		public int ItemVersion;
		/// <summary>
		/// Both status references are strings, not Guid, so the serializer does not check their
		/// format.
		/// </summary>
		public string ParentStatusGUID;
		public string ChildStatusGUID;
		public bool Roundtrip;
	}

	public class WFModel
	{
		public Guid ItemGUID;
		public string FileAs;
		public int ItemVersion;
		/// <summary>
		/// These type references are also kept as strings, so their format is not checked when the
		/// file is read.
		/// </summary>
		public string EnumTypeGuid;
		public string ParentTypeGuid;
		public Flow[] Flows;
	}

	public class Report
	{
		public Guid ItemGUID;
		public string FileAs;
		public int ItemVersion;
		public string Category;
		public string Name;
		public string Description;
		public string Definition;
	}

	public class XsltTransformation
	{
		public Guid ItemGUID;
		public string FileAs;
		public int ItemVersion;
		public byte ObjectTypeId;
		public string LangCode;
		public string Definition;
		public string Namespace;
	}

	public class Setting
	{
		public Guid ItemGUID;
		public string Name;
		public int ItemVersion;
		public string Value;
		public string Category;
	}

	public class MarketingListSource
	{
		public Guid ItemGUID;
		public string FileAs;
		public int ItemVersion;
		public string Cs;
		public string En;
		public string Definition;
	}

	public class AdditionalField
	{
		public Guid ItemGUID;
		public string FileAs;
		public int ItemVersion;
		public int ObjectTypeId;
		public int FieldId;
		public int Type;
		public string Comment;
		public string Data;
	}

	public class Holiday
	{
		public Guid ItemGUID;
		public string FileAs;
		public int ItemVersion;
		public string CountryEn;
		public DateTime Date;
		public string CalcFunction;
	}

	[Serializable]
	public class DatabaseDescriptor
	{
		public TableDescriptor[] Tables;
		public EnumType[] EnumTypes;
		public Script[] Scripts;
		public WFModel[] WFModels;
		public Report[] Reports;
		public XsltTransformation[] Transformations;
		public Setting[] Settings;
		public MarketingListSource[] MarketingListSources;
		public AdditionalField[] AdditionalFields;
		public Holiday[] Holidays;

		/// <summary>
		/// Path.Combine joins the directory and file name; if fileName is rooted, the directory is
		/// ignored. File, decompression and XML errors are not caught and pass to the caller.
		/// </summary>
		public static DatabaseDescriptor Load(string directory, string fileName = "RemoteDatabase.xdb")
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(DatabaseDescriptor));
			// Disposing the GZipStream also closes the FileStream from File.OpenRead, since no
			// leaveOpen flag is given.
			using (var stream = new GZipStream(File.OpenRead(Path.Combine(directory, fileName)), CompressionMode.Decompress))
			{
				return (DatabaseDescriptor)xmlSerializer.Deserialize(stream);
			}
		}
	}
}
