-- Run by a sysadmin (CreateCoreSqlObjects): enables CLR integration on the server.
IF EXISTS (SELECT * FROM sys.configurations WHERE name = N'clr enabled' AND value_in_use = 0)
BEGIN
	EXEC sp_configure N'clr enabled', 1;
	RECONFIGURE;
END
