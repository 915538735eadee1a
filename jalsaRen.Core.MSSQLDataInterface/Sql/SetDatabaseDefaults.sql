CREATE PROCEDURE [dbo].[jalsaRenSPLocal_SetDatabaseDefaults]
AS
BEGIN
	-- The cache is a copy of the server's data: simple recovery, and the database neither closes nor shrinks itself.
	SET NOCOUNT ON;
	DECLARE @Database NVARCHAR(260);
	DECLARE @Sql NVARCHAR(MAX);
	SET @Database = QUOTENAME(DB_NAME());
	SET @Sql = N'ALTER DATABASE ' + @Database + N' SET RECOVERY SIMPLE; '
		+ N'ALTER DATABASE ' + @Database + N' SET AUTO_CLOSE OFF; '
		+ N'ALTER DATABASE ' + @Database + N' SET AUTO_SHRINK OFF;';
	EXEC sp_executesql @Sql;
END
