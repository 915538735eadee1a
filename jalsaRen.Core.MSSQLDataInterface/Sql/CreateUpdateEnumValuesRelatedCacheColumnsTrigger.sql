CREATE TRIGGER [dbo].[UpdateEnumValuesRelatedCacheColumnsTrigger]
ON [dbo].[EnumValues]
AFTER UPDATE
AS
BEGIN
	-- When the text [$VALUECOLUMNNAME$] of enumeration values changes, queues the updates of the custom-field
	-- columns that show it (jalsaRenSPLocal_UpdateCacheColumn_<folder><field>, see
	-- UpdateAdditionalFieldCacheColumn.sql) for the items that have the value. Generated $CREATION_DATE$.
	SET NOCOUNT ON;

	DECLARE @ProcedureName NVARCHAR(256);
	DECLARE @ItemGUID UNIQUEIDENTIFIER;

	DECLARE ChangedValues CURSOR LOCAL FAST_FORWARD FOR
		SELECT DISTINCT N'jalsaRenSPLocal_UpdateCacheColumn_' + ObjectTypes.FolderName + EnumValuesRelations.FieldName, inserted.[ItemID]
		FROM inserted
			INNER JOIN deleted ON deleted.[ItemID] = inserted.[ItemID]
			INNER JOIN [dbo].[EnumValuesRelations] AS EnumValuesRelations ON EnumValuesRelations.EnumValueGUID = inserted.[ItemID]
			INNER JOIN [dbo].[ObjectTypes] AS ObjectTypes ON ObjectTypes.ObjectTypeID = EnumValuesRelations.ObjectTypeID
		WHERE ISNULL(inserted.[$VALUECOLUMNNAME$], N'') COLLATE Latin1_General_BIN <> ISNULL(deleted.[$VALUECOLUMNNAME$], N'') COLLATE Latin1_General_BIN;

	OPEN ChangedValues;
	FETCH NEXT FROM ChangedValues INTO @ProcedureName, @ItemGUID;
	WHILE @@FETCH_STATUS = 0
	BEGIN
		IF OBJECT_ID(N'[dbo].' + QUOTENAME(@ProcedureName), N'P') IS NOT NULL
			EXEC [dbo].[jalsaRenSPLocal_QueueUpdateCacheColumnJob] @ProcedureName, NULL, @ItemGUID;

		FETCH NEXT FROM ChangedValues INTO @ProcedureName, @ItemGUID;
	END
	CLOSE ChangedValues;
	DEALLOCATE ChangedValues;
END
