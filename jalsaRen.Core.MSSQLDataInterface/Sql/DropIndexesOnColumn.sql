CREATE PROCEDURE [dbo].[jalsaRenSPLocal_DropIndexesOnColumn]
	@TableName NVARCHAR(128)
	,@ColumnName NVARCHAR(128)
AS
BEGIN
	-- Drops the indexes and unique constraints (other than the primary key) that include the column, so that the
	-- column can be altered or dropped.
	SET NOCOUNT ON;
	DECLARE @Sql NVARCHAR(MAX);
	DECLARE IndexCursor CURSOR LOCAL FAST_FORWARD FOR
		SELECT DISTINCT
			CASE WHEN i.is_unique_constraint = 1
				THEN N'ALTER TABLE [dbo].' + QUOTENAME(@TableName) + N' DROP CONSTRAINT ' + QUOTENAME(i.name)
				ELSE N'DROP INDEX ' + QUOTENAME(i.name) + N' ON [dbo].' + QUOTENAME(@TableName)
			END
		FROM sys.indexes i
			INNER JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
			INNER JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
		WHERE i.object_id = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName)) AND c.name = @ColumnName AND i.is_primary_key = 0;
	OPEN IndexCursor;
	FETCH NEXT FROM IndexCursor INTO @Sql;
	WHILE @@FETCH_STATUS = 0
	BEGIN
		EXEC sp_executesql @Sql;
		FETCH NEXT FROM IndexCursor INTO @Sql;
	END
	CLOSE IndexCursor;
	DEALLOCATE IndexCursor;
END
