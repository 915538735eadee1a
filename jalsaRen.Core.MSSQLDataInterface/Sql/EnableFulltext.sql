-- Full-text search of the cache needs a default full-text catalog, made when the server has full-text search.
IF FULLTEXTSERVICEPROPERTY('IsFullTextInstalled') = 1
	AND NOT EXISTS (SELECT * FROM sys.fulltext_catalogs WHERE is_default = 1)
	CREATE FULLTEXT CATALOG [jalsaRenFulltextCatalog] AS DEFAULT;
