-- Drops every foreign key that the column $COLUMN_NAME$ of the table $TABLE_NAME$ takes part in, before the
-- column is changed or removed.
DECLARE @TableName SYSNAME = N'$TABLE_NAME$';
DECLARE @ColumnName SYSNAME = N'$COLUMN_NAME$';
DECLARE @Sql NVARCHAR(MAX);

DECLARE ForeignKeys CURSOR LOCAL FAST_FORWARD FOR
	SELECT DISTINCT N'ALTER TABLE ' + QUOTENAME(OBJECT_SCHEMA_NAME(ForeignKeys.parent_object_id)) + N'.' + QUOTENAME(OBJECT_NAME(ForeignKeys.parent_object_id))
		+ N' DROP CONSTRAINT ' + QUOTENAME(ForeignKeys.name)
	FROM sys.foreign_keys AS ForeignKeys
		INNER JOIN sys.foreign_key_columns AS ForeignKeyColumns ON ForeignKeyColumns.constraint_object_id = ForeignKeys.[object_id]
		INNER JOIN sys.columns AS Columns ON Columns.[object_id] = ForeignKeyColumns.parent_object_id AND Columns.column_id = ForeignKeyColumns.parent_column_id
	WHERE ForeignKeyColumns.parent_object_id = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName))
		AND Columns.name = @ColumnName;

OPEN ForeignKeys;
FETCH NEXT FROM ForeignKeys INTO @Sql;
WHILE @@FETCH_STATUS = 0
BEGIN
	EXEC sp_executesql @Sql;
	FETCH NEXT FROM ForeignKeys INTO @Sql;
END
CLOSE ForeignKeys;
DEALLOCATE ForeignKeys;
