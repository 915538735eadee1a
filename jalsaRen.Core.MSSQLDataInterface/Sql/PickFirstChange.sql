CREATE PROCEDURE [dbo].[jalsaRenSPLocal_PickFirstChange]
	@ItemCreated DATETIMEOFFSET
AS
BEGIN
	-- Takes the oldest change made up to @ItemCreated out of the queue and returns it with the item's folder and
	-- version (no row when there is none). The caller uploads it in the same transaction.
	SET NOCOUNT ON;
	DECLARE @ItemGUID UNIQUEIDENTIFIER;
	DECLARE @FolderName NVARCHAR(50);
	DECLARE @Removed BIT;
	DECLARE @ClientVersion NVARCHAR(50);
	DECLARE @ItemVersion INT;
	DECLARE @Sql NVARCHAR(MAX);
	SELECT TOP 1
		@ItemGUID = c.[ItemGUID]
		,@FolderName = o.[FolderName]
		,@Removed = c.[Removed]
		,@ClientVersion = c.[ClientVersion]
	FROM [dbo].[ItemChanges] c
		INNER JOIN [dbo].[ObjectTypes] o ON o.[ObjectTypeID] = c.[ObjectTypeID]
	WHERE c.[ItemCreated] <= @ItemCreated
	ORDER BY c.[ItemCreated];
	IF @ItemGUID IS NOT NULL
	BEGIN
		IF OBJECT_ID(N'[dbo].' + QUOTENAME(@FolderName), N'U') IS NOT NULL
		BEGIN
			SET @Sql = N'SELECT @ItemVersion = [ItemVersion] FROM [dbo].' + QUOTENAME(@FolderName) + N' WHERE [ItemID] = @ItemGUID';
			EXEC sp_executesql @Sql, N'@ItemGUID UNIQUEIDENTIFIER, @ItemVersion INT OUTPUT', @ItemGUID, @ItemVersion OUTPUT;
		END
		DELETE FROM [dbo].[ItemChanges] WHERE [ItemGUID] = @ItemGUID;
	END
	SELECT @ItemGUID AS [ItemGUID], @FolderName AS [FolderName], ISNULL(@ItemVersion, 1) AS [ItemVersion], @Removed AS [Removed],
		@ClientVersion AS [ClientVersion]
	WHERE @ItemGUID IS NOT NULL;
END
