using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using MiscUtil.Threading;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions.ColumnPermissions;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.PluginManager;
using jalsaRen.Core.Threading;

namespace jalsaRen.StandardEdition.Permissions
{
  public class PermissionManager : MarshalByRefObject, IPermissionManager
  {
    #region Private fields

    private const int MAX_CACHED_ITEMS = 64;

    /// <summary>
    /// Item Permissions cache: key = permission & item information; value = permission result
    /// </summary>
    private readonly Hashtable itemPermissions = new Hashtable( 64 );

    /// <summary>
    /// Column Permissions cache: key = item & column information; value = column permission type
    /// </summary>
    private readonly Hashtable columnPermissions = new Hashtable( 64 );

    /// <summary>
    /// Column Permissions cache for whole folders: key = folder name; value = permissions for each column
    /// </summary>
    private Hashtable _permissionColumns = new Hashtable( 64 );

    private readonly ILocalItemStore itemStore = DataStorage.LocalItemStore;

    private readonly jalsaRen.Core.Threading.SyncLock synchronizationObject = new jalsaRen.Core.Threading.SyncLock( "PermissionManagerLock" );

    /// <summary>
    /// Saves the groups of a specific group by name so the groups where a user is
    /// member of only needs to be readout once.
    /// </summary>
    private StringDictionary userGroups;
    // Comma seperated list of user groups the user is in
    private string userGroupGuids;

    // Cached logged on user reference
    private OutlookItem userItem = null;

    private bool isAdmin = false;
    private bool isAdminCached = false;

    private bool _synchronizeAll = false;
    private bool _registeredForReceivingSynchrizationItemChangedEvent = false;
    #endregion

    #region Constructors

    /// <summary>
    /// ItemChanged is subscribed at once. The notification handler then pauses that subscription
    /// while a bulk apply is running.
    /// </summary>
    public PermissionManager()
    {
      RegisterForReceivingSynchrizationItemChangedEvent( true );

      SynchronizationInterface.SynchronizationNotificationEvent +=
          new SynchronizationNotificationEventDelegate( SynchronizationInterface_SynchronizationNotificationEvent );
    }

    private void SynchronizationInterface_SynchronizationNotificationEvent( SynchronizationNotificationType notification )
    {
      switch ( notification )
      {
        // During a dataset reload, per-item events are ignored. This avoids purging the caches
        // once per changed item; a single purge happens when the reload finishes.
        case SynchronizationNotificationType.ApplyChangesStarted: // ==Dataset reload
          RegisterForReceivingSynchrizationItemChangedEvent( false );
          break;

        case SynchronizationNotificationType.ApplyChangesFinished: // ==Dataset reload
          // The purge comes before re-registering, so no ItemChanged event can be handled against
          // caches built from the old data.
          PurgeCache();
          RegisterForReceivingSynchrizationItemChangedEvent( true );
          break;

        case SynchronizationNotificationType.AllPluginEventsProceeded: // ==All Nuking done
          // The full synchronisation requested by a permission or group change is deferred until
          // all plugin events have been handled, and it runs once.
          if ( _synchronizeAll )
          {
            SynchronizationInterface.SynchronizeAll();
            _synchronizeAll = false;
          }
          break;
      }
    }

    private void RegisterForReceivingSynchrizationItemChangedEvent( bool register )
    {
      // The flag stops a second subscription, which would call the handler twice per change.
      if ( register && !_registeredForReceivingSynchrizationItemChangedEvent )
      {
        SynchronizationInterface.ItemChanged += new ItemChangedDelegate( SynchronizationInterface_ItemChanged );
      }
      if ( !register )
      {
        // Removing with a new delegate works because delegates to the same target and method
        // compare equal. Removing when nothing is subscribed has no effect.
        SynchronizationInterface.ItemChanged -= new ItemChangedDelegate( SynchronizationInterface_ItemChanged );
      }
      _registeredForReceivingSynchrizationItemChangedEvent = register;
    }

