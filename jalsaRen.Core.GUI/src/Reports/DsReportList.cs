using System;
using System.Data;

namespace jalsaRen.Core.GUI.Reports
{
	/// <summary>
	/// The list of reports shown beside the report viewer: one table "Reports" with the report's
	/// id, category, name, description and definition.
	/// </summary>
	public class DsReportList : DataSet
	{
		public DsReportList()
		{
			DataTable reports = Tables.Add("Reports");
			reports.Columns.Add("ItemID", typeof(Guid));
			reports.Columns.Add("Category", typeof(string));
			reports.Columns.Add("FileAs", typeof(string));
			reports.Columns.Add("Description", typeof(string));
			reports.Columns.Add("Definition", typeof(string));
			reports.PrimaryKey = new[] { reports.Columns["ItemID"] };
		}
	}
}
