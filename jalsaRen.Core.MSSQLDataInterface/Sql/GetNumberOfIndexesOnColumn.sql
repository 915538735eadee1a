IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetNumberOfIndexesOnColumn]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[GetNumberOfIndexesOnColumn]
GO
CREATE FUNCTION [dbo].[GetNumberOfIndexesOnColumn]
(
	@TableName NVARCHAR(128)
	,@ColumnName NVARCHAR(128)
)
RETURNS INT
AS
BEGIN
	-- The indexes (other than the primary key) of the table that include the column.
	DECLARE @Count INT;
	SELECT @Count = COUNT(DISTINCT i.index_id)
	FROM sys.indexes i
		INNER JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
		INNER JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
	WHERE i.object_id = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName)) AND c.name = @ColumnName AND i.is_primary_key = 0;
	RETURN @Count;
END
