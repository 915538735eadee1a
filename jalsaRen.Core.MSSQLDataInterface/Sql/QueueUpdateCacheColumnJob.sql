CREATE PROCEDURE [dbo].[jalsaRenSPLocal_QueueUpdateCacheColumnJob]
	@ProcedureName NVARCHAR(256)
	,@UpdatedItemGUID UNIQUEIDENTIFIER
	,@RelatedItemGUID UNIQUEIDENTIFIER
	,@Value NVARCHAR(MAX) = NULL
AS
BEGIN
	-- Queues a call of a cached-column procedure (the triggers of the related tables call this), with the arguments
	-- the procedure takes: the updated item, the related item and, if given, the new value. A job already queued is
	-- not queued again.
	SET NOCOUNT ON;
	DECLARE @Parameters NVARCHAR(MAX);
	SET @Parameters = ISNULL(N'''' + CAST(@UpdatedItemGUID AS NVARCHAR(36)) + N'''', N'NULL')
		+ N', ' + ISNULL(N'''' + CAST(@RelatedItemGUID AS NVARCHAR(36)) + N'''', N'NULL');
	IF @Value IS NOT NULL
		SET @Parameters = @Parameters + N', N''' + REPLACE(@Value, N'''', N'''''') + N'''';
	IF NOT EXISTS (SELECT * FROM [dbo].[QueuedJobs] WHERE [Name] = @ProcedureName AND [Parameters] = @Parameters)
		INSERT INTO [dbo].[QueuedJobs] ([Name], [Parameters]) VALUES (@ProcedureName, @Parameters);
END
