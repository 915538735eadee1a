/*
 * Rewrites SQL written against bracketed Pohoda table names so that each table is read through
 * OPENROWSET from the Access database file named in the settings. TranslateQuery walks the query
 * keyword by keyword and replaces every bracketed table after FROM, JOIN or UPDATE.
 * TranslateUpdateCommand rewrites only the first table of an update. The OLE DB provider is looked
 * up once through a stored procedure and cached in a static field shared by all instances.
 */
using System;
using System.IO;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers
{
	public class AccessDatabaseHelper
	{
		private const string OPEN_QUERY_EXPRESSION = "(SELECT * FROM OPENROWSET('{0}', '{1}';'{2}';'{3}', 'SELECT * FROM {4}'))";
		private const string OPEN_QUERY_UPDATE_EXPRESSION = "UPDATE OPENROWSET('{0}','{1}';'{2}';'{3}','SELECT * FROM {4}')";

		private const string ACE_DATA_PROVIDER = "Microsoft.ACE.OLEDB.12.0";
		private const string JET_DATA_PROVIDER = "Microsoft.Jet.OLEDB.4.0";

		/// <summary>
		/// Cached for the process lifetime once found; later instances never query the provider
		/// list again.
		/// </summary>
		private static string _openQueryDataProvider;

		private readonly IWebServiceSettingsProvider settingsProvider;

		private readonly string[] tableReferencedKeywords = { "FROM", "JOIN", "UPDATE" };

		public AccessDatabaseHelper(IWebServiceSettingsProvider settingsProvider)
		{
			if (settingsProvider == null)
				throw new ArgumentNullException(nameof(settingsProvider));

			this.settingsProvider = settingsProvider;
		}

		/// <summary>
		/// Each pass finds the nearest FROM, JOIN or UPDATE at or after findIndex and replaces the
		/// bracketed name that follows. The loop ends when no keyword is left. A keyword with no
		/// '[' anywhere after it, or no ']' after it, throws.
		/// </summary>
		public string TranslateQuery(string sqlQuery)
		{
			string query = sqlQuery;
			int findIndex = 0;

			while (true)
			{
				int index = IndexOfFirstTableReferencedKeywordEnd(query, findIndex);
				if (index < 0) return query;

				int start = query.IndexOf("[", index);
				if (start < 0) OnIncorrectSyntax();
				// When anything other than whitespace lies between the keyword and the next '[',
				// the name is not bracketed, as with a CTE name or a subquery. The search resumes
				// after that keyword and nothing is replaced.
				if (query.Substring(index, (start - index)).Any(x => !char.IsWhiteSpace(x))) //SELECT in the FOR XML PATH statment
				{
					findIndex = index;
					continue;
				}

				int end = query.IndexOf("]", index);
				if (end < 0) OnIncorrectSyntax();

				// An existing " AS " alias is kept. Otherwise the bracketed name is added as an
				// alias, so references such as SKz.ID still resolve against the subquery.
				bool hasAlias = query.Length >= end + 5 && query.Substring(end + 1, 4) == " AS ";

				string tableName = query.Substring(start, end - start + 1);
				string openRowSetExpression = GetOpenRowSetExpression(tableName, !hasAlias);

				string head = query.Substring(0, index);
				string tail = query.Substring(end + 1);

				// The search restarts beyond the inserted expression. This matters because the
				// expression contains its own "FROM [table]" text, which would otherwise be
				// replaced again and again.
				findIndex = head.Length + openRowSetExpression.Length;

				query = head + " " + openRowSetExpression + " " + tail;
			}
		}

		/// <summary>
		/// Everything up to the closing bracket, including the keyword, is replaced. For example,
		/// "UPDATE [SKz] SET X = 1" becomes "UPDATE OPENROWSET(...,'SELECT * FROM [SKz]') SET X =
		/// 1".
		/// </summary>
		public string TranslateUpdateCommand(string command)
		{
			int index = IndexOfFirstTableReferencedKeywordEnd(command, 0);
			if (index < 0) return command;

			int start = command.IndexOf("[", index);
			if (start < 0) OnIncorrectSyntax();

			int end = command.IndexOf("]", index);
			if (end < 0) OnIncorrectSyntax();

			string tableName = command.Substring(start, end - start + 1);
			string openRowSetExpression = GetUpdateOpenRowSetExpression(tableName);

			return openRowSetExpression + " " + command.Substring(end + 1);
		}

		private string GetOpenRowSetExpression(string tableName, bool createAlias = true)
		{
			// The path, login and password are quoted literals, so their quotes are doubled. An
			// empty login falls back to "admin". The table name is inserted unescaped inside the
			// inner query text.
			string expression = string.Format(
				OPEN_QUERY_EXPRESSION,
				GetDataProvider(),
				EscapeSqlLiteral(Path.Combine(settingsProvider.PohodaDatabaseLocation, settingsProvider.PohodaDatabaseName)),
				EscapeSqlLiteral(string.IsNullOrEmpty(settingsProvider.PohodaDatabaseLoginName) ? "admin" : settingsProvider.PohodaDatabaseLoginName),
				EscapeSqlLiteral(settingsProvider.PohodaDatabasePassword),
				tableName);

			if (createAlias)
				expression += " AS " + tableName;

			return expression;
		}

		private string GetUpdateOpenRowSetExpression(string tableName)
		{
			string expression = string.Format(
				OPEN_QUERY_UPDATE_EXPRESSION,
				GetDataProvider(),
				EscapeSqlLiteral(Path.Combine(settingsProvider.PohodaDatabaseLocation, settingsProvider.PohodaDatabaseName)),
				EscapeSqlLiteral(string.IsNullOrEmpty(settingsProvider.PohodaDatabaseLoginName) ? "admin" : settingsProvider.PohodaDatabaseLoginName),
				EscapeSqlLiteral(settingsProvider.PohodaDatabasePassword),
				tableName);
			return expression;
		}

		/// <summary>
		/// Doubles each single quote, so O'Brien becomes O''Brien; null stays null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value?.Replace("'", "''");
		}

		private string GetDataProvider()
		{
			if (_openQueryDataProvider == null)
			{
				// If the procedure returns no rows, ACE is assumed. If it returns rows, ACE is
				// chosen when listed, then Jet, and it throws when neither is listed. Column 0 of
				// each row is compared as the provider name.
				var providerList = settingsProvider.ItemStore.ExecuteProcedure("jalsaRenSP_GetListOfDataProviders");
				if (!providerList.DataSetHasTables() || providerList.GetDataTable().IsEmpty())
					return _openQueryDataProvider = ACE_DATA_PROVIDER; // only to be safe, there should be at least one sql provider

				var providers = providerList.GetDataTable().Select();
				string[] supportedDataProviders = { ACE_DATA_PROVIDER, JET_DATA_PROVIDER };
				foreach (var supportedDataProvider in supportedDataProviders)
				{
					if (providers.Any(x => (string)x[0] == supportedDataProvider))
						return _openQueryDataProvider = supportedDataProvider;
				}

				throw new InvalidOperationException("No suitable data provider was found, 'Microsoft.ACE.OLEDB.12.0' or 'Microsoft.Jet.OLEDB.4.0' provider is required");
			}

			return _openQueryDataProvider;
		}

		/// <summary>
		/// Returns the position just after the earliest keyword found at or after startIndex, or
		/// -1. For example, in "SELECT * FROM [A] JOIN [B]" starting at 0, FROM ends at 13, which
		/// is earlier than JOIN.
		/// </summary>
		private int IndexOfFirstTableReferencedKeywordEnd(string expression, int startIndex = 0)
		{
			int result = -1;
			foreach (string keyword in tableReferencedKeywords)
			{
				int index = expression.IndexOf(keyword, startIndex);
				if (index != -1)
				{
					index += keyword.Length;

					if (result == -1)
						result = index;
					else
						result = Math.Min(result, index);
				}
			}

			return result;
		}

		private static void OnIncorrectSyntax()
		{
			throw new InvalidOperationException("Incorect syntax. Table names must be surrounded with square brackets.");
		}
	}
}
