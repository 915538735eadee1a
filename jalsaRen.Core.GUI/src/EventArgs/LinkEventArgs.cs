/*
 * Event data for linking a child table to a parent item. The parent's folder name and GUID come
 * from the data provider and are stored by the base class; the provider itself is kept as well.
 * Both public constructors run the private one, which rejects an empty child table name or
 * relation type. One then sets a child item GUID and the other a relation filter, so whichever is
 * not set stays at Guid.Empty or null. A null provider fails in the base call, before any of these
 * checks run.
 */
using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.EventArgs
{
	/// <summary>
	/// Provides data for two types of link:
	/// 1) link with existing item
	/// 2) link with new (unsaved) item
	/// </summary>
	[Serializable]
	public class LinkEventArgs : ParentItemIdentificatorEventArgs
	{
		public LinkEventArgs(ILinkWithNewDataProvider parentItemDataProvider, string childTableName, Guid childItemGuid, string relationType) : this(parentItemDataProvider, childTableName, relationType)
		{
			ChildItemGuid = childItemGuid;
		}

		public LinkEventArgs(ILinkWithNewDataProvider parentItemDataProvider, string childTableName, string relationType, string relationFilter) : this(parentItemDataProvider, childTableName, relationType)
		{
			RelationFilter = relationFilter;
		}

		private LinkEventArgs(ILinkWithNewDataProvider parentItemDataProvider, string childTableName, string relationType) : base(parentItemDataProvider.FolderName, parentItemDataProvider.ItemGuid)
		{
			if (string.IsNullOrEmpty(childTableName))
				throw new ArgumentNullException(nameof(childTableName));
			if (string.IsNullOrEmpty(relationType))
				throw new ArgumentNullException(nameof(relationType));

			ParentItemDataProvider = parentItemDataProvider;
			ChildTableName = childTableName;
			RelationType = relationType;
		}

		public ILinkWithNewDataProvider ParentItemDataProvider { get; }

		public Guid ChildItemGuid { get; }

		public string ChildTableName { get; }

		public string RelationType { get; }

		public string RelationFilter { get; }
	}
}