    /// <summary>
    /// This handler will be called when any item is changed and there
    /// are plugin handlers for the given object type.
    /// </summary>
    private void SynchronizationInterface_ItemChanged( ILocalItemStore itemStore, OutlookItem diItem )
    {
      if ( diItem == null )
        return;

      // This guards against an event that is delivered while the handler is being unsubscribed.
      if ( !_registeredForReceivingSynchrizationItemChangedEvent )
        return;

      // if a relation was changed, then we needed to remove all our caches
      // about the users groups
      bool bClearData = false;

      // if anybody changed any permissions or column permissions than
      if ( Equals( diItem.ParentID, CoreDb.ModulePermissions_Key ) ||
        Equals( diItem.ParentID, CoreDb.ColumnPermissions_Key ) )
      {
        // Permission rule edits only request a full synchronisation. The caches are purged after
        // that synchronisation, in the ApplyChangesFinished step.
        _synchronizeAll = true;
      }
      if ( Equals( diItem.ParentID, CoreDb.Relations_Key ) )
      {
        // Any relation change can alter group membership, direct relations or inherited access, so
        // all caches are dropped.
        bClearData = true;
        // if a relation for the user to a group changed we need to re-evaluate our group knowledge

        if ( ObjectTypeItem.ObjectTypeId( itemStore, CoreDb.Groups_Key ) == Convert.ToInt32( diItem[CoreDb.Relations_ObjectTypeId1] ) ||
          ObjectTypeItem.ObjectTypeId( itemStore, CoreDb.Groups_Key ) == Convert.ToInt32( diItem[CoreDb.Relations_ObjectTypeId2] ) )
        {
          _synchronizeAll = true;
        }
      }

      // clean stuff
      if ( bClearData )
      {
        PurgeCache();
      }
    }


    #endregion

    #region IPermissionManager Members

    #region Public Methods

