IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetObjectTypeID]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[GetObjectTypeID]
GO
CREATE FUNCTION [dbo].[GetObjectTypeID]
(
	@FolderName NVARCHAR(50)
)
RETURNS TINYINT
AS
BEGIN
	-- The object type of a folder (table).
	DECLARE @ObjectTypeID TINYINT;
	SELECT @ObjectTypeID = [ObjectTypeID] FROM [dbo].[ObjectTypes] WHERE [FolderName] = @FolderName;
	RETURN @ObjectTypeID;
END
