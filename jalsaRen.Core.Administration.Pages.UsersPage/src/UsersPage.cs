/*
 * UsersModule gives the administration shell the icon, page type and the New and Edit abilities.
 * UsersPage shows users in a grid: InitUserInterface unbinds it, LoadPage turns the store's users
 * into UserRow snapshots, and EndInitUserInterface binds them. After the user detail closes with
 * OK, the page reloads and rebinds the same way. Edit opens the focused user, and there is no
 * delete action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Administration.Pages.UsersPage
{
	/// <summary>
	/// Registers the users page with the administration shell.
	/// </summary>
	public class UsersModule : AdministrationModule
	{
		public override string ModuleIconName => "Administration_Users";

		public override PageTypes PageType => PageTypes.Users;

		/// <summary>
		/// Only New and Edit; neither the module nor the page offers Delete.
		/// </summary>
		public override AdminPageEditAbilityEnum EditAbility => AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit;
	}

	/// <summary>
	/// Lists the users; New and Edit open the user detail, which saves the user. Users are not
	/// deleted but deactivated in the detail.
	/// </summary>
	public class UsersPage : AdministrationPageBase
	{
		private readonly PageGridControl grdUsers = new PageGridControl();
		private readonly PageGridView grvUsers = new PageGridView();
		private List<UserRow> users = new List<UserRow>();

		public UsersPage()
		{
			grdUsers.MainView = grvUsers;
			grvUsers.GridControl = grdUsers;
			grvUsers.Parent = this;
			// ItemID gets no Visible setting, so it stays hidden and only carries the row key.
			grvUsers.Columns.AddRange(new[]
			{
				new GridColumn { FieldName = "FileAs", Caption = "Name", Visible = true, VisibleIndex = 0 },
				new GridColumn { FieldName = "UserName", Caption = "UserName", Visible = true, VisibleIndex = 1 },
				new GridColumn { FieldName = "Active", Caption = "Active", Visible = true, VisibleIndex = 2 },
				new GridColumn { FieldName = "ItemID", Caption = "ItemID" }
			});
			grdUsers.Dock = DockStyle.Fill;
			// A double-click does the same as Edit.
			grdUsers.RowDoubleClick += (s, e) => OnEdit();
			Controls.Add(grdUsers);
		}

		public override AdminPageEditAbilityEnum EditAbility => AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit;

		public override void InitUserInterface()
		{
			grdUsers.DataSource = null;
		}

		public override void LoadPage()
		{
			// A null user list becomes an empty one, so the grid simply shows no rows.
			users = (AdministrationInterface.ItemStore.GetUsers() ?? new OutlookItem[0]).Select(x => new UserRow(x)).ToList();
		}

		public override void EndInitUserInterface()
		{
			grdUsers.DataSource = users;
			grvUsers.RefreshData();
		}

		public override void OnNew()
		{
			ShowDetail(null);
		}

		public override void OnEdit()
		{
			// Without a focused row there is no GUID, and Edit does nothing.
			Guid? itemGuid = grvUsers.FocusedItemGuid;
			if (itemGuid == null)
				return;

			ShowDetail(AdministrationInterface.ItemStore.LoadItem(itemGuid.Value, "Users"));
		}

		private void ShowDetail(OutlookItem userItem)
		{
			// The detail gets the loaded user item, or null from OnNew.
			using (var dialog = new UserDetail(AdministrationInterface, userItem))
			{
				// Only OK leads to the reload below; Cancel leaves the grid unchanged.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
			}

			LoadPage();
			EndInitUserInterface();
		}

		/// <summary>
		/// One grid row; ItemID is the key read by the grid view.
		/// </summary>
		public class UserRow
		{
			public UserRow(OutlookItem item)
			{
				ItemID = item.ItemGuid;
				// Read through the indexer; a missing or non-string value gives null.
				FileAs = item["FileAs"] as string;
				UserName = item["UserName"] as string;
				// A missing or non-bool Active value counts as false, so such a user shows as
				// inactive.
				Active = item["Active"] as bool? ?? false;
			}

			public Guid ItemID { get; }

			public string FileAs { get; }

			public string UserName { get; }

			public bool Active { get; }
		}
	}
}