    public bool RequestModulePermission( ModulePermission permission, OutlookItem olItem )
    {
      lock ( itemPermissions )
      {
        if ( IsAdmin )
          return true;

        if ( String.IsNullOrEmpty( UserGroupGuids ) )
          return false;

        // The key covers the permission, the item's ID and its folder, so a cached answer applies
        // only to the same request on the same item. For a Create request, equality compares the
        // folder alone.
        ItemPermission cachedPermission = new ItemPermission( permission, olItem );
        if ( itemPermissions.ContainsKey( cachedPermission ) )
          return (bool)itemPermissions[cachedPermission];

        // determine the permission
        ModulePermissionRule rule = GetModulePermissionRule( permission, olItem.ParentID );
        string itemOwnerGuid = string.Empty;
        bool result = false;

        StringBuilder query = new StringBuilder();
        if ( olItem[CoreDb.Items_OwnerGUID] != null )
          itemOwnerGuid = olItem[CoreDb.Items_OwnerGUID].ToString();

        // The cases fall through from the narrowest to the widest check: Inherited tries related
        // parents, then group relations, then direct relations, and finally ownership. Any one
        // match grants permission, so a later rule is never reached once an earlier check
        // succeeds.
        switch ( rule )
        {
          case ModulePermissionRule.Inherited:
            // build query to get all items which are releated
            // with the specified item and that the user is owner of
            // if there's a match, we have permission
            query.AppendFormat( "[{0}].ItemID = '{1}' AND ", olItem.ParentID, olItem.ItemID.ToString() );
            query.AppendFormat( "[{0}].ItemID IN (", olItem.ParentID );
            query.Append( PrepareInheritedPermissionQuery( CoreDb.Companies_Key, olItem.ParentID ) );
            query.Append( " UNION " );
            query.Append( PrepareInheritedPermissionQuery( CoreDb.Projects_Key, olItem.ParentID ) );
            query.Append( " UNION " );
            query.Append( PrepareInheritedPermissionQuery( CoreDb.Contacts_Key, olItem.ParentID ) );
            query.Append( ")" );

            if ( itemStore.CountItems( query.ToString(), olItem.ParentID ) > 0 )
            {
              result = true;
              break;
            }
            // A miss on the inherited query still lets group, relation or ownership checks grant
            // access.
            goto case ModulePermissionRule.Groups;
          case ModulePermissionRule.Groups:
            // With no group GUIDs, the group filter could never match, so the group query is
            // skipped.
            if ( String.IsNullOrEmpty( UserGroupGuids ) )
              goto case ModulePermissionRule.Related;

            // build query to get all items which are releated
            // with the logged on user (directly or by one of the groups (and sub groups)
            // the user is a member of)
            // if there's a match, we have permission
            query = new StringBuilder();
            query.AppendFormat( "ItemID = '{0}' AND ", olItem.ItemID );
            query.Append( GetGroupItemPermissionFilter( olItem.ParentID ) );
            if ( itemStore.CountItems( query.ToString(), olItem.ParentID ) > 0 )
            {
              result = true;
              break;
            }

            goto case ModulePermissionRule.Related;

          case ModulePermissionRule.Related:
            // build query to get all items which are releated
            // with the logged on user (directly or by one of the groups (and sub groups)
            // the user is a member of)
            // if there's a match, we have permission
            query = new StringBuilder();
            query.AppendFormat( "ItemID = '{0}' AND ", olItem.ItemID );
            query.Append( GetRelatedItemsPermissionFilter( olItem.ParentID ) );
            if ( itemStore.CountItems( query.ToString(), olItem.ParentID ) > 0 )
            {
              result = true;
              break;
            }
            goto case ModulePermissionRule.Users;
          case ModulePermissionRule.Users:
            // if the associated user is the one that needs
            // permission, we have permission
            result = Equals( itemOwnerGuid, UserItem.ItemID );
            break;
          case ModulePermissionRule.All:
            // this step is ensured since the user allways needs to be
            // member of at least one group and it is membership that is
            // inspected above
            result = true;
            break;
          case ModulePermissionRule.None:
            // do nothing, we dont have permission
            break;
        }

        // cache the permission result
        switch ( rule )
        {
          // Results for these two rules are recomputed on every call. Every other rule's result is
          // stored under the request key.
          case ModulePermissionRule.Inherited:
          case ModulePermissionRule.Related:
            // The permission requests for these rules are
            // not considered independent from eachother since
            // it is the former itemstate that may or may not
            // be changed by the user. Hence we cannot cache these.
            break;
          default:
            CacheItemPermission( cachedPermission, result );
            break;
        }

        return result;
      }
    }

    public ModulePermissionRule RequestModulePermissionRule( ModulePermission permission, string folderName )
    {
      return GetModulePermissionRule( permission, folderName );
    }

    #endregion

    #region Private retrieval methods

    private string PrepareInheritedPermissionQuery( string parentTable, string itemTable )
    {
      StringBuilder query = new StringBuilder();
      // Relation rows whose ItemState equals 3 are left out. Each branch returns IDs from the
      // item's own table that are linked, through Relations, to a row in the parent table the user
      // may view.
      query.AppendFormat(
          "SELECT [{0}].ItemID FROM [{0}] INNER JOIN Relations r1 ON r1.ItemGUID1 = [{0}].ItemID INNER JOIN {1} on r1.itemguid2 = {1}.ItemID WHERE r1.ItemState <> {3} AND {2}",
          itemTable,
          parentTable,
          GetParentInheritedPermissionQuery( parentTable ),
          3 );

      return query.ToString();
    }

