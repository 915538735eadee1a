IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetShortDate]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[GetShortDate]
GO
CREATE FUNCTION [dbo].[GetShortDate]
(
	@Date DATETIME
)
RETURNS DATETIME
AS
BEGIN
	-- The date without its time of day.
	RETURN DATEADD(DAY, DATEDIFF(DAY, 0, @Date), 0);
END
