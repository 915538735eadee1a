IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[Translate]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[Translate]
GO
CREATE FUNCTION [dbo].[Translate]
(
	@Text NVARCHAR(4000)
)
RETURNS NVARCHAR(4000)
AS
BEGIN
	-- An enumeration value given by its English text, in the user's language ($LANGCODE$); the text itself when
	-- there is no such value or no translation.
	DECLARE @Translation NVARCHAR(4000);
	SELECT TOP 1 @Translation = [$LANGCODE$] FROM [dbo].[EnumValues] WHERE [en] = @Text;
	RETURN ISNULL(@Translation, @Text);
END
