/*
 * Holds one flow's ID together with parent and child data. Only FlowItemID is taken from the item
 * given to the constructor; the parent and child names and items stay null until a caller sets
 * them.
 */
namespace WorkflowPage
{
	/// <summary>
	/// Summary description for FlowStateItem.
	/// </summary>
	public class FlowStateItem
	{
		public FlowStateItem(jalsaRen.Core.DataInterface.OutlookItem flowItem)
		{
			this.FlowItemID = flowItem.ItemID;
		}


		private string _parent;
		private string _child;
		private string _flowItemID;
		private jalsaRen.Core.DataInterface.OutlookItem _parentItem;
		private jalsaRen.Core.DataInterface.OutlookItem _childItem;

		public jalsaRen.Core.DataInterface.OutlookItem ParentItem 
		{
			get { return _parentItem; }
			set { _parentItem = value;}
		}
		public jalsaRen.Core.DataInterface.OutlookItem ChildItem 
		{
			get { return _childItem; }
			set { _childItem = value; }
		}
		public string FlowItemID
		{
			get { return _flowItemID; }
			set { _flowItemID = value; }
		}
		public string Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		public string Child
		{
			get { return _child; }
			set { _child = value; }
		}
	}
}
