CREATE PROCEDURE [dbo].[jalsaRenSPLocal_IsTableCreated]
	@TableName NVARCHAR(128)
AS
BEGIN
	-- 1 when the table exists, 0 otherwise.
	SET NOCOUNT ON;
	SELECT CASE WHEN OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName), N'U') IS NULL THEN 0 ELSE 1 END;
END
