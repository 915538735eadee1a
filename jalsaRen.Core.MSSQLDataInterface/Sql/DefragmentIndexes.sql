-- Reorganizes the fragmented indexes of the cache, and rebuilds the badly fragmented ones (the agent's -d, and daily).
DECLARE @Sql NVARCHAR(MAX);
DECLARE IndexCursor CURSOR LOCAL FAST_FORWARD FOR
	SELECT N'ALTER INDEX ' + QUOTENAME(i.name) + N' ON ' + QUOTENAME(SCHEMA_NAME(o.schema_id)) + N'.' + QUOTENAME(o.name)
		+ CASE WHEN s.avg_fragmentation_in_percent > 30 THEN N' REBUILD' ELSE N' REORGANIZE' END
	FROM sys.dm_db_index_physical_stats(DB_ID(), NULL, NULL, NULL, N'LIMITED') s
		INNER JOIN sys.indexes i ON i.object_id = s.object_id AND i.index_id = s.index_id
		INNER JOIN sys.objects o ON o.object_id = s.object_id
	WHERE o.type = N'U' AND i.name IS NOT NULL AND i.is_disabled = 0 AND s.avg_fragmentation_in_percent > 10 AND s.page_count > 8;
OPEN IndexCursor;
FETCH NEXT FROM IndexCursor INTO @Sql;
WHILE @@FETCH_STATUS = 0
BEGIN
	EXEC sp_executesql @Sql;
	FETCH NEXT FROM IndexCursor INTO @Sql;
END
CLOSE IndexCursor;
DEALLOCATE IndexCursor;
