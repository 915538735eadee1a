CREATE PROCEDURE [dbo].[jalsaRenSPLocal_IsRelationPresent]
	@ItemGUID1 UNIQUEIDENTIFIER
	,@ItemGUID2 UNIQUEIDENTIFIER = NULL
	,@ObjectTypeID1 TINYINT = NULL
	,@ObjectTypeID2 TINYINT = NULL
	,@RelationTypeID SMALLINT = NULL
	,@DifferDirection BIT = 0
AS
BEGIN
	-- 1 when a relation that is not removed joins @ItemGUID1 (as its first item, or on either side unless
	-- @DifferDirection) to @ItemGUID2 or to any item; @ObjectTypeID1 is the type of the other item, @ObjectTypeID2
	-- the type of @ItemGUID1 and @RelationTypeID the relation's type, each when given.
	SET NOCOUNT ON;
	SELECT CASE WHEN EXISTS (
		SELECT *
		FROM [dbo].[UnifiedRelations] r
		WHERE r.[ItemState] <> 3
			AND (@RelationTypeID IS NULL OR r.[RelationTypeID] = @RelationTypeID)
			AND ((r.[ItemGUID1] = @ItemGUID1
					AND (@ItemGUID2 IS NULL OR r.[ItemGUID2] = @ItemGUID2)
					AND (@ObjectTypeID1 IS NULL OR r.[ObjectTypeID2] = @ObjectTypeID1)
					AND (@ObjectTypeID2 IS NULL OR r.[ObjectTypeID1] = @ObjectTypeID2))
				OR (ISNULL(@DifferDirection, 0) = 0
					AND r.[ItemGUID2] = @ItemGUID1
					AND (@ItemGUID2 IS NULL OR r.[ItemGUID1] = @ItemGUID2)
					AND (@ObjectTypeID1 IS NULL OR r.[ObjectTypeID1] = @ObjectTypeID1)
					AND (@ObjectTypeID2 IS NULL OR r.[ObjectTypeID2] = @ObjectTypeID2)))
		) THEN 1 ELSE 0 END;
END
