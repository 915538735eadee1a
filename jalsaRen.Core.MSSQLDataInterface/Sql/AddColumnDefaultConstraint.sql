-- Gives the column $COLUMN_NAME$ of the table $TABLE_NAME$ the default value of the server's column,
-- named as the constraint that a new column gets (DF_<table>_<column>).
ALTER TABLE [dbo].[$TABLE_NAME$]
	ADD CONSTRAINT [DF_$TABLE_NAME$_$COLUMN_NAME$] DEFAULT $DEFAULT_VALUE$ FOR [$COLUMN_NAME$];