    /// <summary>
    /// This produces a WHERE fragment describing which parent rows the user may view. "1=0" matches
    /// nothing and "1=1" matches everything, so the surrounding SQL stays valid in both cases.
    /// </summary>
    private string GetParentInheritedPermissionQuery( string parentTable )
    {
      StringBuilder query = new StringBuilder();
      ModulePermissionRule rule = GetModulePermissionRule( ModulePermission.View, parentTable );
      switch ( rule )
      {
        case ModulePermissionRule.None:
          return "1=0";
        case ModulePermissionRule.All:
          return "1=1";
        // Same fall-through as in RequestModulePermission: each wider rule ORs in every narrower
        // filter, ending with ownership.
        case ModulePermissionRule.Inherited:
        case ModulePermissionRule.Groups:
          query.AppendFormat( "{0} OR ", GetGroupItemPermissionFilter( parentTable ) );
          goto case ModulePermissionRule.Related;
        case ModulePermissionRule.Related:
          query.AppendFormat( "{0} OR ", GetRelatedItemsPermissionFilter( parentTable ) );
          goto case ModulePermissionRule.Users;
        case ModulePermissionRule.Users:
          query.Append( GetOwnItemsPermissionFilter( parentTable ) );
          break;
      }

      return query.ToString();
    }

    private string GetGroupItemPermissionFilter( string table )
    {
      // UserGroupGuids is already a quoted list such as '{a}', '{b}', so it can go directly inside
      // IN (...).
      return String.Format( "((SELECT COUNT(*) FROM Relations WHERE (({0} AND Relations.ItemGUID2 = [{1}].ItemID))) > 0)",
        ( UserGroupGuids == null ? "1=0" : "Relations.ItemGUID1 IN (" + UserGroupGuids + ")" ),
        table );
    }

    private string GetRelatedItemsPermissionFilter( string table )
    {
      return String.Format( "((SELECT COUNT(*) FROM Relations WHERE ((Relations.ItemGUID1 = '{0}' AND Relations.ItemGUID2 = {1}.ItemID))) > 0)",
        UserItem.ItemID, table );
    }

    private string GetOwnItemsPermissionFilter( string table )
    {
      return String.Format( "{0}.OwnerGUID = '{1}'",
        table, UserItem.ItemID );
    }

    private void CacheItemPermission( ItemPermission permission, bool permissionResult )
    {
      // The cache is emptied as a whole once it holds 64 entries, so the 65th result starts a new
      // cache. Hashtable.Add would throw on a duplicate key, but the caller only adds a key after
      // ContainsKey has returned false under the same lock.
      if ( itemPermissions.Count == MAX_CACHED_ITEMS )
        itemPermissions.Clear();

      itemPermissions.Add( permission, permissionResult );
    }

    public ColumnPermissions.ColumnPermissionType RequestColumnPermission( OutlookItem olItem, string columnName )
    {
      lock ( columnPermissions )
      {
        ColumnPermission cachedPermission = new ColumnPermission( olItem.ParentID, columnName );
        if ( columnPermissions.ContainsKey( cachedPermission ) )
          return (ColumnPermissions.ColumnPermissionType)columnPermissions[cachedPermission];

        // ReadWrite is the default for any column that has no row in the user's groups' column
        // permissions.
        ColumnPermissions.ColumnPermissionType result = ColumnPermissions.ColumnPermissionType.ReadWrite;
        PermissionColumn[] permissionColumns = GetColumnPermissions( olItem.ParentID );
        // Only the first matching row counts. If several groups restrict the same column, the
        // order of the query result decides which type applies.
        foreach ( PermissionColumn pCol in permissionColumns )
        {
          if ( Equals( pCol.ColumnName, columnName ) )
          {
            result = pCol.Type;
            break;
          }
        }

        CacheColumnPermission( cachedPermission, result );

        return result;
      }
    }

    private void CacheColumnPermission( ColumnPermission permission, ColumnPermissions.ColumnPermissionType permissionType )
    {
      // The same all-or-nothing eviction at 64 entries applies here.
      if ( columnPermissions.Count == MAX_CACHED_ITEMS )
        columnPermissions.Clear();

      columnPermissions.Add( permission, permissionType );
    }


