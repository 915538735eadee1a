/*
 * Reads a SQL Server connection string once, at construction, through SqlConnectionStringBuilder
 * and keeps its data source, initial catalog, user ID and password, plus an instance name and
 * service name derived from the data source. Every value is fixed after the constructor and
 * exposed only through read-only getters.
 */
using System;
using System.Data.SqlClient;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Parses a SQL Server connection string and derives the name of the SQL Server service.
	/// Default instance service name: MSSQLSERVER
	/// Named instance service name: MSSQL$instance_name
	/// </summary>
	public class ConnectionStringParser
	{
		public ConnectionStringParser(string connectionString)
		{
			SqlConnectionStringBuilder csBuilder = new SqlConnectionStringBuilder(connectionString);
			
			serverName = csBuilder.DataSource;
			databaseName = csBuilder.InitialCatalog;
			userName = csBuilder.UserID;
			password = csBuilder.Password;
			
			// These defaults stand when the data source has no backslash, so a plain host such as
			// "dbhost" gives an empty instance name.
			serviceName = "MSSQLSERVER";
			serverInstanceName = string.Empty;
			
			if (csBuilder.DataSource.Contains("\\"))
			{
				// Everything after the first backslash becomes the instance name:
				// "dbhost\SQLEXPRESS" gives "SQLEXPRESS" and the service name "MSSQL$SQLEXPRESS".
				serverInstanceName = csBuilder.DataSource.Substring((csBuilder.DataSource.IndexOf("\\") + 1));
				serviceName = "MSSQL$" + serverInstanceName;
			}
		}
		
		private readonly string serverName;
		private readonly string serviceName;
		private readonly string serverInstanceName;
		
		private readonly string databaseName;
		
		private readonly string userName;
		private readonly string password;
		
		public string ServerName
		{
			get
			{
				return serverName;
			}
		}
		
		public string ServiceName
		{
			get
			{
				return serviceName;
			}
		}
		
		public string ServerInstanceName
		{
			get
			{
				return serverInstanceName;
			}
		}
		
		public string DatabaseName
		{
			get
			{
				return databaseName;
			}
		}
		
		public string UserName
		{
			get
			{
				return userName;
			}
		}
		
		public string Password
		{
			get
			{
				return password;
			}
		}
	}
}
