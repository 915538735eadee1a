using jalsaRen.Core.DataInterface;

namespace WorkflowPage
{
	/// <summary>
	/// Je to v podstate databazovy prvek Flowstate pro usnadneni prace s nim.
	/// </summary>
	public class FlowState
	{
		private OutlookItem _item;

		public string EnName
		{
			// Throws when "en" is missing, because ToString is called on the raw value.
			get {return _item["en"].ToString();}
		}

		public string ItemID
		{
			get {return _item.ItemID;}
		}

		public FlowState(OutlookItem item)
		{
			_item = item;
		}
	}
}
