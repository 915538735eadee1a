-- Drops the table's own group-list function of older versions; the group lists are read through
-- the one function dbo.GetGroupList (GetGroupList.sql) now.
IF OBJECT_ID(N'[dbo].[GetGroupList_$TABLENAME$]') IS NOT NULL
	DROP FUNCTION [dbo].[GetGroupList_$TABLENAME$];
