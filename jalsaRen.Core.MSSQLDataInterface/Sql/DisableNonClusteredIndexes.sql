-- Disables the nonclustered indexes of the table $FOLDER_NAME$ (all of them, or only the unique ones when
-- $ONLY_UNIQUE$ is 1) before many items are written to it; EnableIndexes.sql rebuilds them. The primary key
-- stays, so the items can still be found by their ID.
DECLARE @TableName SYSNAME = N'$FOLDER_NAME$';
DECLARE @OnlyUnique BIT = $ONLY_UNIQUE$;
DECLARE @Sql NVARCHAR(MAX);

DECLARE Indexes CURSOR LOCAL FAST_FORWARD FOR
	SELECT N'ALTER INDEX ' + QUOTENAME(Indexes.name) + N' ON [dbo].' + QUOTENAME(@TableName) + N' DISABLE'
	FROM sys.indexes AS Indexes
	WHERE Indexes.[object_id] = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName))
		AND Indexes.type_desc = N'NONCLUSTERED'
		AND Indexes.is_primary_key = 0
		AND Indexes.is_disabled = 0
		AND (@OnlyUnique = 0 OR Indexes.is_unique = 1);

OPEN Indexes;
FETCH NEXT FROM Indexes INTO @Sql;
WHILE @@FETCH_STATUS = 0
BEGIN
	EXEC sp_executesql @Sql;
	FETCH NEXT FROM Indexes INTO @Sql;
END
CLOSE Indexes;
DEALLOCATE Indexes;
