CREATE PROCEDURE [dbo].[jalsaRenSPLocal_SetServerMemoryUsage]
	@MemoryUsage INT
AS
BEGIN
	-- @MemoryUsage is the share (0-100 %) of the computer's memory the server may take (the settings' slider).
	SET NOCOUNT ON;
	DECLARE @MaxMemory INT;
	SELECT @MaxMemory = CAST(total_physical_memory_kb / 1024 * @MemoryUsage / 100 AS INT) FROM sys.dm_os_sys_memory;
	IF @MaxMemory < 128
		SET @MaxMemory = 128;
	EXEC sp_configure N'show advanced options', 1;
	RECONFIGURE;
	EXEC sp_configure N'max server memory (MB)', @MaxMemory;
	RECONFIGURE;
END
