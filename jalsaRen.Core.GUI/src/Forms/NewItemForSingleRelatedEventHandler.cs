/*
 * Handler that receives the sender and the parent OutlookItem for a new related item.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.Forms
{
	public delegate void NewItemForSingleRelatedEventHandler(object sender, OutlookItem parentItem);
}
