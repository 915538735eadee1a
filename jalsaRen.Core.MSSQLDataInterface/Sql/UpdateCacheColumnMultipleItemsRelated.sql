CREATE PROCEDURE [dbo].[jalsaRenSPLocal_UpdateCacheColumn_$TABLENAME$_$RELATEDTABLE$_$RELATIONTYPE$$COLUMNSUFFIX$]
	@ItemGUID UNIQUEIDENTIFIER = NULL
	,@RelatedItemGUID UNIQUEIDENTIFIER = NULL
	,@Value NVARCHAR($CACHEDCOLUMNSIZE$) = NULL
AS
BEGIN
	-- Fills the cached column [_$RELATEDTABLE$_$RELATIONTYPE$$COLUMNSUFFIX$] of the table $TABLENAME$ with the display
	-- values of all items of $RELATEDTABLE$ related to the item by $RELATIONTYPE$, separated by '$DELIMITER$ '.
	-- @ItemGUID: only this item (all items when NULL); @RelatedItemGUID: only the items related to this item
	-- of $RELATEDTABLE$. @Value is not used: the list is always read again.
	SET NOCOUNT ON;

	UPDATE Items SET
		[_$RELATEDTABLE$_$RELATIONTYPE$$COLUMNSUFFIX$] = CAST(STUFF(
		(
			SELECT N'$DELIMITER$ ' + $FILEASEXPRESSION$
			FROM [dbo].[Relations] AS Relations
				INNER JOIN [dbo].[$RELATEDTABLE$] AS RelatedTable ON $RELATEDTABLEJOINCONDITION$
			WHERE Relations.ItemGUID1 = Items.ItemID
				AND Relations.RelationTypeID = $RELATIONTYPEID$
				AND ISNULL(Relations.ItemState, 0) <> 3
			ORDER BY $FILEASEXPRESSION$
			FOR XML PATH(''), TYPE
		).value('.', 'NVARCHAR(MAX)'), 1, 2, N'') AS NVARCHAR($CACHEDCOLUMNSIZE$))
	FROM [dbo].[$TABLENAME$] AS Items
	WHERE (@ItemGUID IS NULL OR Items.ItemID = @ItemGUID)
		AND (@RelatedItemGUID IS NULL OR EXISTS
		(
			SELECT *
			FROM [dbo].[Relations] AS Relations
				INNER JOIN [dbo].[$RELATEDTABLE$] AS RelatedTable ON $RELATEDTABLEJOINCONDITION$
			WHERE Relations.ItemGUID1 = Items.ItemID
				AND Relations.RelationTypeID = $RELATIONTYPEID$
				AND ISNULL(Relations.ItemState, 0) <> 3
				AND RelatedTable.ItemID = @RelatedItemGUID
		));
END
