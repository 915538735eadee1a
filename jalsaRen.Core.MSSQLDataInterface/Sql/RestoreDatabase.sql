CREATE PROCEDURE [dbo].[jalsaRenSPLocal_RestoreDatabase]
	@DatabaseName NVARCHAR(128)
	,@BackupPath NVARCHAR(260)
AS
BEGIN
	-- Restores the database @DatabaseName from the backup file @BackupPath (the sample data), replacing it if it exists.
	SET NOCOUNT ON;
	RESTORE DATABASE @DatabaseName FROM DISK = @BackupPath WITH REPLACE;
END
