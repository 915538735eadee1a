/*
 * Decides whether any control inside a set of layout items is mandatory. A control counts when it
 * reports a mandatory type itself, or when column permissions mark its permission key as mandatory
 * for some group. The public method walks layout groups and tab pages recursively. For each
 * control item it refreshes a static per-folder cache of mandatory columns, then searches the
 * control and its children. The cache is shared by all instances and is reloaded from the
 * ColumnPermissions table when the application's permissions timestamp is newer than the folder's
 * last load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Helpers
{
   public class LayoutControlItemsHelper
   {
      private readonly ILocalItemStore itemStore;
      private readonly GroupsManager userRolesManager;
      private readonly string folderName;
      /// <summary>
      /// Folder name, then column name, then group GUID, mapped to the mandatory type. Only rows
      /// whose mandatory value is not None are stored.
      /// </summary>
      private static Dictionary<string, Dictionary<string, Dictionary<Guid, ColumnMandatoryType>>> _mandatoryColumnsCache = new Dictionary<string, Dictionary<string, Dictionary<Guid, ColumnMandatoryType>>>();
      /// <summary>
      /// Ticks of each folder's last load or reset. These are compared with the application-wide
      /// permissions timestamp to detect stale data.
      /// </summary>
      private static Dictionary<string, long> _mandatoryColumnsCacheLastUpdate = new Dictionary<string, long>();

      public LayoutControlItemsHelper(ILocalItemStore itemStore, string folderName)
      {
         if (itemStore == null) throw new ArgumentNullException("itemStore");
         if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");

         this.userRolesManager = new GroupsManager(itemStore);

         this.itemStore = itemStore;
         this.folderName = folderName;
      }

      /// <summary>
      /// The ref arguments collect results across the whole walk. notifiedByGui becomes true when a
      /// control's own mandatory type is set. A permission-based hit adds its key and the names of
      /// the groups that require it. Every item is visited even after a hit, so the lists cover the
      /// whole tree.
      /// </summary>
      public bool IsLayoutItemContainingMandatoryControl(BaseLayoutItem[] items, ref bool notifiedByGui, 
         ref List<string> otherGroupsMandatoryFields, ref List<string> groups)
      {
         if (items == null) throw new ArgumentNullException("items");

         bool atLeastOneItemIsMandatory = false;

         foreach (BaseLayoutItem item in items)
         {
            if (item is LayoutControlItem)
            {
               if (IsLayoutItemContainingMandatoryControl((LayoutControlItem) item, ref notifiedByGui, ref otherGroupsMandatoryFields, ref groups))
               {
                  atLeastOneItemIsMandatory = true;
               }
            }
            else
            {
               // Items that are neither control items, layout groups nor tabbed groups leave this
               // list empty and so count as not mandatory.
               List<BaseLayoutItem> baseLayoutItems = new List<BaseLayoutItem>();                 

               if (item is LayoutGroup)
               {
                  baseLayoutItems.AddRange(((LayoutGroup)item).Items.OfType<BaseLayoutItem>());
               }
               else if (item is TabbedGroup)
               {
                  foreach (object tabPage in ((TabbedGroup)item).TabPages)
                  {
                     // Only layout groups are accepted as tab pages; any other page type aborts
                     // the whole check with an exception.
                     if (!(tabPage is LayoutGroup))
                     {
                        throw new InvalidOperationException(string.Format("'{0}' is unsupported tab page", tabPage.GetType()));
                     }

                     baseLayoutItems.AddRange(((LayoutGroup)tabPage).Items.OfType<BaseLayoutItem>());
                  }
               }

               if (IsLayoutItemContainingMandatoryControl(baseLayoutItems.ToArray(), ref notifiedByGui, ref otherGroupsMandatoryFields, ref groups))
               {
                  atLeastOneItemIsMandatory = true;
               }
            }
         }

         return atLeastOneItemIsMandatory;
      }

      private bool IsLayoutItemContainingMandatoryControl(LayoutControlItem item, ref bool notifiedByGui, 
         ref List<string> otherGroupsMandatoryFields, ref List<string> groups)
      {
         if (item.Control == null) { return false; }

         // Makes sure this folder's cache entry exists and is current, because IsControlMandatory
         // indexes it without a key check.
         UpdateCache();

         return IsControlMandatory(item.Control, ref notifiedByGui, ref otherGroupsMandatoryFields, ref groups);
      }

      private bool IsControlMandatory(Control control, ref bool notifiedByGui, ref List<string> otherGroupsMandatoryFields, ref List<string> groups)
      {
         if (control is jalsaRenAdditionalFieldsControl)
         {
            return false;
         }

         if (control is IPermissionEnabledControl)
         {
            IPermissionEnabledControl ctrl = (IPermissionEnabledControl)control;

            // A control-level mandatory setting takes priority and is reported as GUI-notified
            // without adding to either list.
            if (ctrl.MandatoryType != ColumnMandatoryType.None)
            {
               notifiedByGui = true;
               return true;
            }
            
            // Otherwise the permission key is looked up as a column name in this folder's cache. A
            // match adds the key and one group name per group, so a group shared by several keys
            // appears more than once.
            if (!_mandatoryColumnsCache[this.folderName].ContainsKey(ctrl.PermissionKey))
            {
               return false;
            }

            otherGroupsMandatoryFields.Add(ctrl.PermissionKey);
            groups.AddRange(_mandatoryColumnsCache[this.folderName][ctrl.PermissionKey].Select(x => userRolesManager.GetGroupName(x.Key)));
            return true;
         }
         else if (control is ISkipChildControls && ((ISkipChildControls)control).SkipChildControls)
         {
            return false;
         }

         bool anyMandatoryControl = false;

         foreach (Control childControl in control.Controls)
         {
            // The |= operator always evaluates the call, so every child is searched even after a
            // match.
            anyMandatoryControl |= IsControlMandatory(childControl, ref notifiedByGui, ref otherGroupsMandatoryFields, ref groups);
         }

         return anyMandatoryControl;
      }      

      /// <summary>
      /// collects all mandatory columns of this.folderName
      /// </summary>
      private void CacheMandatoryColumns()
      {
         // ... add objecttype cache if not exists
         _mandatoryColumnsCache.Add(folderName, new Dictionary<string, Dictionary<Guid, ColumnMandatoryType>>());

         // Loads every column permission row for the folder's object type. A missing Mandatory
         // value is read as 0.
         string[] queryFields = { "ObjectTypeID", "ColumnName", "GroupGUID", "Mandatory" };
         DbQueryParameter param = new DbQueryParameter("@ObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, folderName));

         DataSet ds = itemStore.SearchItemsIntoDataSet("ObjectTypeID = @ObjectTypeID", "ColumnPermissions", new[] { param }, "ColumnName ASC", queryFields);

         if (ds.DataSetHasData())
         {
            foreach (DataRow dr in ds.GetDataTable().Select())
            {
               ColumnMandatoryType mandatory = (ColumnMandatoryType) dr.GetByte("Mandatory", default(byte)); ;

               if (mandatory != ColumnMandatoryType.None)
               {
                  string columnName = dr.GetString("ColumnName");

                  if (!_mandatoryColumnsCache[folderName].ContainsKey(columnName))
                  {
                     _mandatoryColumnsCache[folderName].Add(columnName, new Dictionary<Guid, ColumnMandatoryType>());
                  }

                  // Only the first row for each column and group is kept, so a later duplicate
                  // does not overwrite the earlier mandatory type.
                  Guid groupGuid = dr.GetGuid("GroupGUID", default(Guid?)).Value;

                  if (!_mandatoryColumnsCache[folderName][columnName].ContainsKey(groupGuid))
                  {
                     _mandatoryColumnsCache[folderName][columnName].Add(groupGuid, mandatory);
                  }
               }               
            }
         }
         
         if (!_mandatoryColumnsCacheLastUpdate.ContainsKey(folderName))
         {
            _mandatoryColumnsCacheLastUpdate.Add(folderName, 0);
         }

         // Recording the load time lets CheckMandatoryCache notice when
         // ApplicationSettings.ColumnPermissionsLastUpdate moves past this load.
         _mandatoryColumnsCacheLastUpdate[folderName] = DateTime.Now.Ticks;
      }

      /// <summary>
      /// check cache empty or not up-to-date and recache spciefied object type if necessary
      /// </summary>
      private void UpdateCache()
      {
         // Staleness is checked first, so a cache cleared here is reloaded within the same call.
         CheckMandatoryCache();

         if (!_mandatoryColumnsCache.ContainsKey(folderName))
         {
            lock (_mandatoryColumnsCache)
            {
               // The repeated check inside the lock keeps a second thread from adding the same
               // folder, which would make Dictionary.Add throw on the duplicate key.
               if (!_mandatoryColumnsCache.ContainsKey(folderName))
               {
                  CacheMandatoryColumns();
               }
            }
         }
      }

      /// <summary>
      /// clears cache if necessary
      /// </summary>
      private void CheckMandatoryCache()
      {
         // Only folders loaded before are checked. For example, a load at tick 100 followed by a
         // permissions update at 150 gives 100 < 150, so the cache is cleared. Clearing drops
         // every folder's entries, and each folder reloads on its next UpdateCache.
         if (_mandatoryColumnsCacheLastUpdate.ContainsKey(folderName) 
            && _mandatoryColumnsCacheLastUpdate[folderName] < ApplicationSettings.ColumnPermissionsLastUpdate)
         {
            lock (_mandatoryColumnsCache)
            {
               _mandatoryColumnsCache.Clear();
               _mandatoryColumnsCacheLastUpdate[folderName] = DateTime.Now.Ticks;
            }
         }
      }      
   }
}
