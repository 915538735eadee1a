IF OBJECT_ID(N'[dbo].[jalsaRenSPLocal_GetItem_$TABLENAME$]', N'P') IS NOT NULL
	DROP PROCEDURE [dbo].[jalsaRenSPLocal_GetItem_$TABLENAME$];
