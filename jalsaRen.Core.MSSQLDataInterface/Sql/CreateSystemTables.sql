-- The cache's own tables (CreateObjectTypes, $VERSION$ = the client version). ObjectTypesOptions is a synchronized
-- folder, but it is made here too because CreateObjectTypes reads it before the folders' tables are created.
IF OBJECT_ID(N'[dbo].[ObjectTypes]', N'U') IS NULL
	CREATE TABLE [dbo].[ObjectTypes]
	(
		[ObjectTypeID] TINYINT NOT NULL CONSTRAINT [PK_ObjectTypes] PRIMARY KEY
		,[FolderName] NVARCHAR(50) NOT NULL
		,[Categorizable] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_Categorizable] DEFAULT 0
		,[Customizable] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_Customizable] DEFAULT 0
		,[IsModule] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_IsModule] DEFAULT 0
		,[PrivateItemsEnabled] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_PrivateItemsEnabled] DEFAULT 0
		,[Active] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_Active] DEFAULT 1
		,[GDPR] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_GDPR] DEFAULT 0
		,[GDPRHistory] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_GDPRHistory] DEFAULT 0
		,[Removed] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_Removed] DEFAULT 0
		,[Linkable] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_Linkable] DEFAULT 0
		,[SupportsWorkflow] BIT NOT NULL CONSTRAINT [DF_ObjectTypes_SupportsWorkflow] DEFAULT 0
	);

IF OBJECT_ID(N'[dbo].[ObjectTypesOptions]', N'U') IS NULL
	CREATE TABLE [dbo].[ObjectTypesOptions]
	(
		[ItemID] UNIQUEIDENTIFIER NOT NULL CONSTRAINT [PK_ObjectTypesOptions] PRIMARY KEY NONCLUSTERED
		,[ItemState] TINYINT NULL
		,[ItemVersion] INT NULL
		,[ObjectTypeID] TINYINT NULL
		,[TrackHistory] BIT NULL
		,[PrivateItemsEnabled] BIT NULL
	);

-- One row per item changed locally and not yet uploaded.
IF OBJECT_ID(N'[dbo].[ItemChanges]', N'U') IS NULL
	CREATE TABLE [dbo].[ItemChanges]
	(
		[ItemGUID] UNIQUEIDENTIFIER NOT NULL CONSTRAINT [PK_ItemChanges] PRIMARY KEY NONCLUSTERED
		,[ObjectTypeID] TINYINT NOT NULL
		,[Removed] BIT NOT NULL CONSTRAINT [DF_ItemChanges_Removed] DEFAULT 0
		,[ItemCreated] DATETIMEOFFSET NOT NULL CONSTRAINT [DF_ItemChanges_ItemCreated] DEFAULT SYSDATETIMEOFFSET()
		,[ClientVersion] NVARCHAR(50) NULL
	);

-- Procedure calls put off until later: [Name] is the procedure, [Parameters] its argument list.
IF OBJECT_ID(N'[dbo].[QueuedJobs]', N'U') IS NULL
	CREATE TABLE [dbo].[QueuedJobs]
	(
		[ID] INT IDENTITY(1, 1) NOT NULL CONSTRAINT [PK_QueuedJobs] PRIMARY KEY
		,[Name] NVARCHAR(256) NOT NULL
		,[Parameters] NVARCHAR(MAX) NULL
		,[Created] DATETIME NOT NULL CONSTRAINT [DF_QueuedJobs_Created] DEFAULT GETDATE()
	);

IF OBJECT_ID(N'[dbo].[Version]', N'U') IS NULL
	CREATE TABLE [dbo].[Version]
	(
		[jalsaRen] NVARCHAR(50) NULL
		,[ContactsAndCompanies] NVARCHAR(50) NULL
		,[Sales] NVARCHAR(50) NULL
		,[Projects] NVARCHAR(50) NULL
		,[Marketing] NVARCHAR(50) NULL
		,[BusinessType] NVARCHAR(50) NULL
	);

IF EXISTS (SELECT * FROM [dbo].[Version])
	UPDATE [dbo].[Version] SET [jalsaRen] = N'$VERSION$';
ELSE
	INSERT INTO [dbo].[Version] ([jalsaRen]) VALUES (N'$VERSION$');
