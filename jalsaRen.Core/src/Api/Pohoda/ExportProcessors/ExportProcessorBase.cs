/*
 * Common base for SQL-backed Pohoda exports: a subclass supplies a query and table name, and this
 * class runs the query and post-processes the rows. Structure requests reuse the same query with
 * the StructureOnly comment markers removed, so the hidden TOP 1 becomes live SQL. After loading,
 * rows can be normalized and prices converted by an exchange rate, but only when a subclass names
 * price fields and a rate field.
 */
using System;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	public abstract class ExportProcessorBase : DataProcessorBase, IExportProcessor
	{
		// Tag used in SQL query to make an additional part of Select statement be applied only to data structure selection
		protected const string DATA_STRUCTURE_ONLY_CODE_START = "/*StructureOnly";
		protected const string DATA_STRUCTURE_ONLY_CODE_END = "StructureOnly*/";

		protected abstract string PohodaBaseTableName { get; }

		protected abstract string SqlQuery { get; }

		internal static decimal _pohodaDatabaseVersion;

		// Fields that will block MultiLine Import
		private readonly string[] multiLineRows = new[] { "Pozn", "Pozn2" };

		public ExportProcessorBase(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		/// <summary>
		/// Runs the query with the markers still in place, so the TOP 1 between them stays inside
		/// an SQL comment and every matching row is returned.
		/// </summary>
		public virtual DataTable GetData()
		{
			DataTable dataTable = QueryData(SqlQuery);
			ProcessDataAfterLoad(dataTable);
			return dataTable;
		}

		public virtual DataTable GetDataStructure()
		{
			string dataStructureOnlyQuery = SqlQuery.Replace(DATA_STRUCTURE_ONLY_CODE_START, string.Empty)
				.Replace(DATA_STRUCTURE_ONLY_CODE_END, string.Empty);
			return QueryData(dataStructureOnlyQuery ?? SqlQuery);
		}

		public bool CheckEntryExistence(int? pohodaId)
		{
			// A missing ID can never match a row, so no query is run.
			if (!pohodaId.HasValue)
				return false;

			return QueryData($"SELECT ID FROM [{PohodaBaseTableName}] WHERE ID = {pohodaId.Value}").Rows.Count > 0;
		}

		protected virtual void ProcessDataAfterLoad(DataTable dataTable)
		{
			string[] fieldsToBeRecalculated = GetPriceFieldsToBeRecalculatedByExchangeRate();
			// Returns before the row loop, so line-ending normalization and rate handling only run
			// for subclasses that return price fields.
			if (fieldsToBeRecalculated.IsEmpty())
				return;

			string exchangeRateField = GetExchangeRateFieldName();
			if (exchangeRateField == null)
				throw new InvalidOperationException("exchangeRateFieldName cannot be null");

			foreach (DataRow dataRow in dataTable.Rows)
			{
				NormalizedLineEndings(dataRow, multiLineRows);

				// A null rate reads as 0. A zero rate leaves prices as they are and nulls the rate
				// column, which also avoids dividing by zero below.
				decimal exchnageRate = dataRow.GetDecimal(exchangeRateField, 0).Value;
				if (exchnageRate != decimal.Zero)
				{
					foreach (string field in fieldsToBeRecalculated)
						RecalculatePriceOnField(dataRow, field, exchnageRate);
				}
				else
				{
					dataRow[exchangeRateField] = DBNull.Value;
				}
			}
		}

		protected void RecalculatePriceOnField(DataRow row, string priceField, decimal exchangeRate)
		{
			decimal? price = row.GetDecimal(priceField);
			if (!price.HasValue)
				return;

			int numberOfDecimalPlaces = settingsProvider.NumberOfDecimalPlaces;
			// Converts by dividing by the rate and rounding to the configured number of decimal
			// places. For example, 100 with a rate of 25 and 2 places gives 4.00. Null prices are
			// left untouched.
			row[priceField] = Math.Round((price.Value / exchangeRate), numberOfDecimalPlaces);
		}

		protected virtual string[] GetPriceFieldsToBeRecalculatedByExchangeRate() => null;

		protected virtual string GetExchangeRateFieldName() => null;

		/// <summary>
		/// Only columns that exist in the table and hold non-empty text are rewritten.
		/// </summary>
		protected void NormalizedLineEndings(DataRow dataRow, string[] fields)
		{
			foreach (string Field in fields)
			{
				if (dataRow.Table.Columns.Contains(Field))
				{
					string fieldValue = dataRow.GetString(Field);
					if (!string.IsNullOrEmpty(fieldValue))
						dataRow[Field] = fieldValue.NormalizeNewLine();
				}
			}
		}
	}
}
