/*
 * Immutable tag that copies a RelationItem's table, detail name and filter. It also fixes the
 * relation type, depending on whether the button adds a new related item or links an existing one.
 */
using jalsaRen.Core.Xml.Base;
namespace jalsaRen.Core.GUI.Managers
{
	internal class RelationItemButtonTag
	{
		public RelationItem RelationItemInfo { get; }

		public string TableName { get; }

		public string DetailName { get; }

		public string RelationType { get; }

		public bool IsAddNewRelationType { get; }

		public string Filter { get; }

		public RelationItemButtonTag(RelationItem relationItemInfo, bool isAddNewRelationType)
		{
			RelationItemInfo = relationItemInfo;
			TableName = relationItemInfo.TableName;
			DetailName = relationItemInfo.DetailName;
			IsAddNewRelationType = isAddNewRelationType;
			Filter = relationItemInfo.Filter;
			// True selects AddNewRelationRelationType; false selects AddExistRelationRelationType.
			RelationType = (isAddNewRelationType ? relationItemInfo.AddNewRelationRelationType : relationItemInfo.AddExistRelationRelationType);
		}
	}
}
