IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetUTC]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[GetUTC]
GO
CREATE FUNCTION [dbo].[GetUTC]
(
	@Date DATETIME
)
RETURNS DATETIME
AS
BEGIN
	-- A local time of the server converted to UTC (by the server's current offset).
	RETURN DATEADD(MINUTE, DATEDIFF(MINUTE, GETDATE(), GETUTCDATE()), @Date);
END
