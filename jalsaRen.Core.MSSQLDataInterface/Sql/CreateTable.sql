-- Creates the folder's table with the columns that every table of the cache has; the other columns
-- are added one by one from the server's column list (CreateColumns). Does nothing when the table exists.
IF OBJECT_ID(N'[dbo].[$TABLENAME$]', N'U') IS NULL
	CREATE TABLE [dbo].[$TABLENAME$]
	(
		[ItemID] UNIQUEIDENTIFIER NOT NULL CONSTRAINT [PK_$TABLENAME$] PRIMARY KEY NONCLUSTERED,
		[ItemState] TINYINT NULL,
		[ItemVersion] INT NULL
	);
