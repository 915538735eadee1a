CREATE PROCEDURE [dbo].[jalsaRenSPLocal_CleanCache]
AS
BEGIN
	-- After the structure or the cached columns changed, the plans made for the old ones are thrown away.
	SET NOCOUNT ON;
	IF HAS_PERMS_BY_NAME(NULL, NULL, 'ALTER SERVER STATE') = 1
		DBCC FREEPROCCACHE WITH NO_INFOMSGS;
END
