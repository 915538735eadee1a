/*
 * Holds the GUID and FileAs text copied from a group item; its folder name is Groups.
 */
using System;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public class GroupItem : WorkflowItemBase
    {
        public GroupItem(OutlookItem item)
        {
            ItemGuid = item.ItemGuid;
            FileAs = item.GetString("FileAs");
        }

        public override string FolderName => "Groups";

        protected override void SaveIntoItem(OutlookItem outlookItem)
        {
            throw new NotImplementedException();
        }
    }
}
