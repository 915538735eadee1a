CREATE PROCEDURE [dbo].[jalsaRenSPLocal_IsFulltextEnabled]
AS
BEGIN
	-- 1 when the server has full-text search and the cache has its catalog, 0 otherwise.
	SET NOCOUNT ON;
	SELECT CASE WHEN FULLTEXTSERVICEPROPERTY('IsFullTextInstalled') = 1 AND EXISTS (SELECT * FROM sys.fulltext_catalogs WHERE is_default = 1)
		THEN 1 ELSE 0 END;
END
