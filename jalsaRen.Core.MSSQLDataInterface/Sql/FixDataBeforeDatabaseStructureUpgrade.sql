CREATE PROCEDURE [dbo].[jalsaRenSPLocal_FixDataBeforeDatabaseStructureUpgrade]
AS
BEGIN
	-- Run before the structure is created or upgraded: an item's missing state or version is written as GetItem reads
	-- it (state 4, version 1), so that the upgrade can make these columns NOT NULL.
	SET NOCOUNT ON;
	DECLARE @Sql NVARCHAR(MAX);
	DECLARE TableCursor CURSOR LOCAL FAST_FORWARD FOR
		SELECT N'UPDATE [dbo].' + QUOTENAME(t.name) + N' SET [ItemState] = ISNULL([ItemState], 4), [ItemVersion] = ISNULL([ItemVersion], 1)'
			+ N' WHERE [ItemState] IS NULL OR [ItemVersion] IS NULL'
		FROM sys.tables t
		WHERE COLUMNPROPERTY(t.object_id, N'ItemState', 'ColumnId') IS NOT NULL
			AND COLUMNPROPERTY(t.object_id, N'ItemVersion', 'ColumnId') IS NOT NULL
			AND COLUMNPROPERTY(t.object_id, N'ItemState', 'IsComputed') = 0
			AND COLUMNPROPERTY(t.object_id, N'ItemVersion', 'IsComputed') = 0;
	OPEN TableCursor;
	FETCH NEXT FROM TableCursor INTO @Sql;
	WHILE @@FETCH_STATUS = 0
	BEGIN
		EXEC sp_executesql @Sql;
		FETCH NEXT FROM TableCursor INTO @Sql;
	END
	CLOSE TableCursor;
	DEALLOCATE TableCursor;
END
