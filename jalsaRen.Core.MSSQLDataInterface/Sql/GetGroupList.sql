CREATE FUNCTION [dbo].[GetGroupList]
(
	@ItemGUID UNIQUEIDENTIFIER
)
RETURNS NVARCHAR(MAX)
AS
BEGIN
	-- The names of the groups (categories) the item belongs to, by GROUP relations (type 2), separated by "; ".
	DECLARE @GroupList NVARCHAR(MAX);
	SELECT @GroupList = ISNULL(@GroupList + N'; ', N'') + g.[GroupName]
	FROM [dbo].[UnifiedRelations] r
		INNER JOIN [dbo].[Groups] g ON g.[ItemID] = r.[ItemGUID2]
	WHERE r.[ItemGUID1] = @ItemGUID AND r.[RelationTypeID] = 2 AND r.[ItemState] <> 3 AND g.[ItemState] <> 3
	ORDER BY g.[GroupName];
	RETURN @GroupList;
END
