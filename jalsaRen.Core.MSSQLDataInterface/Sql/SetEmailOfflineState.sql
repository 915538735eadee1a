CREATE PROCEDURE [dbo].[jalsaRenSPLocal_SetEmailOfflineState]
	@ItemGUID UNIQUEIDENTIFIER
	,@OfflineState INT
AS
BEGIN
	-- Whether the e-mail's message file is kept on this computer (AttachmentUtility.UpdateEmailOfflineState).
	SET NOCOUNT ON;
	UPDATE [dbo].[Emails] SET [_OfflineState] = @OfflineState WHERE [ItemID] = @ItemGUID;
END
