CREATE PROCEDURE [dbo].[jalsaRenSPLocal_UndeleteItem]
	@ItemGUID UNIQUEIDENTIFIER
	,@FolderName NVARCHAR(50)
AS
BEGIN
	-- The server refused to delete the item: its local removal mark (state 3) becomes a change (state 2) again and its
	-- pending removal is dropped.
	SET NOCOUNT ON;
	DECLARE @Sql NVARCHAR(MAX);
	IF OBJECT_ID(N'[dbo].' + QUOTENAME(@FolderName), N'U') IS NULL
		RETURN;
	SET @Sql = N'UPDATE [dbo].' + QUOTENAME(@FolderName) + N' SET [ItemState] = 2 WHERE [ItemID] = @ItemGUID AND [ItemState] = 3';
	EXEC sp_executesql @Sql, N'@ItemGUID UNIQUEIDENTIFIER', @ItemGUID;
	DELETE FROM [dbo].[ItemChanges] WHERE [ItemGUID] = @ItemGUID AND [Removed] = 1;
END
