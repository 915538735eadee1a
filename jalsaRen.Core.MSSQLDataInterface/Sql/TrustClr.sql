-- Run in master by a sysadmin (CreateCoreSqlObjects): since SQL Server 2017 'clr strict security' admits only signed or
-- trusted assemblies; it is turned off so that the cache's CLR objects can be created.
IF EXISTS (SELECT * FROM sys.configurations WHERE name = N'clr strict security' AND value_in_use = 1)
BEGIN
	EXEC sp_configure N'show advanced options', 1;
	RECONFIGURE;
	EXEC sp_configure N'clr strict security', 0;
	RECONFIGURE;
END
