/*
 * Models a workflow action backed by an OutlookItem. It is either created empty for a flow or
 * loaded from an existing item, and SaveIntoItem writes its FileAs and Xml back while keeping the
 * FlowGUID link fixed.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public class ActionItem : WorkflowItemBase
    {
        public override string FolderName => "Actions";

        public string Xml { get; set; }
        public Guid FlowGuid { get; private set; }
        
        public ActionItem(Guid flowGuid)
        {
            Xml = null;
            FlowGuid = flowGuid;
        }

        public ActionItem(OutlookItem outlookItem, Guid flowGuid) : this(flowGuid)
        {
            if (outlookItem == null) throw new ArgumentNullException(nameof(outlookItem));

            isNew = false;

            ItemGuid = outlookItem.ItemGuid;
            FileAs = outlookItem.FileAs;
            Xml = outlookItem.GetString(nameof(Xml));
        }

        protected override void SaveIntoItem(OutlookItem outlookItem)
        {
            // Null fields are skipped, so they leave stored values untouched instead of clearing
            // them.
            if (FileAs != null)
            {
                outlookItem["FileAs"] = FileAs;
            }
            if (Xml != null)
            {
                outlookItem["Xml"] = Xml;
            }

            var oGuid = outlookItem.GetGuid("FlowGUID");
            // A stored FlowGUID that differs from this item's throws, so an action saved under one
            // flow cannot be moved to another.
            if (oGuid != null && oGuid != FlowGuid)
            {
                throw new InvalidOperationException("Unable to change FlowGUID");
            }
            outlookItem.SetGuid("FlowGUID", FlowGuid);
        }
    }
}
