CREATE PROCEDURE [dbo].[jalsaRenSPLocal_InsertOrUpdateTable_$TABLENAME$]
	$PARAMETERS$
AS
BEGIN
	-- Saves one item of the table $TABLENAME$ (SaveItem): updates the row with the item's ID,
	-- or inserts it when there is none. Generated $CREATION_DATE$.
	SET NOCOUNT ON;

	$SETDEFAULTVALUES$

	IF EXISTS (SELECT * FROM [dbo].[$TABLENAME$] WHERE [ItemID] = @ItemID)
		UPDATE [dbo].[$TABLENAME$] SET
					$UPDATE_COLUMNS$
		WHERE [ItemID] = @ItemID;
	ELSE
		INSERT INTO [dbo].[$TABLENAME$]
		(
				$INSERT_COLUMNS_NAMES$
		)
		VALUES
		(
				$INSERT_COLUMNS$
		);
END
