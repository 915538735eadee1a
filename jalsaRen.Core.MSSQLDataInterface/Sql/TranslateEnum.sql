IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[TranslateEnum]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[TranslateEnum]
GO
CREATE FUNCTION [dbo].[TranslateEnum]
(
	@ItemID UNIQUEIDENTIFIER
)
RETURNS NVARCHAR(4000)
AS
BEGIN
	-- The text of an enumeration value in the user's language ($LANGCODE$), or in English when it has none.
	DECLARE @Translation NVARCHAR(4000);
	SELECT @Translation = ISNULL([$LANGCODE$], [en]) FROM [dbo].[EnumValues] WHERE [ItemID] = @ItemID;
	RETURN @Translation;
END
