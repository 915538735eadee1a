CREATE PROCEDURE [dbo].[jalsaRenSPLocal_GetItemsChecksum]
	@FolderName NVARCHAR(50)
AS
BEGIN
	-- The folder's checksum as the server counts it: the sum of its items' versions (BIGINT).
	SET NOCOUNT ON;
	DECLARE @Sql NVARCHAR(MAX);
	DECLARE @Checksum BIGINT;
	IF OBJECT_ID(N'[dbo].' + QUOTENAME(@FolderName), N'U') IS NOT NULL
	BEGIN
		SET @Sql = N'SELECT @Checksum = SUM(CAST([ItemVersion] AS BIGINT)) FROM [dbo].' + QUOTENAME(@FolderName);
		EXEC sp_executesql @Sql, N'@Checksum BIGINT OUTPUT', @Checksum OUTPUT;
	END
	SELECT ISNULL(@Checksum, CAST(0 AS BIGINT));
END
