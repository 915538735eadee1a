/*
 * A DataSet holding two hand-built tables, created and exposed in the constructor. Each table
 * defines its columns and adds rows with values in column order. The Groups indexer wraps a row in
 * a GroupsRow, which reads and writes the underlying DataRow directly, so the wrapper keeps no
 * values of its own.
 */
using System;
using System.Data;

namespace jalsaRen.Core.Administration.Pages.ReportsPage
{
	/// <summary>
	/// Data set behind the reports grid (Reports, the first table) and the group choice of the report
	/// dialog (Groups).
	/// </summary>
	public class ReportsDataset : DataSet
	{
		public ReportsDataset()
		{
			Reports = new ReportsDataTable();
			Groups = new GroupsDataTable();
			Tables.Add(Reports);
			Tables.Add(Groups);
		}

		public ReportsDataTable Reports { get; }

		public GroupsDataTable Groups { get; }

		public class ReportsDataTable : DataTable
		{
			public ReportsDataTable() : base("Reports")
			{
				Columns.Add("ReportName", typeof(string));
				Columns.Add("GroupName", typeof(string));
				Columns.Add("Description", typeof(string));
				Columns.Add("ItemID", typeof(Guid));
				Columns.Add("Category", typeof(string));
				Columns.Add("FileName", typeof(string));
			}

			public DataRow AddReportsRow(string reportName, string groupName, string description, Guid itemID, string category, string fileName)
			{
				// Values go in by position and must follow the column order above.
				return Rows.Add(reportName, groupName, description, itemID, category, fileName);
			}
		}

		public class GroupsDataTable : DataTable
		{
			public GroupsDataTable() : base("Groups")
			{
				Columns.Add("ItemID", typeof(Guid));
				Columns.Add("GroupName", typeof(string));
				Columns.Add("Checked", typeof(bool));
			}

			/// <summary>
			/// Builds a new wrapper on every access; two wrappers for the same index see and change
			/// the same row.
			/// </summary>
			public GroupsRow this[int index] => new GroupsRow(Rows[index]);

			public DataRow AddGroupsRow(Guid itemID, string groupName, bool isChecked)
			{
				// Positional: the GUID, the name and the checked flag, in that order.
				return Rows.Add(itemID, groupName, isChecked);
			}
		}

		public class GroupsRow
		{
			private readonly DataRow row;

			internal GroupsRow(DataRow row)
			{
				this.row = row;
			}

			/// <summary>
			/// The cast needs a real Guid; a DBNull ItemID makes it throw.
			/// </summary>
			public Guid ItemID => (Guid)row["ItemID"];

			/// <summary>
			/// DBNull or a missing name reads as null.
			/// </summary>
			public string GroupName => row["GroupName"] as string;

			public bool Checked
			{
				// DBNull or any non-bool value reads as false.
				get => row["Checked"] is bool value && value;
				set => row["Checked"] = value;
			}
		}
	}
}
