/*
 * Keeps the English ("en") text and ItemID of an OutlookItem, so a list can show the name through
 * ToString while the ID stays available.
 */
namespace WorkflowPage
{
	/// <summary>
	/// Summary description for EnumValueItem.
	/// </summary>
	public class EnumValueItem
	{
		private string _name;
		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}
		private string _itemID;
		public string ItemID
		{
			get {return _itemID;}
			set {_itemID = value;}
		}

		public EnumValueItem(jalsaRen.Core.DataInterface.OutlookItem item)
		{
			this.Name = item["en"] as string;
			this.ItemID = item.ItemID;	
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
