CREATE PROCEDURE [dbo].[jalsaRenSPLocal_GetItem_$TABLENAME$]
	@ItemID UNIQUEIDENTIFIER
AS
BEGIN
	-- Reads one item of the table $TABLENAME$ (LoadItem). Generated $CREATION_DATE$.
	SET NOCOUNT ON;

	SELECT
			$SELECT_COLUMNS_NAMES$
	FROM [dbo].[$TABLENAME$]
	WHERE [ItemID] = @ItemID;
END
