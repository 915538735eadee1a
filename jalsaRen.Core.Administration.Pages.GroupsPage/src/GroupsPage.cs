/*
 * GroupsModule gives the administration shell the icon, page type and New/Edit/Delete abilities.
 * GroupsPage follows a fixed cycle: InitUserInterface unbinds the grid, LoadPage reads all groups
 * into GroupRow snapshots, and EndInitUserInterface binds them. After a detail dialog closes with
 * OK, or after a delete, the page runs LoadPage and EndInitUserInterface again. Edit and Delete
 * act on the GUID of the focused row and do nothing when no row is focused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.GroupsPage
{
	/// <summary>
	/// Registers the groups page with the administration shell.
	/// </summary>
	public class GroupsModule : AdministrationModule
	{
		public override string ModuleIconName => "Administration_Groups";

		public override PageTypes PageType => PageTypes.Groups;

		public override AdminPageEditAbilityEnum EditAbility => AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit | AdminPageEditAbilityEnum.Delete;
	}

	/// <summary>
	/// Lists the groups; New and Edit open the group detail, which saves the group and its users.
	/// System groups cannot be deleted.
	/// </summary>
	public class GroupsPage : AdministrationPageBase
	{
		private readonly PageGridControl grdGroups = new PageGridControl();
		private readonly PageGridView grvGroups = new PageGridView();
		/// <summary>
		/// LoadPage replaces this list, and the grid only shows the new one after
		/// EndInitUserInterface rebinds it.
		/// </summary>
		private List<GroupRow> groups = new List<GroupRow>();

		public GroupsPage()
		{
			grdGroups.MainView = grvGroups;
			grvGroups.GridControl = grdGroups;
			grvGroups.Parent = this;
			// The ItemID column is not made visible; it only carries each row's key.
			grvGroups.Columns.AddRange(new[]
			{
				new GridColumn { FieldName = "FileAs", Caption = "Name", Visible = true, VisibleIndex = 0 },
				new GridColumn { FieldName = "Description", Caption = "Description", Visible = true, VisibleIndex = 1 },
				new GridColumn { FieldName = "ItemID", Caption = "ItemID" }
			});
			grdGroups.Dock = DockStyle.Fill;
			// A double-click on a row does the same as Edit.
			grdGroups.RowDoubleClick += (s, e) => OnEdit();
			Controls.Add(grdGroups);
		}

		public override AdminPageEditAbilityEnum EditAbility => AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit | AdminPageEditAbilityEnum.Delete;

		public override void InitUserInterface()
		{
			grdGroups.DataSource = null;
		}

		public override void LoadPage()
		{
			// A null result from GetGroups becomes an empty list, so the grid shows no rows
			// instead of failing.
			groups = (AdministrationInterface.ItemStore.GetGroups() ?? new OutlookItem[0]).Select(x => new GroupRow(x)).ToList();
		}

		public override void EndInitUserInterface()
		{
			grdGroups.DataSource = groups;
			grvGroups.RefreshData();
		}

		public override void OnNew()
		{
			ShowDetail(null);
		}

		public override void OnEdit()
		{
			// No focused row means no GUID, and Edit does nothing.
			Guid? itemGuid = grvGroups.FocusedItemGuid;
			if (itemGuid == null)
				return;

			ShowDetail(AdministrationInterface.ItemStore.LoadItem(itemGuid.Value, "Groups"));
		}

		public override void OnDelete()
		{
			Guid? itemGuid = grvGroups.FocusedItemGuid;
			if (itemGuid == null)
				return;

			var group = AdministrationInterface.ItemStore.LoadItem(itemGuid.Value, "Groups");
			// System defaults to false when unset; a group that fails to load gets the same
			// warning and is not deleted.
			if (group == null || (group.GetBoolean("System", false) ?? false))
			{
				MessageBoxHelper.Show(this.GetResourceString("WarnSystemGroupCannotBeDeleted"), this);
				return;
			}

			// When the prompt resource is missing, "{0}?" gives just the name, for example
			// "Admins?".
			if (MessageBoxHelper.Ask(string.Format(this.GetResourceString("PromptDeleteGroup") ?? "{0}?", group.FileAs), this) != DialogResult.Yes)
				return;

			AdministrationInterface.ItemStore.DeleteGroup(itemGuid.Value);
			// Reloads and rebinds so the deleted group leaves the grid.
			LoadPage();
			EndInitUserInterface();
		}

		private void ShowDetail(OutlookItem groupItem)
		{
			using (var dialog = new GroupDetail(AdministrationInterface) { GroupItem = groupItem })
			{
				// Cancel leaves the grid as it is; only OK leads to the reload below, after the
				// dialog is disposed.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
			}

			LoadPage();
			EndInitUserInterface();
		}

		/// <summary>
		/// One grid row; ItemID is the key read by the grid view.
		/// </summary>
		public class GroupRow
		{
			public GroupRow(OutlookItem item)
			{
				ItemID = item.ItemGuid;
				FileAs = item.FileAs;
				// Taken from "ResponsibilityDescription"; a missing or non-string value gives
				// null.
				Description = item["ResponsibilityDescription"] as string;
			}

			public Guid ItemID { get; }

			public string FileAs { get; }

			public string Description { get; }
		}
	}
}
