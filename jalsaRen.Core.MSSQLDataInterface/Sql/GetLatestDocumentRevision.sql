CREATE PROCEDURE [dbo].[jalsaRenSPLocal_GetLatestDocumentRevision]
	@DocumentGUID UNIQUEIDENTIFIER
AS
BEGIN
	-- The highest revision of the document in its revision history (NULL when it has none).
	SET NOCOUNT ON;
	SELECT MAX([Revision]) FROM [dbo].[RevisionsHistory] WHERE [DocumentGUID] = @DocumentGUID AND [ItemState] <> 3;
END
