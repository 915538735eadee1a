IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ConvertDateTimeToUniversalSortableFormat]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[ConvertDateTimeToUniversalSortableFormat]
GO
CREATE FUNCTION [dbo].[ConvertDateTimeToUniversalSortableFormat]
(
	@Date DATETIME
)
RETURNS NVARCHAR(20)
AS
BEGIN
	-- The universal sortable form "yyyy-MM-dd HH:mm:ssZ" (.NET format "u").
	RETURN CONVERT(NVARCHAR(19), @Date, 120) + N'Z';
END
