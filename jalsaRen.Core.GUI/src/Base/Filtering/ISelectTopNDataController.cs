/*
 * Data-controller members used by top-N row selection: row restriction, rows, values, filter,
 * refresh.
 */
using DevExpress.Data;

namespace jalsaRen.Core.GUI.Base.Filtering
{
	public interface ISelectTopNDataController
	{
		bool SuspendRowCountRestriction { get; set; }
		VisibleListSourceRowCollection VisibleListSourceRows { get; }
		int ListSourceRowCount { get; }
		string FilterExpression { get; set; }
		object GetValueEx(int controllerRow, string columnName);
		void DoRefresh();
	}
}
