IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetNumberOfColumnsOnIndex]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[GetNumberOfColumnsOnIndex]
GO
CREATE FUNCTION [dbo].[GetNumberOfColumnsOnIndex]
(
	@TableName NVARCHAR(128)
	,@IndexName NVARCHAR(128)
)
RETURNS INT
AS
BEGIN
	-- The number of columns in an index of the table.
	DECLARE @Count INT;
	SELECT @Count = COUNT(*)
	FROM sys.indexes i
		INNER JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
	WHERE i.object_id = OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName)) AND i.name = @IndexName;
	RETURN @Count;
END
