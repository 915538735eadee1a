/*
 * Wraps an OutlookItem as a checkable list-box entry labelled by its FileAs value.
 */
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Data;
using System.Windows.Forms;
namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Controls
{
	public class GroupsListBoxItem
	{
		public GroupItem Item;

		public GroupsListBoxItem(OutlookItem item)
		{
			Item = new GroupItem(item);
		}

		public string GroupName => Item.FileAs;

		public bool Checked { get; set; }

		/// <summary>
		/// List boxes display ToString by default, so each entry shows GroupName.
		/// </summary>
		public override string ToString()
		{
			return GroupName;
		}
	}

}
