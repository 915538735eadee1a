/*
 * Stands for one data source defined by a query, and loads and caches what the grid and filter UI
 * need from it. Sample data and the table definition built from it are fetched from the provider
 * on first use and kept for the life of the instance. Saved filters come from the repository on
 * first access to any filter property; later edits are marked on each filter and written back or
 * deleted through SaveFiltersChanges. Real data is loaded only on request, limited to the grid
 * columns that are visible or named in the current filter criteria.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Xml.TableDefinition;
using VelreTra.Services;

namespace VelreTra.Entities
{
	internal class Source
	{
		private readonly jalsaRenFilterControl filterControl;
		private readonly MarketingSourceFilterRepository filterRepository;
		private readonly DatabaseSourceAndDataProvider provider;
		private List<string> visibleColumns = new List<string>();
		private DataTable realData;
		private List<MarketingSourceFilter> filters;
		private DataTable sampleData;
		private TableView tableDefinition;

		public Source(DatabaseSourceAndDataProvider sourceAndDataAndDataProvider, jalsaRenFilterControl filterControl, MarketingSourceFilterRepository filterRepository, Guid sourceGuid, string name, string caption, string query)
		{
			if (sourceAndDataAndDataProvider == null)
				throw new ArgumentNullException(nameof(sourceAndDataAndDataProvider));

			if (filterControl == null)
				throw new ArgumentNullException(nameof(filterControl));

			if (filterRepository == null)
				throw new ArgumentNullException(nameof(filterRepository));

			this.provider = sourceAndDataAndDataProvider;
			this.filterControl = filterControl;
			this.filterRepository = filterRepository;

			this.SourceGuid = sourceGuid;
			this.Name = name;
			this.Caption = caption;
			this.Query = query;
		}

		public Guid SourceGuid { get; private set; }
		public string Name { get; private set; }
		public string Caption { get; private set; }
		public string Query { get; private set; }

		public DataTable SampleData
		{
			// Loaded at most once per instance. TableDefinition reads this property, so the first
			// access to either one triggers the sample query.
			get { return this.sampleData ?? (this.sampleData = this.provider.LoadSampleData(this.Query)); }
		}

		public TableView TableDefinition
		{
			get { return this.tableDefinition ?? (this.tableDefinition = this.provider.GetTableDefinition(this.SampleData)); }
		}

		public DataTable RealData
		{
			// Stays null until ReloadRealData has run.
			get { return this.realData; }
		}

		public ReadOnlyCollection<MarketingSourceFilter> Filters
		{
			get { return this.FiltersList.AsReadOnly(); }
		}

		public ReadOnlyCollection<MarketingSourceFilter> OrderedFilters
		{
			// Builds a new sorted snapshot on every call; filters with equal Order keep their list
			// order because OrderBy is stable.
			get { return this.FiltersList.OrderBy(x => x.Order).ToList().AsReadOnly(); }
		}

		private List<MarketingSourceFilter> FiltersList
		{
			get
			{
				// Lazy load, so Filters, OrderedFilters and the Find methods all share one list
				// fetched from the repository.
				if (this.filters == null)
					this.InitFilters();
				return this.filters;
			}
		}

		public GridViewBase CreateGridView(GridControl gridControl)
		{
			return this.provider.CreateGridView(this.TableDefinition, gridControl);
		}

		public MarketingSourceFilter CreateFilter(string name, string filterString)
		{
			// Uses the field rather than FiltersList, so the list must already be loaded. Order is
			// the count plus one: with three filters, the new one gets 4. The filter is saved at
			// once instead of waiting for SaveFiltersChanges.
			var filter = new MarketingSourceFilter(this, name, filterString, this.filters.Count + 1);
			this.filters.Add(filter);
			this.filterRepository.Save(filter);

			return filter;
		}

		public MarketingSourceFilter FindFilterByName(string filterName)
		{
			// Name match is case-sensitive, while FindFilterById ignores case. Both return null
			// when nothing matches.
			return this.FiltersList.Find(x => x.Name.Equals(filterName));
		}

		public MarketingSourceFilter FindFilterById(string filterId)
		{
			return this.FiltersList.Find(x => x.FilterId.Equals(filterId, StringComparison.InvariantCultureIgnoreCase));
		}


		public void SaveFiltersChanges()
		{
			// Iterates a copy so that removing a deleted filter from the list does not break the
			// enumeration. A deleted filter is removed and deleted even if it is also dirty.
			foreach (var filter in this.filters.ToArray())
			{
				if (filter.IsDeleted)
				{
					this.filters.Remove(filter);
					this.filterRepository.Delete(filter);
				}
				else if (filter.IsDirty)
				{
					this.filterRepository.Save(filter);
				}
			}
		}

		public void ReloadRealData(GridColumnCollection columns, bool removeOptOuts)
		{
			// Reading SampleData here also triggers the sample query if it has not run yet.
			this.realData = this.provider.LoadRealData(this.Query, this.GetVisibleColumns(columns), this.SampleData, removeOptOuts);
		}

		private List<string> GetVisibleColumns(GridColumnCollection columns)
		{
			// A null column set passes null on to the provider as the column list.
			if (columns == null)
				return null;

			this.visibleColumns.Sort();
			var result = new List<string>(columns.Count);
			var criteria = this.filterControl.FilterCriteria?.ToString();
			foreach (GridColumn item in columns)
			{
				// A column is kept if it is visible, if there are no filter criteria at all, or if
				// the criteria text contains "[FieldName]". For example, with criteria "[City] =
				// 'Sofia'" a hidden City column is still loaded.
				if (item.Visible || string.IsNullOrEmpty(criteria) || criteria.Contains("[" + item.FieldName + "]"))
				{
					if (item.FieldName != "CheckMarkSelection")
						result.Add(Convert.ToString(item.FieldName));
				}
			}

			return result;
		}

		private void InitFilters()
		{
			// A null result becomes an empty list, so FiltersList never returns null.
			this.filters = this.filterRepository.LoadBy(this) ?? new List<MarketingSourceFilter>();
		}
	}
}
