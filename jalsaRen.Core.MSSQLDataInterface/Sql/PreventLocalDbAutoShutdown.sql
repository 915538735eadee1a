-- A LocalDB instance stops a while after its last connection closes; the longest timeout keeps it running
-- (DataStorage.CheckAndInitializeDatabase for a LocalDB connection).
IF EXISTS (SELECT * FROM sys.configurations WHERE name = N'user instance timeout')
BEGIN
	EXEC sp_configure N'show advanced options', 1;
	RECONFIGURE;
	EXEC sp_configure N'user instance timeout', 65535;
	RECONFIGURE;
END
