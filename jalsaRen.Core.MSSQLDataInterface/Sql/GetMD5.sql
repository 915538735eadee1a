IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetMD5]') AND type IN ('FN', 'IF', 'TF', 'FS', 'FT'))
	DROP FUNCTION [dbo].[GetMD5]
GO
CREATE FUNCTION [dbo].[GetMD5]
(
	@Input NVARCHAR(4000)
)
RETURNS NVARCHAR(32)
AS
BEGIN
	-- The MD5 hash of the text's UTF-16 bytes in upper-case hex, as Security.GetMD5(input, true) makes it (an empty
	-- text has none).
	RETURN CONVERT(NVARCHAR(32), HASHBYTES('MD5', NULLIF(@Input, N'')), 2);
END
