CREATE TRIGGER [dbo].[Update$TABLENAME$RelatedCacheColumnsTrigger]
ON [dbo].[$TABLENAME$]
AFTER UPDATE
AS
BEGIN
	-- When the display value [$VALUECOLUMNNAME$] of items of $TABLENAME$ changes, queues the updates of the
	-- cached columns that show it in the related items. Generated $CREATION_DATE$.
	SET NOCOUNT ON;

	DECLARE @ItemGUID UNIQUEIDENTIFIER;
	DECLARE @Value NVARCHAR($VALUECOLUMNSIZE$);

	DECLARE ChangedItems CURSOR LOCAL FAST_FORWARD FOR
		SELECT inserted.[ItemID], inserted.[$VALUECOLUMNNAME$]
		FROM inserted
			INNER JOIN deleted ON deleted.[ItemID] = inserted.[ItemID]
		WHERE ISNULL(inserted.[$VALUECOLUMNNAME$], N'') COLLATE Latin1_General_BIN <> ISNULL(deleted.[$VALUECOLUMNNAME$], N'') COLLATE Latin1_General_BIN;

	OPEN ChangedItems;
	FETCH NEXT FROM ChangedItems INTO @ItemGUID, @Value;
	WHILE @@FETCH_STATUS = 0
	BEGIN
			$INSERT_UPDATE_PROCEDURE_EXECUTIONS$

		FETCH NEXT FROM ChangedItems INTO @ItemGUID, @Value;
	END
	CLOSE ChangedItems;
	DEALLOCATE ChangedItems;
END
