-- Relations are read by the item on their first side: that is their clustered index, unless the table has one.
IF OBJECT_ID(N'[dbo].[UnifiedRelations]', N'U') IS NOT NULL
	AND NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[UnifiedRelations]') AND type = 1)
	CREATE CLUSTERED INDEX [CIX_UnifiedRelations_ItemGUID1] ON [dbo].[UnifiedRelations] ([ItemGUID1]);
