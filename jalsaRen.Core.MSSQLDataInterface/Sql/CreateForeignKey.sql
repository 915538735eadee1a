-- Links the column $COLUMN_NAME$ of the table $FOLDER_NAME$ to the column $REFERENCED_COLUMN_NAME$ of the
-- table $REFERENCED_FOLDER_NAME$, unless the column has that foreign key already.
IF NOT EXISTS
(
	SELECT *
	FROM sys.foreign_key_columns AS ForeignKeyColumns
		INNER JOIN sys.columns AS ParentColumns ON ParentColumns.[object_id] = ForeignKeyColumns.parent_object_id AND ParentColumns.column_id = ForeignKeyColumns.parent_column_id
		INNER JOIN sys.columns AS ReferencedColumns ON ReferencedColumns.[object_id] = ForeignKeyColumns.referenced_object_id AND ReferencedColumns.column_id = ForeignKeyColumns.referenced_column_id
	WHERE ForeignKeyColumns.parent_object_id = OBJECT_ID(N'[dbo].[$FOLDER_NAME$]')
		AND ParentColumns.name = N'$COLUMN_NAME$'
		AND ForeignKeyColumns.referenced_object_id = OBJECT_ID(N'[dbo].[$REFERENCED_FOLDER_NAME$]')
		AND ReferencedColumns.name = N'$REFERENCED_COLUMN_NAME$'
)
	ALTER TABLE [dbo].[$FOLDER_NAME$]
		ADD CONSTRAINT [FK_$FOLDER_NAME$_$COLUMN_NAME$_$REFERENCED_FOLDER_NAME$]
		FOREIGN KEY ([$COLUMN_NAME$]) REFERENCES [dbo].[$REFERENCED_FOLDER_NAME$] ([$REFERENCED_COLUMN_NAME$]);
