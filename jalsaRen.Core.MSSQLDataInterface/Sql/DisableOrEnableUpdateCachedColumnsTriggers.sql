-- $OPERATION_KEYWORD$s the triggers that queue the updates of cached columns when a related item changes
-- (Update<Folder>RelatedCacheColumnsTrigger, see CreateUpdateRelatedCacheColumnsTrigger.sql).
DECLARE @Sql NVARCHAR(MAX);

DECLARE Triggers CURSOR LOCAL FAST_FORWARD FOR
	SELECT N'$OPERATION_KEYWORD$ TRIGGER ' + QUOTENAME(OBJECT_SCHEMA_NAME(Triggers.parent_id)) + N'.' + QUOTENAME(Triggers.name)
		+ N' ON ' + QUOTENAME(OBJECT_SCHEMA_NAME(Triggers.parent_id)) + N'.' + QUOTENAME(OBJECT_NAME(Triggers.parent_id))
	FROM sys.triggers AS Triggers
	WHERE Triggers.parent_class = 1
		AND Triggers.name LIKE N'Update%RelatedCacheColumnsTrigger';

OPEN Triggers;
FETCH NEXT FROM Triggers INTO @Sql;
WHILE @@FETCH_STATUS = 0
BEGIN
	EXEC sp_executesql @Sql;
	FETCH NEXT FROM Triggers INTO @Sql;
END
CLOSE Triggers;
DEALLOCATE Triggers;