    /// <summary>
    /// Saves the groups of a specific group by name so the groups where a user is
    /// member of only needs to be readout once.
    /// </summary>
    public StringDictionary UserGroups
    {
      get
      {
        using ( ( (MiscUtil.Threading.SyncLock)synchronizationObject ).Lock() )
        {
          if ( userGroups == null )
          {
            userGroups = new StringDictionary();

            // Without a logged-on user an empty dictionary is cached, and it stays cached until
            // PurgeCache resets it.
            if ( UserItem == null )
              return userGroups;

            // The doubled braces produce literal braces, so the GUID is matched in the form
            // '{guid}'.
            string query = String.Format(
                "SELECT Groups.ItemID, Groups.FileAs FROM Groups " +
                "INNER JOIN Relations ON (Relations.ItemGUID1 = Groups.ItemID AND Relations.ItemGUID2 = '{{{0}}}')",
                UserItem.ItemID );
            DataSet set = itemStore.SearchItemsIntoDataSet( query );
            if ( set != null && set.Tables != null && set.Tables.Count > 0 )
            {
              foreach ( DataRow row in set.Tables[0].Rows )
                userGroups[row[CoreDb.Items_ItemID].ToString()] = row[CoreDb.Groups_FileAs].ToString();
            }
          }

          return userGroups;
        }
      }
    }

    public string UserGroupGuids
    {
      get
      {
        using ( ( (MiscUtil.Threading.SyncLock)synchronizationObject ).Lock() )
        {
          // The result has the form '{g1}', '{g2}', or is an empty string when the user is in no
          // group. An empty string, not null, marks the value as computed.
          if ( userGroupGuids == null )
          {
            StringBuilder buf = new StringBuilder();
            // get all the groups that this user is a member of
            foreach ( string guid in UserGroups.Keys )
            {
              if ( buf.Length != 0 ) buf.Append( ", " );
              buf.AppendFormat( "'{{{0}}}'", guid );
            }
            userGroupGuids = buf.ToString();
          }

          return userGroupGuids;
        }
      }
    }

    // retrieve the user that is logged on
    public OutlookItem UserItem
    {
      get
      {
        using ( ( (MiscUtil.Threading.SyncLock)synchronizationObject ).Lock() )
        {
          if ( userItem == null )
          {
            // A missing user name or user record returns null without caching, so the lookup is
            // retried on the next call.
            if ( ApplicationSettings.UserName == null )
              return null;

            // Single quotes in the user name are doubled so the name stays inside the string
            // literal.
            OutlookItem[] items = itemStore.SearchItems(
              String.Format( "UserName = '{0}'", ApplicationSettings.UserName.Replace( "'", "''" ) ), CoreDb.Users_Key );

            if ( items == null || items.Length == 0 )
              return null;

            userItem = items[0];
          }

          return userItem;
        }
      }
    }

    #endregion

    #region Private data ( model ) retrieval methods

