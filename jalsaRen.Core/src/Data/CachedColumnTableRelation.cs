/*
 * Describes one cached column on a table that holds a value taken from a related table through a
 * named relation type. From that it derives the column name, the update procedure name, the SQL
 * script to use, the join condition and the column's maximum length. Multiple-item relations
 * differ from single-item ones in the script, the join side and the default length.
 */
using System;

namespace jalsaRen.Core.Data
{
	public class CachedColumnTableRelation
	{
		private const string PROCEDURE_NAME_BASE = "jalsaRenSPLocal_UpdateCacheColumn";
		private const char DEFAULT_DELIMITER = ',';
		private const int DEFAULT_SINGLE_RELATED_COLUMN_SIZE = 256;
		private readonly int? size;

		/// <summary>
		/// Uses related table display as application setting
		/// </summary>
		public CachedColumnTableRelation(string relatedTable, string relationType, bool multipleItemsRelated = false, char delimiter = DEFAULT_DELIMITER, string columnSuffix = null, int? size = null)
			: this(relatedTable, relationType, "RelatedTable." + CachedColumnTableRelations.GetFolderDisplayField(relatedTable), multipleItemsRelated, delimiter, columnSuffix, size)
		{
		}

		/// <summary>
		/// Every string except the optional suffix must be non-empty, and a given suffix must start
		/// with an underscore, such as "_Alt", so it stays separated from the relation type in the
		/// column name.
		/// </summary>
		public CachedColumnTableRelation(string relatedTable, string relationType, string fileAsExpression, bool multipleItemsRelated = false, char delimiter = DEFAULT_DELIMITER, string columnSuffix = null, int? size = null)
		{
			if (string.IsNullOrEmpty(relatedTable))
			{
				throw new ArgumentNullException("relatedTable");
			}
			if (string.IsNullOrEmpty(relationType))
			{
				throw new ArgumentNullException("relationType");
			}
			if (string.IsNullOrEmpty(fileAsExpression))
			{
				throw new ArgumentNullException("fileAsExpression");
			}
			if (!string.IsNullOrEmpty(columnSuffix) && !columnSuffix.StartsWith("_"))
			{
				throw new ArgumentException("Suffix should start with _", "columnSuffix");
			}
			RelatedTable = relatedTable;
			RelationType = relationType;
			MultipleItemsRelated = multipleItemsRelated;
			Delimiter = delimiter;
			FileAsExpression = fileAsExpression;
			ColumnSuffix = columnSuffix;
			this.size = size;
		}

		public string RelatedTable { get; private set; }
		public string RelationType { get; private set; }
		public bool MultipleItemsRelated { get; private set; }
		public char Delimiter { get; private set; }
		public string FileAsExpression { get; private set; }

		/// <summary>
		/// An explicit size wins; otherwise multiple-item relations give -1 and single-item ones
		/// 256.
		/// </summary>
		public int MaxLength
		{
			get
			{
				if (size != null) return size.Value;
				if (MultipleItemsRelated) return -1;
				return DEFAULT_SINGLE_RELATED_COLUMN_SIZE;
			}
		}

		public string ScriptName
		{
			get
			{
				return MultipleItemsRelated ? "UpdateCacheColumnMultipleItemsRelated.sql" : "UpdateCacheColumnSingleItemRelated.sql";
			}
		}

		public string ColumnSuffix { get; private set; }

		public virtual string RelatedTableJoinCondition
		{
			get
			{
				// Multiple-item relations join the related table on ItemGUID2 of Relations,
				// single-item ones on ItemGUID1.
				return MultipleItemsRelated ? "Relations.ItemGUID2 = RelatedTable.ItemID" : "Relations.ItemGUID1 = RelatedTable.ItemID";
			}
		}

		/// <summary>
		/// For example table "Orders", related table "Companies", type "Customer", no suffix gives
		/// jalsaRenSPLocal_UpdateCacheColumn_Orders_Companies_Customer.
		/// </summary>
		public string GetProcedureName(string tableName)
		{
			return PROCEDURE_NAME_BASE + "_" + tableName + GetColumnName();
		}

		/// <summary>
		/// For related table "Companies", type "Customer" and suffix "_Alt" this gives
		/// "_Companies_Customer_Alt"; with no suffix the string ends after the type.
		/// </summary>
		public string GetColumnName()
		{
			return "_" + RelatedTable + "_" + RelationType + ColumnSuffix;
		}
	}
}
