CREATE PROCEDURE [dbo].[jalsaRenSPLocal_GetItemChangesCount]
	@ItemCreated DATETIMEOFFSET = NULL
AS
BEGIN
	-- The number of changes waiting for upload, made up to @ItemCreated (all when NULL).
	SET NOCOUNT ON;
	SELECT COUNT(*) FROM [dbo].[ItemChanges] WHERE @ItemCreated IS NULL OR [ItemCreated] <= @ItemCreated;
END
