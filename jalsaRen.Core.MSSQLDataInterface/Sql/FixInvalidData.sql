-- Before the constraints are made (DoPostDatabaseCreateSteps): the changes of items whose object type is unknown
-- cannot be uploaded and would break the constraint of ItemChanges; they are removed.
IF OBJECT_ID(N'[dbo].[ItemChanges]', N'U') IS NOT NULL
	DELETE FROM [dbo].[ItemChanges]
	WHERE [ObjectTypeID] NOT IN (SELECT [ObjectTypeID] FROM [dbo].[ObjectTypes]);
