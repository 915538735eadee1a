CREATE PROCEDURE [dbo].[jalsaRenSPLocal_CreateIndexes]
AS
BEGIN
	-- The indexes of the look-ups the client makes most: relations from either side, the changes in upload order, the
	-- values of an enumeration and the queued jobs by procedure.
	SET NOCOUNT ON;
	IF OBJECT_ID(N'[dbo].[UnifiedRelations]', N'U') IS NOT NULL
	BEGIN
		IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[UnifiedRelations]') AND name = N'IX_UnifiedRelations_ItemGUID1')
			CREATE NONCLUSTERED INDEX [IX_UnifiedRelations_ItemGUID1] ON [dbo].[UnifiedRelations] ([ItemGUID1]);
		IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[UnifiedRelations]') AND name = N'IX_UnifiedRelations_ItemGUID2')
			CREATE NONCLUSTERED INDEX [IX_UnifiedRelations_ItemGUID2] ON [dbo].[UnifiedRelations] ([ItemGUID2]);
	END
	IF OBJECT_ID(N'[dbo].[ItemChanges]', N'U') IS NOT NULL
		AND NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[ItemChanges]') AND name = N'IX_ItemChanges_ItemCreated')
		CREATE NONCLUSTERED INDEX [IX_ItemChanges_ItemCreated] ON [dbo].[ItemChanges] ([ItemCreated]);
	IF OBJECT_ID(N'[dbo].[EnumValues]', N'U') IS NOT NULL
		AND NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[EnumValues]') AND name = N'IX_EnumValues_EnumType')
		CREATE NONCLUSTERED INDEX [IX_EnumValues_EnumType] ON [dbo].[EnumValues] ([EnumType]);
	IF OBJECT_ID(N'[dbo].[QueuedJobs]', N'U') IS NOT NULL
		AND NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[QueuedJobs]') AND name = N'IX_QueuedJobs_Name')
		CREATE NONCLUSTERED INDEX [IX_QueuedJobs_Name] ON [dbo].[QueuedJobs] ([Name]);
END
