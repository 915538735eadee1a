-- Drops the default constraint of the column $COLUMN_NAME$ of the table $TABLE_NAME$, whatever its name.
DECLARE @TableName SYSNAME = N'$TABLE_NAME$';
DECLARE @ColumnName SYSNAME = N'$COLUMN_NAME$';
DECLARE @Sql NVARCHAR(MAX);

SELECT @Sql = N'ALTER TABLE ' + QUOTENAME(OBJECT_SCHEMA_NAME(DefaultConstraints.parent_object_id)) + N'.' + QUOTENAME(OBJECT_NAME(DefaultConstraints.parent_object_id))
	+ N' DROP CONSTRAINT ' + QUOTENAME(DefaultConstraints.name)
FROM sys.default_constraints AS DefaultConstraints
	INNER JOIN sys.columns AS Columns ON Columns.[object_id] = DefaultConstraints.parent_object_id AND Columns.column_id = DefaultConstraints.parent_column_id
WHERE DefaultConstraints.parent_object_id = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName))
	AND Columns.name = @ColumnName;

IF @Sql IS NOT NULL
	EXEC sp_executesql @Sql;
