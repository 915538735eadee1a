/*
 * Takes a column's table name from the text before the first underscore, so "Contact_Email" yields
 * "Contact". A name with no underscore is returned whole.
 */
using System.Linq;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace VelreTra.Controls
{
	internal class MarketingListGridView : GridViewBase
	{
		protected override string GetColumnTableName(TableColumn tableColumn)
		{
			return tableColumn.ColumnName.Split('_').First();
		}
	}
}
