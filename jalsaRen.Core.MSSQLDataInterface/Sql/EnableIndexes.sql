-- Rebuilds the disabled indexes of the table $FOLDER_NAME$, or of every table when no table is given,
-- which turns them on again (see DisableNonClusteredIndexes.sql).
DECLARE @TableName SYSNAME = N'$FOLDER_NAME$';
DECLARE @Sql NVARCHAR(MAX);

DECLARE Indexes CURSOR LOCAL FAST_FORWARD FOR
	SELECT N'ALTER INDEX ' + QUOTENAME(Indexes.name) + N' ON ' + QUOTENAME(OBJECT_SCHEMA_NAME(Indexes.[object_id])) + N'.' + QUOTENAME(OBJECT_NAME(Indexes.[object_id])) + N' REBUILD'
	FROM sys.indexes AS Indexes
		INNER JOIN sys.tables AS Tables ON Tables.[object_id] = Indexes.[object_id]
	WHERE Indexes.is_disabled = 1
		AND (@TableName = N'' OR Indexes.[object_id] = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName)));

OPEN Indexes;
FETCH NEXT FROM Indexes INTO @Sql;
WHILE @@FETCH_STATUS = 0
BEGIN
	EXEC sp_executesql @Sql;
	FETCH NEXT FROM Indexes INTO @Sql;
END
CLOSE Indexes;
DEALLOCATE Indexes;
