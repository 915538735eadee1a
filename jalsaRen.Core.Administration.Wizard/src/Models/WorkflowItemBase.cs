/*
 * Base for stored workflow items: each subclass names its folder and writes its own fields, while
 * Save obtains the stored item, lets the subclass fill it and saves it through the connection.
 * Whether that item is created in memory or loaded from the store depends on isNew.
 */
using System;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public abstract class WorkflowItemBase
    {
        public abstract String FolderName { get; }

        public Guid ItemGuid { get; protected set; }

        public String FileAs { get; set; }

        /// <summary>
        /// True for items built in memory; constructors that read an existing row set it to false.
        /// </summary>
        protected Boolean isNew = true;

        /// <summary>
        /// Basic constructor.
        /// </summary>
        public WorkflowItemBase()
        {
            ItemGuid = OutlookItem.CreateNewGuid();
            FileAs = null;
        }

        public void Save(jalsaRenWSManagementStore connection)
        {
            OutlookItem outlookItem = GetOutlookItem(connection);

            if (outlookItem == null)
                throw new InvalidOperationException("Item does not exists in database.");

            SaveIntoItem(outlookItem);

            connection.SaveItem(outlookItem);
        }

        protected OutlookItem GetOutlookItem(jalsaRenWSManagementStore connection)
        {
            Guid itemGuid = this.ItemGuid;

            if (isNew)
            {
                return new OutlookItem(itemGuid, FolderName, 0);
            }
            else
            {
                return connection.LoadItem(itemGuid, FolderName);
            }
        }

        protected abstract void SaveIntoItem(OutlookItem outlookItem);
    }
}
