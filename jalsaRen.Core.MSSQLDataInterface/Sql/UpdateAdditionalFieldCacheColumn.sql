CREATE PROCEDURE [dbo].[jalsaRenSPLocal_UpdateCacheColumn_$TABLENAME$$FIELDNAME$]
	@ItemGUID UNIQUEIDENTIFIER = NULL
	,@RelatedItemGUID UNIQUEIDENTIFIER = NULL
	,@Value NVARCHAR($CACHEDCOLUMNSIZE$) = NULL
AS
BEGIN
	-- Fills the column [$FIELDNAME$] of the table $TABLENAME$ (a custom field of several enumeration values)
	-- with the texts of the item's values, separated by ', '.
	-- @ItemGUID: only this item (all items when NULL); @RelatedItemGUID: only the items that have this
	-- enumeration value. @Value is not used: the list is always read again.
	SET NOCOUNT ON;

	UPDATE Items SET
		[$FIELDNAME$] = CAST(STUFF(
		(
			SELECT N', ' + $FILEASEXPRESSION$
			FROM [dbo].[EnumValuesRelations] AS EnumValuesRelations
				INNER JOIN [dbo].[EnumValues] AS EnumValues ON EnumValues.ItemID = EnumValuesRelations.EnumValueGUID
			WHERE EnumValuesRelations.RelatedItemGUID = Items.ItemID
				AND EnumValuesRelations.FieldName = N'$FIELDNAME$'
				AND ISNULL(EnumValuesRelations.ItemState, 0) <> 3
			ORDER BY $FILEASEXPRESSION$
			FOR XML PATH(''), TYPE
		).value('.', 'NVARCHAR(MAX)'), 1, 2, N'') AS NVARCHAR($CACHEDCOLUMNSIZE$))
	FROM [dbo].[$TABLENAME$] AS Items
	WHERE (@ItemGUID IS NULL OR Items.ItemID = @ItemGUID)
		AND (@RelatedItemGUID IS NULL OR EXISTS
		(
			SELECT *
			FROM [dbo].[EnumValuesRelations] AS EnumValuesRelations
			WHERE EnumValuesRelations.RelatedItemGUID = Items.ItemID
				AND EnumValuesRelations.FieldName = N'$FIELDNAME$'
				AND EnumValuesRelations.EnumValueGUID = @RelatedItemGUID
		));
END
