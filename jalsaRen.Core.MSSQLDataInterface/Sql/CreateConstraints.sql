-- The constraints of the cache's own tables (DoPostDatabaseCreateSteps): a change belongs to a known object type.
EXEC [dbo].[jalsaRenSPLocal_ForeignKeysGenerator] N'ItemChanges', N'ObjectTypeID', N'ObjectTypes', N'ObjectTypeID';
