CREATE PROCEDURE [dbo].[jalsaRenSPLocal_MigrateRelationTypeToRelationTypeID]
AS
BEGIN
	-- Relations stored with the relation type's name only get its number (RelationTypes.GetRelationTypeId: the named
	-- types, and AF_<n> of the additional fields as -<n>); without a name column, one computed from the number is added.
	SET NOCOUNT ON;
	DECLARE @Sql NVARCHAR(MAX);
	IF OBJECT_ID(N'[dbo].[UnifiedRelations]', N'U') IS NULL
		RETURN;
	IF COLUMNPROPERTY(OBJECT_ID(N'[dbo].[UnifiedRelations]'), N'RelationType', 'IsComputed') = 0
		AND COLUMNPROPERTY(OBJECT_ID(N'[dbo].[UnifiedRelations]'), N'RelationTypeID', 'ColumnId') IS NOT NULL
	BEGIN
		SET @Sql = N'UPDATE r SET [RelationTypeID] = CASE WHEN r.[RelationType] LIKE N''AF[_]%'' THEN -CAST(SUBSTRING(r.[RelationType], 4, 10) AS INT) ELSE t.[ID] END
			FROM [dbo].[UnifiedRelations] r
			LEFT OUTER JOIN (VALUES
				(N''GENERAL'', 1)
				,(N''GROUP'', 2)
				,(N''MEETING_ACCEPTED'', 3)
				,(N''MEETING_DECLINED'', 4)
				,(N''MEETING_NONE'', 5)
				,(N''MEETING_TENTATIVE'', 6)
				,(N''BONUSPERSON'', 7)
				,(N''BONUSPROJECT'', 8)
				,(N''CART'', 9)
				,(N''CONTACTPERSON'', 10)
				,(N''CONTACT'', 11)
				,(N''CUSTOMER'', 12)
				,(N''COMPANY'', 13)
				,(N''GOAL'', 14)
				,(N''GOODSINCART'', 15)
				,(N''GOODSINFO'', 16)
				,(N''KNOWLEDGE'', 17)
				,(N''MARKETING'', 18)
				,(N''PAID_CART'', 19)
				,(N''PERSON'', 20)
				,(N''PHONELIST'', 21)
				,(N''PROJECT'', 22)
				,(N''PROJECT_ASSIGNMENT_PROJECT'', 23)
				,(N''PROJECT_ASSIGNMENT_USER'', 24)
				,(N''PROJECT_ORIGIN'', 25)
				,(N''RATE'', 26)
				,(N''SELF_RELATION'', 27)
				,(N''OUTLOOKPROJECT'', 28)
				,(N''SUPERIORGOOD'', 29)
				,(N''SUPERIORPROJECT'', 30)
				,(N''SUPERIORITEM'', 31)
				,(N''SUPERVISOR'', 32)
				,(N''SUPPLIER'', 33)
				,(N''TASK'', 34)
				,(N''TASKDELEGATOR'', 35)
				,(N''TASKORIGIN'', 36)
				,(N''TASKSOLVER'', 37)
				,(N''TASKPARENT'', 38)
				,(N''TASKTEAM'', 39)
				,(N''TEAM'', 40)
				,(N''TOPLEVELPROJECT'', 41)
				,(N''TRAINING'', 42)
				,(N''VACATION'', 43)
				,(N''WORK_COMMITMENT'', 44)
				,(N''CAPACITY_NOTE'', 45)
				,(N''RELATION_TEAM_MEMBER_NONACTIVE'', 46)
			) t ([Name], [ID]) ON t.[Name] = r.[RelationType]
			WHERE r.[RelationTypeID] IS NULL AND r.[RelationType] IS NOT NULL';
		EXEC sp_executesql @Sql;
	END
	EXEC [dbo].[jalsaRenSPLocal_CreateRelationTypeComputedColumn];
END
