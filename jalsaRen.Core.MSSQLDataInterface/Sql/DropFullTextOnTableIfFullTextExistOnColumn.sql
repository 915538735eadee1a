CREATE PROCEDURE [dbo].[jalsaRenSPLocal_DropFullTextOnTableIfFullTextExistOnColumn]
	@TableName NVARCHAR(128)
	,@ColumnName NVARCHAR(128)
AS
BEGIN
	-- A column in a full-text index cannot be altered or dropped: the table's full-text index is dropped then.
	SET NOCOUNT ON;
	DECLARE @Sql NVARCHAR(MAX);
	IF EXISTS (SELECT *
		FROM sys.fulltext_index_columns fic
			INNER JOIN sys.columns c ON c.object_id = fic.object_id AND c.column_id = fic.column_id
		WHERE fic.object_id = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName)) AND c.name = @ColumnName)
	BEGIN
		SET @Sql = N'DROP FULLTEXT INDEX ON [dbo].' + QUOTENAME(@TableName);
		EXEC sp_executesql @Sql;
	END
END
