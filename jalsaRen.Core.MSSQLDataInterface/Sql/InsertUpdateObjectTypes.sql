CREATE PROCEDURE [dbo].[jalsaRenSPLocal_InsertUpdateObjectTypes]
	@ObjectTypeID TINYINT
	,@FolderName NVARCHAR(50)
	,@Categorizable BIT
	,@Customizable BIT
	,@IsModule BIT
	,@PrivateItemsEnabled BIT
	,@Active BIT
	,@GDPR BIT
	,@GDPRHistory BIT
	,@Removed BIT
	,@Linkable BIT
	,@SupportsWorkflow BIT
AS
BEGIN
	SET NOCOUNT ON;
	IF EXISTS (SELECT * FROM [dbo].[ObjectTypes] WHERE [ObjectTypeID] = @ObjectTypeID)
		UPDATE [dbo].[ObjectTypes] SET
			[FolderName] = @FolderName
			,[Categorizable] = @Categorizable
			,[Customizable] = @Customizable
			,[IsModule] = @IsModule
			,[PrivateItemsEnabled] = @PrivateItemsEnabled
			,[Active] = @Active
			,[GDPR] = @GDPR
			,[GDPRHistory] = @GDPRHistory
			,[Removed] = @Removed
			,[Linkable] = @Linkable
			,[SupportsWorkflow] = @SupportsWorkflow
		WHERE [ObjectTypeID] = @ObjectTypeID;
	ELSE
		INSERT INTO [dbo].[ObjectTypes] ([ObjectTypeID], [FolderName], [Categorizable], [Customizable], [IsModule], [PrivateItemsEnabled],
			[Active], [GDPR], [GDPRHistory], [Removed], [Linkable], [SupportsWorkflow])
		VALUES (@ObjectTypeID, @FolderName, @Categorizable, @Customizable, @IsModule, @PrivateItemsEnabled,
			@Active, @GDPR, @GDPRHistory, @Removed, @Linkable, @SupportsWorkflow);
END
