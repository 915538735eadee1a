using System;

namespace VelreTra.Entities
{
	/// <summary>
	/// Запис за филтър на дадена валидна заявка за източник на данни.
	/// </summary>
	internal class MarketingSourceFilter
	{
		/// <summary>
		/// Пръв %d = GUID на източника; втори %d = GUID на самия филтър; трети %d = поредност
		/// </summary>
		public const string PATH_FORMAT = @"\MarketingListSourceFilter\{0}\{1}\{2}\";
		/// <summary>
		/// Пръв %d = GUID на източника; втори %d = GUID на филтъра
		/// </summary>
		public const string FILTER_PATH_FORMAT = @"\MarketingListSourceFilter\{0}\{1}\";
		/// <summary>
		/// %d = GUID на източника.
		/// </summary>
		public const string SOURCE_PATH_FORMAT = @"\MarketingListSourceFilter\{0}\";

		/// <summary>
		/// Filters are stored as rows of this table, keyed by path and holding the filter string in
		/// Value.
		/// </summary>
		public const string FILTERS_TABLE_NAME = "UserSettings";
		public const string ID_COLUMN = "ItemID";
		public const string NAME_COLUMN = "Name";
		public const string PATH_COLUMN = "Path";
		public const string FILTER_STRING_COLUMN = "Value";

		public const string ORDER_FIELD = "Order";

		#region Fields

		private string filterString;

		private string name;

		#endregion

		public string FilterString
		{
			get { return this.filterString; }
			set
			{
				// Only a change that ignores letter case marks the filter dirty. Unlike Name, this
				// comparison uses the current culture and ignores case.
				if (!string.Equals(value, this.filterString, StringComparison.CurrentCultureIgnoreCase))
				{
					this.filterString = value;
					this.IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Source от който произлиза този филтър. Няма сеттър. Ініциализира се в конструктора.
		/// </summary>
		public Source Source { get; private set; }

		public bool IsDirty { get; private set; }
		public bool IsDeleted { get; private set; }
		public string FilterId { get; private set; }

		/// <summary>
		/// Заглавие на филтъра показвано на табчето.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			private set
			{
				if (!string.Equals(value, this.name))
				{
					this.name = value;
					this.IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Filters created without an order sort last.
		/// </summary>
		private int order = int.MaxValue;
		public int Order
		{
			get { return this.order; }
			set
			{
				if (value != this.order)
				{
					this.order = value;
					this.IsDirty = true;
				}
			}
		}

		public string SettingsPath
		{
			get { return string.Format(PATH_FORMAT, this.Source.SourceGuid.ToString(), this.FilterId, this.Order); }
		}

		public string SettingsPathWithoutOrder
		{
			get { return string.Format(FILTER_PATH_FORMAT, this.Source.SourceGuid, this.FilterId); }
		}

		/// <summary>
		/// Creates a new filter with a fresh ID. It starts dirty because the setters mark it.
		/// </summary>
		public MarketingSourceFilter(Source source, string name, string filterString, int order)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			this.Source = source;

			this.FilterId = Guid.NewGuid().ToString();
			this.Name = name;
			this.FilterString = filterString;
			this.Order = order;
		}

		/// <summary>
		/// Rebuilds an already stored filter, so the dirty flag set by the property setters is
		/// cleared.
		/// </summary>
		public MarketingSourceFilter(Source source, string filterId, string name, string filterString, int order)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			this.Source = source;
			this.FilterId = filterId;
			this.Name = name;
			this.FilterString = filterString;
			this.Order = order;

			this.IsDirty = false;
			this.IsDeleted = false;
		}

		public void CleanDirty()
		{
			this.IsDirty = false;
		}

		/// <summary>
		/// Only marks the filter. It is removed when Source.SaveFiltersChanges runs.
		/// </summary>
		public void Delete()
		{
			this.IsDeleted = true;
		}
	}
}
