CREATE PROCEDURE [dbo].[jalsaRenSPLocal_BackupDatabase]
	@BackupPath NVARCHAR(260)
AS
BEGIN
	-- Backs the cache database up into the file @BackupPath, replacing its content.
	SET NOCOUNT ON;
	DECLARE @Database SYSNAME;
	SET @Database = DB_NAME();
	BACKUP DATABASE @Database TO DISK = @BackupPath WITH INIT;
END
