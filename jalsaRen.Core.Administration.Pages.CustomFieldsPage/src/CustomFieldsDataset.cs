/*
 * A DataSet with two hand-built tables, "Fields" and "Modules", which the constructor creates,
 * adds and exposes as properties. Each table defines its columns in its own constructor and offers
 * Count and an Add method that takes one value per column in column order.
 */
using System;
using System.Data;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage
{
	/// <summary>
	/// Data set behind the custom fields page: the customizable modules and the fields of the chosen one.
	/// </summary>
	public class CustomFieldsDataset : DataSet
	{
		public CustomFieldsDataset()
		{
			Fields = new FieldsDataTable();
			Modules = new ModulesDataTable();
			// Fields is table 0 and Modules table 1 for any index-based access.
			Tables.Add(Fields);
			Tables.Add(Modules);
		}

		public FieldsDataTable Fields { get; }

		public ModulesDataTable Modules { get; }

		public class FieldsDataTable : DataTable
		{
			public FieldsDataTable() : base("Fields")
			{
				Columns.Add("Name", typeof(string));
				Columns.Add("Type", typeof(string));
				Columns.Add("Settings", typeof(string));
				Columns.Add("Comment", typeof(string));
				// Rank is the only integer column; the other Fields values apart from ItemID and
				// GeneralSection are strings.
				Columns.Add("Rank", typeof(int));
				Columns.Add("ItemID", typeof(Guid));
				Columns.Add("FieldID", typeof(string));
				Columns.Add("Category", typeof(string));
				Columns.Add("GeneralSection", typeof(bool));
			}

			public int Count => Rows.Count;

			public DataRow AddFieldsRow(string name, string type, string settings, string comment, int rank, Guid itemID, string fieldID, string category, bool generalSection)
			{
				// Rows.Add fills columns by position, so the argument order must match the column
				// order above; a value that does not fit its column's type makes the call throw.
				return Rows.Add(name, type, settings, comment, rank, itemID, fieldID, category, generalSection);
			}
		}

		public class ModulesDataTable : DataTable
		{
			public ModulesDataTable() : base("Modules")
			{
				Columns.Add("FolderName", typeof(string));
				// ObjectTypeID is stored as a byte, so values run from 0 to 255.
				Columns.Add("ObjectTypeID", typeof(byte));
				Columns.Add("ModuleFriendlyName", typeof(string));
			}

			public int Count => Rows.Count;

			public DataRow AddModulesRow(string folderName, byte objectTypeID, string moduleFriendlyName)
			{
				// Values fill FolderName, ObjectTypeID and ModuleFriendlyName in that positional
				// order.
				return Rows.Add(folderName, objectTypeID, moduleFriendlyName);
			}
		}
	}
}