    /// <summary>
    /// The user may belong to several groups, each with its own row. The rule ranked highest by
    /// enum value is returned, and no rows at all means None.
    /// </summary>
    private ModulePermissionRule GetModulePermissionRule( ModulePermission permission, string folderName )
    {
      string permissionName = GetModulePermissionStringRepresentation( permission );

      string query = string.Format( "SELECT [{0}] FROM [ModulePermissions]\t" +
        "WHERE [ObjectTypeID] = {1} AND [GroupGUID] IN ({2})",
        permissionName,
        jalsaRen.Core.Data.ObjectTypeItem.ObjectTypeId( itemStore, folderName ),
        UserGroupGuids );

      DataSet set = itemStore.SearchItemsIntoDataSet( query );

      // no permission set
      if ( set == null || set.Tables == null || set.Tables.Count == 0 || set.Tables[0].Rows.Count == 0 )
        return ModulePermissionRule.None;

      // first try to find rules that are not "NONE"...
      ModulePermissionRule rule = ModulePermissionRule.None;
      for ( int i = 0; i < set.Tables[0].Rows.Count; i++ )
      {
        DataRow row = set.Tables[0].Rows[i];

        // A NULL or non-string cell is treated as corrupt configuration and stops evaluation,
        // instead of silently denying access.
        if ( row.IsNull( 0 ) )
          throw new Exception( "No permission rule provided" );

        string rowValue = row[0] as string;

        // no valid string in this field to be parsed
        if ( rowValue == null )
          throw new Exception( "Invalid permission" );

        ModulePermissionRule perm;
        switch ( rowValue )
        {
          case "NONE":
            perm = ModulePermissionRule.None;
            break;
          case "INHERITED":
            perm = ModulePermissionRule.Inherited;
            break;
          case "GROUP":
            perm = ModulePermissionRule.Groups;
            break;
          case "RELATED":
            perm = ModulePermissionRule.Related;
            break;
          case "OWN":
            perm = ModulePermissionRule.Users;
            break;
          case "ALL":
            perm = ModulePermissionRule.All;
            break;
          // Unknown rule text throws rather than mapping to None, so new rule names must be added
          // here.
          default:
            throw new NotSupportedException( rowValue );
        }

        // check if the permissionRule is above the current RULE - the current enum values
        // are set to matched this criteria
        if ( perm > rule )
          rule = perm;
      }

      return rule;
    }

    private string GetModulePermissionStringRepresentation( ModulePermission permission )
    {
      switch ( permission )
      {
        case ModulePermission.View:
          return "View";
        case ModulePermission.Edit:
          return "Edit";
        case ModulePermission.Create:
          return "Create";
        case ModulePermission.Delete:
          return "Delete";
        default:
          throw new NotSupportedException( permission.ToString() );
      }
    }

    public PermissionColumn[] GetColumnPermissions( string folderName )
    {
      PermissionColumn[] result;

      lock ( _permissionColumns )
      {
        if ( !_permissionColumns.ContainsKey( folderName ) )
        {
          // Add to cache
          CachePermissionColumn( folderName );
        }

        result = _permissionColumns[folderName] as PermissionColumn[];
      }

      return result;
    }

    private void CachePermissionColumn( string folderName )
    {
      lock ( _permissionColumns )
      {
        // Reaching the limit empties the whole folder cache. Otherwise a stale entry for this
        // folder is removed so that the Add below cannot throw on a duplicate key.
        if ( _permissionColumns.Count >= MAX_CACHED_ITEMS ) // No place, remove all
        {
          _permissionColumns.Clear();
        }
        else if ( _permissionColumns.ContainsKey( folderName ) )
        {
          _permissionColumns.Remove( folderName );
        }

        List<PermissionColumn> columns = new List<PermissionColumn>( 5 );
        // A user with no groups gets an empty column list, so every column falls back to ReadWrite
        // in RequestColumnPermission.
        if ( !String.IsNullOrEmpty( UserGroupGuids ) )
        {
          string query = string.Format( "SELECT [Type], [ColumnName] FROM ColumnPermissions WHERE [ObjectTypeID] = {0} AND [GroupGUID] IN ({1})",
            ObjectTypeItem.ObjectTypeId( itemStore, folderName ),
            UserGroupGuids );

          DataSet set = itemStore.SearchItemsIntoDataSet( query );

          if ( set != null && set.Tables != null && set.Tables.Count > 0 )
          {
            foreach ( DataRow row in set.Tables[0].Rows )
            {
              PermissionColumn pCol = new PermissionColumn(
                  (string)row["ColumnName"],
                  ColumnPermissions.GetColumnPermissionType( (byte)row["Type"] )
              );

              columns.Add( pCol );
            }
          }
        }
        _permissionColumns.Add( folderName, columns.ToArray() );
      }
    }

