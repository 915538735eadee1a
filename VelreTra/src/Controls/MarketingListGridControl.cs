/*
 * Supplies the grid's filter editor with its columns. When the main view is a
 * MarketingListGridView, fields whose name ends in "StateEn" get a combo box listing the distinct
 * display values from that column's lookup editor source, sorted case-insensitively by the current
 * UI culture. Every other column, and any other view type, uses the standard filter columns.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.FilterEditor;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.GUI.Base;

namespace VelreTra.Controls
{
	internal class MarketingListGridControl : GridControlBase, IFilteredComponent
	{
		IBoundPropertyCollection IFilteredComponent.CreateFilterColumnCollection()
		{
			// Any main view that is not a MarketingListGridView gets the stock view filter column
			// collection.
			if ((MainView as MarketingListGridView) == null)
				return new ViewFilterColumnCollection((ColumnView) MainView);

			return new MarketingListViewFilterColumnCollection((MarketingListGridView) MainView);
		}

		class MarketingListViewFilterColumnCollection : jalsaRenViewFilterColumnCollection
		{
			readonly MarketingListGridView view;

			public MarketingListViewFilterColumnCollection(MarketingListGridView view) : base(view)
			{
				if (view == null)
					throw new ArgumentNullException("view");

				this.view = view;
			}

			protected override FilterColumn CreateFilterColumn(GridColumn gridColumn)
			{
				if (gridColumn.FieldName.EndsWith("StateEn"))
					return new WorkflowStatusGridFilterColumn(gridColumn);

				return base.CreateFilterColumn(gridColumn);
			}
		}

		class WorkflowStatusGridFilterColumn: GridFilterColumn
		{
			public WorkflowStatusGridFilterColumn(GridColumn gridColumn): base(gridColumn)
			{
			}

			protected override RepositoryItem CreateRepository()
			{
				// Requires a "StateEn" column to use a grid lookup editor bound to a DataView;
				// otherwise these casts throw.
				var gridColumnEditor = (RepositoryItemGridLookUpEdit) Column.ColumnEdit;
				var sourceDataView = (DataView) gridColumnEditor.DataSource;

				// An empty lookup table leaves nothing to offer, so the default filter editor is
				// kept.
				if (sourceDataView.Table.Rows.Count == 0)
					return base.CreateRepository();

				var repository = new RepositoryItemComboBox { TextEditStyle = TextEditStyles.Standard };
				// Rows are read from the DataView's underlying table rather than the view itself.
				// For example, display values "Open", "closed", "Open" become the items "closed",
				// "Open".
				repository.Items.AddRange(
					sourceDataView.Table.Select()
						.Select(x => (string) x[gridColumnEditor.DisplayMember])
						.Distinct()
						.OrderBy(x => x, StringComparer.Create(System.Threading.Thread.CurrentThread.CurrentUICulture, true))
						.ToArray()
				);

				return repository;
			}
		}
	}
}
