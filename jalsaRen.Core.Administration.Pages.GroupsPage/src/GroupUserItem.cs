using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.GroupsPage
{
	/// <summary>
	/// Wraps a user in the group's user grid; Checked tells whether the user is a member.
	/// </summary>
	public class GroupUserItem
	{
		public GroupUserItem(OutlookItem item)
		{
			Item = item;
		}

		public OutlookItem Item { get; }

		public Guid UserGuid => Item.ItemGuid;

		public string UserName => Item.GetString("FileAs");

		public bool Checked { get; set; }

		public override string ToString() => UserName;
	}
}