    #endregion

    public bool IsAdmin
    {
      get
      {
        // A single-user installation is always admin, and this check runs before the lock or any
        // user lookup.
        if ( ApplicationSettings.IsSingleVersion ) return true;

        using ( ( (MiscUtil.Threading.SyncLock)synchronizationObject ).Lock() )
        {
          if ( !isAdminCached )
          {
            isAdmin = false;

            if ( UserItem == null )
              return isAdmin;

            string query = string.Format( "SELECT COUNT(*) AS Count FROM Groups" +
              " INNER JOIN Relations ON (Relations.ItemGUID1 = Groups.ItemID AND Relations.ItemGUID2 = '{0}') " +
              "WHERE IsAdmin = 1",
              UserItem.ItemID );

            DataSet set = itemStore.SearchItemsIntoDataSet( query );

            if ( set != null && set.Tables.Count != 0 &&
              set.Tables[0].Rows.Count != 0 &&
              int.Parse( set.Tables[0].Rows[0]["Count"].ToString() ) > 0 )
            {
              isAdmin = true;
            }

            // The result is kept until PurgeCache clears the flag, even when the query returned no
            // rows.
            isAdminCached = true;
          }

          return isAdmin;
        }
      }
    }

    /// <summary>
    /// Each cache is cleared under the same lock its readers use. Group data is reset, so group
    /// GUIDs, rules and admin status are all read again on next use.
    /// </summary>
    public void PurgeCache()
    {
      lock ( itemPermissions )
      {
        itemPermissions.Clear();
      }

      lock ( columnPermissions )
      {
        columnPermissions.Clear();
      }

      using ( ( (MiscUtil.Threading.SyncLock)synchronizationObject ).Lock() )
      {
        userGroups = null;
        userGroupGuids = null;
        isAdminCached = false;
      }

      lock ( _permissionColumns )
      {
        _permissionColumns.Clear();
      }
    }

    public void Dispose()
    {
    }

    #endregion
  }

  internal class ItemPermission
  {
    #region Private fields

    private readonly string parentId;
    private readonly string itemId;
    private readonly ModulePermission permission;

    #endregion

    public ItemPermission( ModulePermission permission, OutlookItem item )
    {
      this.itemId = item.ItemID;
      this.parentId = item.ParentID;
      this.permission = permission;
    }

    #region System.Object Overrides

    public override int GetHashCode()
    {
      // Both IDs must be non-null, or building the hash throws.
      return this.parentId.GetHashCode() + this.itemId.GetHashCode() + this.permission.GetHashCode();
    }

    public override bool Equals( object obj )
    {
      if ( obj is ItemPermission )
      {
        ItemPermission p = obj as ItemPermission;

        // We dont care about an items ID if we're doing a create
        if ( p.permission == ModulePermission.Create )
          return Equals( this.parentId, p.parentId );

        return Equals( this.itemId, p.itemId ) &&
             Equals( this.parentId, p.parentId ) &&
             Equals( this.permission, p.permission );
      }

      return false;
    }

    #endregion
  }

  internal class ColumnPermission
  {
    #region Private fields

    private readonly string folderName;
    private readonly string columnName;

    #endregion

    public ColumnPermission( string folderName, string columnName )
    {
      this.folderName = folderName;
      // A null column name is stored as empty, so GetHashCode cannot fail on it and null and empty
      // names share a cache entry.
      this.columnName = columnName ?? String.Empty;
    }

    #region System.Object Overrides

    public override int GetHashCode()
    {
      return this.folderName.GetHashCode() + this.columnName.GetHashCode();
    }

    public override bool Equals( object obj )
    {
      if ( obj is ColumnPermission )
      {
        ColumnPermission p = obj as ColumnPermission;

        return Equals( this.folderName, p.folderName ) && Equals( this.columnName, p.columnName );
      }

      return false;
    }

    #endregion
  }
}
