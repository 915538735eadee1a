CREATE PROCEDURE [dbo].[jalsaRenSPLocal_SetDocumentOfflineState]
	@ItemGUID UNIQUEIDENTIFIER
	,@OfflineState INT
AS
BEGIN
	-- Whether the document's file is kept on this computer (AttachmentUtility.UpdateDocumentOfflineState).
	SET NOCOUNT ON;
	UPDATE [dbo].[Documents] SET [_OfflineState] = @OfflineState WHERE [ItemID] = @ItemGUID;
END
