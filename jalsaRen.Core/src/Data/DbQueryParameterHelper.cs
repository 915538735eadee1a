/*
 * Converts DbQueryParameter sequences into SQL Server, OLE DB or web-service parameter arrays, and
 * can inline parameter values into a filter expression as quoted string literals.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
	public static class DbQueryParameterHelper
	{
		public static SqlParameter[] ConvertToSqlParameters(this IEnumerable<DbQueryParameter> parameters)
		{
			return parameters.Select(x => x.ConvertToSqlParameter()).ToArray();
		}

		/// <summary>
		/// Arrays bind to this overload instead of the IEnumerable one, filling a result of equal
		/// length by index.
		/// </summary>
		public static SqlParameter[] ConvertToSqlParameters(this DbQueryParameter[] parameters)
		{
			var result = new SqlParameter[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				result[i] = parameters[i].ConvertToSqlParameter();
			}
			return result;
		}

		public static OleDbParameter[] ConvertToOleDbParameters(this IEnumerable<DbQueryParameter> parameters)
		{
			return parameters.Select(x => x.ConvertToOleDbParameter()).ToArray();
		}

		public static WsQueryParameter[] ConvertToWsReferenceQueryParameters(this IEnumerable<DbQueryParameter> parameters)
		{
			return parameters.Select(x => x.ConvertToWsQueryParameter()).ToArray();
		}

		public static string GetNonParameterizedExpression(this IEnumerable<DbQueryParameter> parameters, string filterExpression)
		{
			if (parameters.IsEmpty())
			{
				return filterExpression;
			}
			// Longest names are replaced first, so a shorter name such as @Id does not corrupt a
			// longer one such as @IdParent.
			foreach (var parameter in parameters.OrderByDescending(x => x.Name.Length))
			{
				// Single quotes are doubled inside the literal, so O'Brien becomes 'O''Brien'.
				filterExpression = filterExpression.Replace(parameter.Name, "'" + Convert.ToString(parameter.Value).Replace("'", "''") + "'");
			}
			return filterExpression;
		}
	}
}
