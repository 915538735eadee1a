CREATE PROCEDURE [dbo].[jalsaRenSPLocal_ForeignKeysGenerator]
	@TableName NVARCHAR(128)
	,@ColumnName NVARCHAR(128)
	,@ReferencedTableName NVARCHAR(128)
	,@ReferencedColumnName NVARCHAR(128)
AS
BEGIN
	-- Makes the foreign key FK_<table>_<column> to the referenced column unless it exists; rows made before it are
	-- not checked.
	SET NOCOUNT ON;
	DECLARE @Sql NVARCHAR(MAX);
	DECLARE @ForeignKeyName NVARCHAR(260);
	SET @ForeignKeyName = N'FK_' + @TableName + N'_' + @ColumnName;
	IF OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName), N'U') IS NULL
		OR OBJECT_ID(N'[dbo].' + QUOTENAME(@ReferencedTableName), N'U') IS NULL
		OR EXISTS (SELECT * FROM sys.foreign_keys WHERE name = @ForeignKeyName)
		RETURN;
	SET @Sql = N'ALTER TABLE [dbo].' + QUOTENAME(@TableName) + N' WITH NOCHECK ADD CONSTRAINT ' + QUOTENAME(@ForeignKeyName)
		+ N' FOREIGN KEY (' + QUOTENAME(@ColumnName) + N') REFERENCES [dbo].' + QUOTENAME(@ReferencedTableName)
		+ N' (' + QUOTENAME(@ReferencedColumnName) + N')';
	EXEC sp_executesql @Sql;
END
