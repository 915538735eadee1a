CREATE PROCEDURE [dbo].[jalsaRenSPLocal_UpdateCacheColumn_$TABLENAME$_$RELATEDTABLE$_$RELATIONTYPE$$COLUMNSUFFIX$]
	@ItemGUID UNIQUEIDENTIFIER = NULL
	,@RelatedItemGUID UNIQUEIDENTIFIER = NULL
	,@Value NVARCHAR($CACHEDCOLUMNSIZE$) = NULL
AS
BEGIN
	-- Fills the cached column [_$RELATEDTABLE$_$RELATIONTYPE$$COLUMNSUFFIX$] of the table $TABLENAME$ with the display
	-- value of the one item of $RELATEDTABLE$ related to the item by $RELATIONTYPE$.
	-- @ItemGUID: only this item (all items when NULL); @RelatedItemGUID: only the items related to this item
	-- of $RELATEDTABLE$, which gives the value; @Value: the value to write (read from $RELATEDTABLE$ when NULL).
	SET NOCOUNT ON;

	UPDATE Items SET
		[_$RELATEDTABLE$_$RELATIONTYPE$$COLUMNSUFFIX$] = ISNULL(@Value,
		(
			SELECT TOP 1 CAST($FILEASEXPRESSION$ AS NVARCHAR($CACHEDCOLUMNSIZE$))
			FROM [dbo].[Relations] AS Relations
				INNER JOIN [dbo].[$RELATEDTABLE$] AS RelatedTable ON $RELATEDTABLEJOINCONDITION$
			WHERE Relations.ItemGUID2 = Items.ItemID
				AND Relations.RelationTypeID = $RELATIONTYPEID$
				AND ISNULL(Relations.ItemState, 0) <> 3
				AND (@RelatedItemGUID IS NULL OR RelatedTable.ItemID = @RelatedItemGUID)
		))
	FROM [dbo].[$TABLENAME$] AS Items
	WHERE (@ItemGUID IS NULL OR Items.ItemID = @ItemGUID)
		AND (@RelatedItemGUID IS NULL OR EXISTS
		(
			SELECT *
			FROM [dbo].[Relations] AS Relations
				INNER JOIN [dbo].[$RELATEDTABLE$] AS RelatedTable ON $RELATEDTABLEJOINCONDITION$
			WHERE Relations.ItemGUID2 = Items.ItemID
				AND Relations.RelationTypeID = $RELATIONTYPEID$
				AND ISNULL(Relations.ItemState, 0) <> 3
				AND RelatedTable.ItemID = @RelatedItemGUID
		));
END
