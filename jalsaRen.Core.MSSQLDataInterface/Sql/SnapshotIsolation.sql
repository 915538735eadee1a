-- Run on each new connection to the cache database: allows snapshot isolation once.
IF EXISTS (SELECT * FROM sys.databases WHERE database_id = DB_ID() AND snapshot_isolation_state = 0)
BEGIN
	DECLARE @Sql NVARCHAR(MAX);
	SET @Sql = N'ALTER DATABASE ' + QUOTENAME(DB_NAME()) + N' SET ALLOW_SNAPSHOT_ISOLATION ON';
	EXEC sp_executesql @Sql;
END
