CREATE PROCEDURE [dbo].[jalsaRenSPLocal_UpdateItemChanges]
	@ItemGUID UNIQUEIDENTIFIER
	,@FolderName NVARCHAR(50)
	,@Removed INT
	,@ItemCreated DATETIMEOFFSET
	,@ClientVersion NVARCHAR(50) = NULL
AS
BEGIN
	-- Records that an item was changed (or removed) locally and waits for upload; an item already waiting keeps its
	-- place in the queue.
	SET NOCOUNT ON;
	IF EXISTS (SELECT * FROM [dbo].[ItemChanges] WHERE [ItemGUID] = @ItemGUID)
		UPDATE [dbo].[ItemChanges] SET [Removed] = @Removed, [ClientVersion] = @ClientVersion WHERE [ItemGUID] = @ItemGUID;
	ELSE
		INSERT INTO [dbo].[ItemChanges] ([ItemGUID], [ObjectTypeID], [Removed], [ItemCreated], [ClientVersion])
		SELECT @ItemGUID, [ObjectTypeID], @Removed, @ItemCreated, @ClientVersion
		FROM [dbo].[ObjectTypes]
		WHERE [FolderName] = @FolderName;
END
