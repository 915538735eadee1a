IF OBJECT_ID(N'[dbo].[jalsaRenSPLocal_InsertOrUpdateTable_$TABLENAME$]', N'P') IS NOT NULL
	DROP PROCEDURE [dbo].[jalsaRenSPLocal_InsertOrUpdateTable_$TABLENAME$];
