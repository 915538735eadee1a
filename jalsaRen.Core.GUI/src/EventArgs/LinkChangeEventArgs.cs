/*
 * Holds the details of a change to the links between a parent record and its child records: the
 * parent table and item id, the child table, the ids of the affected children and a change-type
 * string. The constructor sets these values once, and read-only properties expose them, so
 * handlers can read them but not replace them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base; 
using DevExpress.Data.Filtering;
using DevExpress.XtraPrinting;


using jalsaRen.Core.DataInterface;
using jalsaRen.Core.WSDataInterface;

using jalsaRen.Core.GUI.Controls;

namespace jalsaRen.Core.GUI.EventArgs
{
    /// <summary>
    /// Параметры события изменения зависимостей
    /// </summary>
    public class LinkChangeEventArgs
    {
        private string parentItemId;
        private string parentTableName;
        private string childTableName;
        private string changeType;
        /// <summary>
        /// The constructor stores the list reference the caller passed, so any later change the
        /// caller makes to that list shows through ChildItemsIds.
        /// </summary>
        private IList<string> childItemsIds;

        public string ParentItemId { get { return parentItemId; } }
        public string ParentTableName { get { return parentTableName; } }
        public string ChildTableName { get { return childTableName; } }
        public string ChangeType { get { return changeType; } }
        public IList<string> ChildItemsIds { get { return childItemsIds; } }
        public LinkChangeEventArgs(string parentTableName, string parentItemId, string childTableName, IList<string> childItemsIds, 
            string changeType)
        {
            this.parentTableName = parentTableName;
            this.parentItemId = parentItemId;            
            this.childTableName = childTableName;
            this.childItemsIds = childItemsIds;
            this.changeType = changeType;

        }

    }
}
