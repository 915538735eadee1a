CREATE PROCEDURE [dbo].[jalsaRenSPLocal_RemoveQueuedJobs]
	@ProcedureName NVARCHAR(256)
AS
BEGIN
	-- Removes the queued calls of one procedure (SqlItemStoreBase.RemoveProcedureFromQueuedJobs).
	SET NOCOUNT ON;
	DELETE FROM [dbo].[QueuedJobs] WHERE [Name] = @ProcedureName;
END
