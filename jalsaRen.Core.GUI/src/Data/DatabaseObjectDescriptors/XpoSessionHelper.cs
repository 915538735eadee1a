/*
 * Builds DevExpress XPO instant-feedback grid sources that read rows through sessions in which a
 * named common table expression (CTE) acts as the table. Each factory builds a dictionary and
 * class info that describe the columns. It then builds a thread-safe data layer over a CTE-capable
 * SQL connection provider and a feedback source. The source's ResolveSession handler creates a
 * fresh session and registers the CTE text, and its DismissSession handler disposes that session.
 * The CTE body is SQL text built from a grid data provider's query or from a descriptor type's
 * declared public properties, and it may be UNIONed with one extra row for a given item. Callers
 * get the data layer back in disposableObjects and are responsible for disposing it.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Helpers;
using DevExpress.Xpo.Metadata;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Grid.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.MSSQLDataInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DbType = System.Data.DbType;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
  public static class XpoSessionHelper
  {
    /// <summary>
    /// Every session this source resolves shares one data layer, which is returned to the caller
    /// for disposal; the source itself is not placed in the array.
    /// </summary>
    public static XPInstantFeedbackSource CreateInstantFeedbackSource( ILocalItemStore itemStore, IGridDataProvider gridDataProvider, out IDisposable[] disposableObjects,
      string sqlFilter = null )
    {
      if (itemStore == null)
        throw new ArgumentNullException(nameof( itemStore ));
      if (gridDataProvider == null)
        throw new ArgumentNullException(nameof( gridDataProvider ));

      var dictionary = CreateDictionary( gridDataProvider, out var classInfo );
      var dataLayer = CreateDataLayer( itemStore, dictionary );

      XPInstantFeedbackSource result = new WindowsFormsXPInstantFeedbackSource( classInfo );
      // The CTE body is rebuilt each time a session is resolved, so each new session uses the
      // provider's query as it stands at that moment, with sqlFilter applied.
      result.ResolveSession += ( sender, e ) => e.Session = GetNewSession( gridDataProvider, dataLayer, sqlFilter );
      result.DismissSession += ( sender, e ) => ( e.Session as IDisposable )?.Dispose();

      disposableObjects = new IDisposable[] { dataLayer };
      return result;
    }

    /// <summary>
    /// Same wiring as the grid overload, but each session also carries the unbound item's row and
    /// tracks changes to it; a non-empty sqlFilter throws NotImplementedException.
    /// </summary>
    public static XPInstantFeedbackSource CreateInstantFeedbackSourceWithUnboundItem(
      ILocalItemStore itemStore, IGridDataProvider gridDataProvider, UnboundOutlookItem unboundOutlookItem, out IDisposable[] disposableObjects, string sqlFilter = null )
    {
      if (itemStore == null)
        throw new ArgumentNullException(nameof( itemStore ));
      if (gridDataProvider == null)
        throw new ArgumentNullException(nameof( gridDataProvider ));
      if (string.IsNullOrEmpty( sqlFilter ) == false)
        throw new NotImplementedException();

      var dictionary = CreateDictionary( gridDataProvider, out var classInfo );
      var dataLayer = CreateDataLayer( itemStore, dictionary );

      XPInstantFeedbackSource result = new WindowsFormsXPInstantFeedbackSource( classInfo );
      result.ResolveSession += ( sender, e ) =>
      {
        // The sender is the feedback source itself; the session keeps it so it can call Refresh
        // when the unbound item changes.
        var dataSource = (XPInstantFeedbackSource)sender;
        e.Session = new UnboundItemXpoSession( dataLayer, dataSource, gridDataProvider, unboundOutlookItem );
      };
      result.DismissSession += ( sender, e ) => ( e.Session as IDisposable )?.Dispose();

      disposableObjects = new IDisposable[] { dataLayer };
      return result;
    }

    /// <summary>
    /// XPO maps the descriptor type directly through its own attributes. The data layer's
    /// dictionary holds the superior-item descriptor schema, and no CTE is registered on these
    /// sessions.
    /// </summary>
    public static XPInstantFeedbackSource CreateInstantFeedbackSource( ILocalItemStore itemStore, Type databaseObjectDescriptor, out IDisposable[] disposableObjects,
      string sqlFilter = null )
    {
      if (itemStore == null)
        throw new ArgumentNullException(nameof( itemStore ));
      if (databaseObjectDescriptor == null)
        throw new ArgumentNullException(nameof( databaseObjectDescriptor ));
      if (string.IsNullOrEmpty( sqlFilter ) == false)
        throw new NotImplementedException();

      var dataLayer = GetDescriptorsDataLayer( itemStore );

      XPInstantFeedbackSource result = new WindowsFormsXPInstantFeedbackSource( databaseObjectDescriptor );
      result.ResolveSession += ( sender, e ) => e.Session = GetNewSession( dataLayer );
      result.DismissSession += ( sender, e ) => ( e.Session as IDisposable )?.Dispose();

      disposableObjects = new IDisposable[] { dataLayer };
      return result;
    }

    /// <summary>
    /// The class info is named after the per-descriptor CTE, and each resolved session registers
    /// that CTE: the descriptor's table rows plus one row for unboundItem.
    /// </summary>
    public static XPInstantFeedbackSource CreateMultiObjectInstantFeedbackSourceWithUnboundItem( Type databaseObjectDescriptor, ILocalItemStore itemStore, OutlookItem unboundItem,
      out IDisposable[] disposableObjects )
    {
      if (databaseObjectDescriptor == null)
        throw new ArgumentNullException(nameof( databaseObjectDescriptor ));
      if (itemStore == null)
        throw new ArgumentNullException(nameof( itemStore ));
      if (unboundItem == null)
        throw new ArgumentNullException(nameof( unboundItem ));

      var dictionary = CreateMultiObjectDictionary( databaseObjectDescriptor, out var classInfo );
      var dataLayer = CreateDataLayer( itemStore, dictionary );

      XPInstantFeedbackSource result = new WindowsFormsXPInstantFeedbackSource( classInfo );
      result.ResolveSession += ( sender, e ) => e.Session = GetNewSession( dataLayer, databaseObjectDescriptor, itemStore, unboundItem );
      result.DismissSession += ( sender, e ) => ( e.Session as IDisposable )?.Dispose();

      disposableObjects = new IDisposable[] { dataLayer };
      return result;
    }

    /// <summary>
    /// Gives a session with no CTE; only the snapshot-isolation query runs when it connects.
    /// </summary>
    public static Session GetNewSession( IDataLayer dataLayer )
    {
      return new XpoSession( dataLayer );
    }

    /// <summary>
    /// Registers a CTE of the form "(fields) AS (SELECT ... FROM [table] UNION extraRow)".
    /// itemToInclude must be non-null, because its ItemGuid is read unconditionally.
    /// </summary>
    public static Session GetNewSession( IDataLayer dataLayer, Type databaseObjectDescriptor, ILocalItemStore itemStore, OutlookItem itemToInclude )
    {
      if (dataLayer == null)
        throw new ArgumentNullException(nameof( dataLayer ));
      if (databaseObjectDescriptor == null)
        throw new ArgumentNullException(nameof( databaseObjectDescriptor ));

      try
      {
        var session = new XpoSession( dataLayer );
        var cteBody = GetCteBody( databaseObjectDescriptor, out var fieldList );
        // When the GUID is the unbound marker, the extra row is built from literals. Otherwise the
        // item's own row is excluded from the table part and re-read from its folder table, so it
        // appears exactly once.
        bool noItemToInclude = itemToInclude.ItemGuid == ApplicationSettings.UNBOUND_ITEM_GUID;
        if (!noItemToInclude)
          cteBody += $" WHERE ItemID <> '{EscapeSqlString( itemToInclude.ItemGuid )}'";

        var missingItemUnionBody = noItemToInclude
          ? GetMultiObjectUnboundItemCteBody( databaseObjectDescriptor, itemStore, itemToInclude )
          : GetMultiObjectMissingItemUnionCteBody( databaseObjectDescriptor, itemStore, itemToInclude );

        // The name must equal the class info name from CreateMultiObjectDictionary, so that XPO
        // queries resolve to this CTE. Both SELECTs must produce columns in fieldList order.
        session.RegisterCte( GetMultiObjectCteStructureName( databaseObjectDescriptor ), $"({fieldList}) AS ({cteBody} UNION {missingItemUnionBody})" );

        return session;
      }
      catch (Exception ex)
      {
        Logger.LogError( "GetNewSession failed", ex );
        // A bare throw keeps the original stack trace after logging.
        throw;
      }
    }

    /// <summary>
    /// Registers the provider's CTE under the provider's own CTE name, with sqlFilter passed
    /// through to its select query.
    /// </summary>
    public static Session GetNewSession( IGridDataProvider gridDataProvider, IDataLayer dataLayer, string sqlFilter = null )
    {
      if (gridDataProvider == null)
        throw new ArgumentNullException(nameof( gridDataProvider ));
      if (dataLayer == null)
        throw new ArgumentNullException(nameof( dataLayer ));

      try
      {
        var session = new XpoSession( dataLayer );
        session.RegisterCte( gridDataProvider.GetCteName(), GetCteBody( gridDataProvider, sqlFilter ) );

        return session;
      }
      catch (Exception ex)
      {
        Logger.LogError( "GetNewSession failed", ex );
        throw;
      }
    }

    public static ReflectionDictionary CreateDictionary( IGridDataProvider gridDataProvider, out XPDataObjectClassInfo classInfo )
    {
      if (gridDataProvider == null)
        throw new ArgumentNullException(nameof( gridDataProvider ));

      // A new dictionary per call keeps the generated members of one source apart from those of
      // any other source.
      var dictionary = new ReflectionDictionary();
      classInfo = CreateClass( dictionary, gridDataProvider );
      return dictionary;
    }

    /// <summary>
    /// Builds members from the descriptor's declared properties and copies their attributes, so XPO
    /// sees any mapping declared there.
    /// </summary>
    public static ReflectionDictionary CreateMultiObjectDictionary( Type databaseObjectDescriptor, out XPDataObjectClassInfo classInfo )
    {
      var dictionary = new ReflectionDictionary();
      classInfo = new XPDataObjectClassInfo( dictionary.GetClassInfo( typeof( MultiObjectGeneratedObject ) ), GetMultiObjectCteStructureName( databaseObjectDescriptor ) );

      var properties = GetDescriptorProperties( databaseObjectDescriptor );
      foreach (var property in properties)
      {
        var field = property.Name;
        // ItemID, ObjectType and FileAs get no member here, although GetCteBody still selects
        // them. With culture string "de", TypeEn_de is kept and TypeEn_en is skipped.
        if (field == "ItemID" || field == "ObjectType" || field == "FileAs" || ( ( field.StartsWith( "TypeEn_" ) || field.StartsWith( "StateEn_" ) ) &&
                                                                                 field.EndsWith( ApplicationSettings.CurrentCultureString ) == false ))
          continue;

        var attributes = property.GetCustomAttributes();
        if (!attributes.IsEmpty())
          classInfo.CreateMember( field, property.PropertyType, attributes.ToArray() );
        else
          classInfo.CreateMember( field, property.PropertyType );
      }

      return dictionary;
    }

    /// <summary>
    /// Hub providers get a class derived from HubMultiObjectGeneratedObject and named after the
    /// provider's CTE. Single-object providers get a single-table class info, and any other
    /// provider throws.
    /// </summary>
    private static XPDataObjectClassInfo CreateClass( ReflectionDictionary dictionary, IGridDataProvider gridDataProvider )
    {
      var cls = gridDataProvider is HubViewGridDataProvider hubViewGridDataProvider
        ? new XPDataObjectClassInfo( dictionary.GetClassInfo( typeof( HubMultiObjectGeneratedObject ) ), hubViewGridDataProvider.GetCteName() )
        : gridDataProvider.IsSingleObjectTypeDataSource
          ? new SingleTableXPDataObjectClassInfo( dictionary.GetClassInfo( typeof( GeneratedObject ) ), gridDataProvider )
          : throw new NotImplementedException( "Multi object data data providers are not supported" );

      foreach (var columnNameAndType in gridDataProvider.GetFieldsTypes())
      {
        var customAttributes = new List<Attribute>();
        // For the hub class, columns already present as members are skipped so that no member is
        // created twice. Every column of any other class becomes a member.
        if (cls.ClassType != typeof( HubMultiObjectGeneratedObject ) || cls.Members.Any( x => x.Name == columnNameAndType.Key ) == false)
        {
          // DateTimeOffset columns are mapped to the datetimeoffset database type and read through
          // DateTimeOffsetConverter.
          if (columnNameAndType.Value == typeof( DateTimeOffset ))
          {
            customAttributes.Add( new DbTypeAttribute( "datetimeoffset" ) );
            customAttributes.Add( new ValueConverterAttribute( typeof( DateTimeOffsetConverter ) ) );
          }

          cls.CreateMember( columnNameAndType.Key, columnNameAndType.Value, customAttributes.ToArray() );
        }
      }

      ( cls.FindMember( "RowID" ) ?? cls.FindMember( "ItemID" ) ).AddAttribute( new KeyAttribute() );
      // RowID is preferred as the key and ItemID is the fallback. XPO needs a key property, so a
      // class without one fails here rather than at query time.
      if (cls.KeyProperty == null)
        throw new InvalidOperationException( "KeyProperty has to be set" );

      return cls;
    }

    /// <summary>
    /// GetDataStoreSchema registers the seven descriptor classes in the dictionary that the data
    /// layer is built on.
    /// </summary>
    public static ThreadSafeDataLayer GetDescriptorsDataLayer( ILocalItemStore itemStore )
    {
      if (itemStore == null)
        throw new ArgumentNullException(nameof( itemStore ));

      var schemaProvider = new ReflectionDictionary();
      schemaProvider.GetDataStoreSchema( typeof( CalendarSuperiorItemDescriptor ),
                                         typeof( CartSuperiorItemDescriptor ),
                                         typeof( EmailSuperiorItemDescriptor ),
                                         typeof( OutlookTaskSuperiorItemDescriptor ),
                                         typeof( ResponseSuperiorItemDescriptor ),
                                         typeof( TaskSuperiorItemDescriptor ),
                                         typeof( WorkReportSuperiorItemDescriptor ) );
      return CreateDataLayer( itemStore, schemaProvider );
    }

    public static MSSqlConnectionThreadSafeDataLayer CreateDataLayer( ILocalItemStore itemStore, XPDictionary dictionary )
    {
      if (itemStore == null)
        throw new ArgumentNullException(nameof( itemStore ));
      if (dictionary == null)
        throw new ArgumentNullException(nameof( dictionary ));

      // Each data layer gets its own connection provider, whose default command timeout is taken
      // from the item store.
      var provider = new MSSqlConnectionProviderWithCte( itemStore ) { DefaultCommandTimeout = itemStore.CommandTimeout };

      var dataLayer = new MSSqlConnectionThreadSafeDataLayer( dictionary, provider );
      return dataLayer;
    }

    /// <summary>
    /// Builds a bracketed column list and a SELECT over the descriptor's mapped table. For example,
    /// fields ItemID, TypeEn_de and TypeEn_en with culture "de" give "[ItemID], [TypeEn_de]" and
    /// "SELECT [ItemID], [TypeEn_de] FROM [MapTo]".
    /// </summary>
    private static string GetCteBody( Type databaseObjectDescriptor, out string fieldList )
    {
      StringBuilder querySB = new StringBuilder();
      foreach (var field in GetDescriptorFields( databaseObjectDescriptor ))
      {
        if ((field.StartsWith( "TypeEn_" ) || field.StartsWith( "StateEn_" )) && field.EndsWith( ApplicationSettings.CurrentCultureString ) == false)
          continue;

        querySB.Append( querySB.Length == 0 ? $"[{field}]" : $", [{field}]" );
      }

      fieldList = querySB.ToString();

      var pa = databaseObjectDescriptor.GetCustomAttribute<PersistentAttribute>();
      // The table name comes only from PersistentAttribute.MapTo, so a descriptor without that
      // attribute cannot produce a query.
      if (pa == null)
        throw new ArgumentException( "ObjectDescriptor does not implement PersistentAttribute", nameof( databaseObjectDescriptor ) );
      return $"SELECT {querySB} FROM [{pa.MapTo}]";
    }

    /// <summary>
    /// The name depends only on the descriptor type, so the dictionary and every session built for
    /// that descriptor compute the same CTE name.
    /// </summary>
    private static string GetMultiObjectCteStructureName( Type databaseObjectDescriptor ) { return $"CteStructure_{databaseObjectDescriptor.Name}_MultiObjectCte"; }

    /// <summary>
    /// Builds one SELECT of literals, with no FROM clause, for the unbound item, walking the same
    /// descriptor fields and culture filter as GetCteBody.
    /// </summary>
    private static string GetMultiObjectUnboundItemCteBody( Type databaseObjectDescriptor, ILocalItemStore itemStore,
      OutlookItem unboundItem )
    {
      StringBuilder querySB = new StringBuilder();
      foreach (var field in GetDescriptorFields( databaseObjectDescriptor ))
      {
        string value = "NULL";
        // Culture-suffixed columns such as TypeEn_xx and StateEn_xx collapse to one case label.
        // Fields with no case keep the NULL literal, so the interpolation below emits NULL before
        // the alias.
        switch (field.StartsWith( "TypeEn_" ) ? "TypeEn" : field.StartsWith( "StateEn_" ) ? "StateEn" : field)
        {
          case "TypeEn":
          case "StateEn":
            // Inside a switch, continue moves on to the next field of the foreach, so no column or
            // separator is emitted for a foreign-culture field.
            if (field.EndsWith( ApplicationSettings.CurrentCultureString ) == false)
              continue;
            break;
          case "ItemID":
            value = $"'{EscapeSqlString( unboundItem.ItemGuid )}'";
            break;
          case "ObjectType":
            value = $"'{EscapeSqlString( unboundItem.FolderName )}'";
            break;
          case "FileAs":
            value = $"'{EscapeSqlString( unboundItem.FileAs )}'";
            break;

          case "Owner":
            // The owner's display name comes from the users table. A missing user yields NULL
            // rather than an empty string.
            value = new UsersManager( itemStore ).GetUser( unboundItem.OwnerGuid )?.FileAs;
            value = value != null ? $"'{EscapeSqlString( value )}'" : "NULL";
            break;
        }

        if (querySB.Length != 0)
          querySB.Append( ", " );

        // Each value yields text like "NULL [Field]" or "'x' [Field]".
        // The column order must match the field list built in GetCteBody, because the UNION
        // pairs columns by position.
        querySB.Append( $"{value} [{field}]" );
      }

      // For example, fields HID, ItemID and Owner give "SELECT NULL [HID], 'guid' [ItemID], 'name'
      // [Owner]".
      return querySB.Insert( 0, "SELECT " ).ToString();
    }

    /// <summary>
    /// Reads the included item's current row from its own folder table, turning each descriptor
    /// field into a column expression and adding the joins that expression needs. Only the listed
    /// folders are handled for HID and TopLevelProject, and any other folder throws
    /// NotImplementedException.
    /// </summary>
    private static string GetMultiObjectMissingItemUnionCteBody( Type databaseObjectDescriptor, ILocalItemStore itemStore,
      OutlookItem missingItem )
    {
      StringBuilder querySB = new StringBuilder();
      StringBuilder joinSB = new StringBuilder( $" FROM {missingItem.FolderName}" );

      // The folder's real column names, used by the default case to reject descriptor fields the
      // folder table does not have.
      var allFolderFields = itemStore.GetFields( missingItem.FolderName ).Select( x => x.ColumnName ).ToArray();
      foreach (var field in GetDescriptorFields( databaseObjectDescriptor ))
      {
        switch (field.StartsWith( "TypeEn_" ) ? "TypeEn" : field.StartsWith( "StateEn_" ) ? "StateEn" : field)
        {
          case "ObjectType":
            querySB.Append( $"'{EscapeSqlString( missingItem.FolderName )}' [{field}]" );
            break;

          case "HID":
            switch (missingItem.FolderName)
            {
              case "Marketing":
                // These HID expressions carry no alias. That is allowed because a UNION takes its
                // column names from the first SELECT and the CTE declares its own field list.
                querySB.Append( $"[{missingItem.FolderName}].[ID]" );
                break;
              case "Leads":
              case "Projects":
                querySB.Append( $"[{missingItem.FolderName}].[{field}]" );
                break;
              default:
                throw new NotImplementedException( $"HID value obtaining is not implemented for folder name '{missingItem.FolderName}'" );
            }

            break;

          case "Owner":
            querySB.Append( $"ItemOwner.FileAs [{field}]" );
            // Because the join is inner, an item whose OwnerGUID matches no Users row yields no
            // row at all.
            joinSB.Append( $" INNER JOIN Users ItemOwner ON ItemOwner.ItemID = {missingItem.FolderName}.OwnerGUID" );
            break;

          case "TypeEn":
            if (field.EndsWith( $"_{ApplicationSettings.CurrentCultureString}" ) == false)
              continue;

            querySB.Append( $"ItemType.FileAs [{field}]" );
            // The outer join leaves the column NULL when the enum value is missing, instead of
            // dropping the row.
            joinSB.Append( $" LEFT OUTER JOIN EnumValues ItemType ON ItemType.ItemID = {missingItem.FolderName}.TypeEn" );
            break;

          case "StateEn":
            if (field.EndsWith( $"_{ApplicationSettings.CurrentCultureString}" ) == false)
              continue;

            querySB.Append( $"ItemState.FileAs [{field}]" );
            joinSB.Append( $" LEFT OUTER JOIN EnumValues ItemState ON ItemState.ItemID = {missingItem.FolderName}.StateEn" );
            break;

          case "Customer":
            // Marketing items have no company relation column, so a NULL literal keeps the column
            // count aligned.
            if (missingItem.FolderName == "Marketing")
              querySB.Append( $"NULL [{field}]" );
            else
              querySB.Append( $"[{missingItem.FolderName}]._Companies_{Relation.GetCompanyRelationType( missingItem.FolderName )} [{field}]" );
            break;

          case "ContactPerson":
            if (missingItem.FolderName == "Marketing")
              querySB.Append( $"NULL [{field}]" );
            else
              querySB.Append( $"[{missingItem.FolderName}]._Contacts_{Relation.GetContactRelationType( missingItem.FolderName )} [{field}]" );
            break;

          case "Categories":
            querySB.Append( $"[{missingItem.FolderName}]._Groups_GROUP [{field}]" );
            break;

          // Leads, Projects and Marketing items are their own top-level project. Tasks take theirs
          // from a non-deleted TOPLEVELPROJECT relation, which is NULL when no such relation
          // exists.
          case "TopLevelProject":
            switch (missingItem.FolderName)
            {
              case "Leads":
              case "Projects":
              case "Marketing":
                querySB.Append( $"[{missingItem.FolderName}].ItemID [{field}]" );
                break;
              case "Tasks":
                querySB.Append( $"TasksRelations.ItemGUID2 [{field}]" );
                joinSB.Append(
                  $" LEFT OUTER JOIN Relations TasksRelations ON TasksRelations.ItemGUID1 = {missingItem.FolderName}.ItemID AND TasksRelations.RelationTypeID = {(int)jalsaRen.Core.Enums.RelationType.TOPLEVELPROJECT} AND TasksRelations.ItemState <> {(int)ItemState.Deleted}" );
                break;
              default:
                throw new NotImplementedException( $"TopLevelProject value obtaining is not implemented for folder name '{missingItem.FolderName}'" );
            }

            break;

          default:
            // Any field without a special case must exist as a column of the folder table and is
            // copied through unchanged.
            if (allFolderFields.Contains( field ) == false)
              throw new NotImplementedException( $"'{field}' is unknown field name" );

            querySB.Append( $"[{missingItem.FolderName}].[{field}]" );
            break;
        }

        // A separator follows every emitted column, and continue skips it for filtered fields. At
        // least one column must be emitted, because the Remove below strips the last two
        // characters.
        querySB.Append( ", " );
      }

      querySB.Remove( querySB.Length - 2, 2 );

      // Limits the folder query to the single included item.
      joinSB.Append( $" WHERE [{missingItem.FolderName}].[ItemID] = '{EscapeSqlString( missingItem.ItemGuid )}'" );

      // For example: "SELECT 'Leads' [ObjectType], [Leads].[HID], ItemOwner.FileAs [Owner] FROM
      // Leads INNER JOIN Users ItemOwner ON ... WHERE [Leads].[ItemID] = 'g'".
      return querySB.Insert( 0, "SELECT " ).Append( joinSB.ToString() ).ToString();
    }

    private static string GetCteBody( IGridDataProvider gridDataProvider, string sqlFilter = null, UnboundOutlookItem unboundItem = null )
    {
      string cte = gridDataProvider.GetCteFieldList();
      string query = gridDataProvider.GetSelectDataQuery( out var queryParameters, sqlFilter );

      // The CTE is registered as plain text, so each query parameter name is replaced in the query
      // by its quoted, escaped value, or by NULL when the value is null.
      if (queryParameters.IsEmpty() == false)
        foreach (var queryParameter in queryParameters)
          query = query.Replace( queryParameter.Name, queryParameter.Value == null ? "NULL" : $"'{EscapeSqlString( queryParameter.Value )}'" );

      // The unbound row is appended only when an item is given and its Visible flag is true.
      if (unboundItem?.Visible == true)
        query = $"{query} UNION {GetUnboundItemSqlQuery( unboundItem, cte )}";

      // For example, field list "[RowID], [Subject]" gives "([RowID], [Subject]) AS (SELECT ...)".
      return $"({cte}) AS ({query})";
    }

    private static string GetUnboundItemSqlQuery( UnboundOutlookItem unboundItem, string fieldList )
    {
      var sb = new StringBuilder();
      // The field list is split on exactly ", ", so this depends on the provider separating its
      // CTE fields that way.
      foreach (string field in fieldList.Split( new[] { ", " }, StringSplitOptions.None ))
      {
        if (sb.Length > 0)
          sb.Append( ", " );

        // The value is written first and the field second, producing entries such as "N'text'
        // [Subject]".
        sb.AppendFormat( "{1} {0}", field, GetUnboundItemFieldValue( unboundItem, field ) );
      }

      return sb.Insert( 0, "SELECT " ).ToString();
    }

    /// <summary>
    /// RowID and _ID become 0 and ItemID becomes the unbound marker GUID. Other fields take the
    /// item's value as an N'' literal when the item has that field, and NULL otherwise. For
    /// example, "[Subject]" with the value "it's" gives N'it''s'.
    /// </summary>
    private static string GetUnboundItemFieldValue( UnboundOutlookItem unboundItem, string field )
    {
      string fieldName = field.Trim( '[', ']' );
      switch (fieldName)
      {
        case "RowID":
        case "_ID":
          return "0";
        case "ItemID":
          return $"'{ApplicationSettings.UNBOUND_ITEM_GUID}'";
        default:
          if (unboundItem.ContainsField( fieldName ))
            return $"N'{EscapeSqlString( unboundItem[fieldName] )}'";

          break;
      }

      return "NULL";
    }

    private static string EscapeSqlString( object value )
    {
      // Doubles every single quote so the value can sit inside a quoted SQL literal;
      // Convert.ToString turns null into an empty string.
      return Convert.ToString( value ).Replace( "'", "''" );
    }

    private static PropertyInfo[] GetDescriptorProperties( Type databaseObjectDescriptor )
    {
      // DeclaredOnly excludes properties inherited from base classes, so only the descriptor's own
      // properties become fields.
      return databaseObjectDescriptor.GetProperties( BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly );
    }

    private static string[] GetDescriptorFields( Type databaseObjectDescriptor )
    {
      return GetDescriptorProperties( databaseObjectDescriptor ).Select( x => x.Name ).ToArray();
    }

    /// <summary>
    /// A session that registers the grid CTE together with the unbound item's row, and rebuilds the
    /// CTE and refreshes the source whenever the item's data changes.
    /// </summary>
    private class UnboundItemXpoSession : XpoSession
    {
      private string CteName { get; }
      private readonly XPInstantFeedbackSource dataSource;
      private readonly IGridDataProvider gridDataProvider;

      internal UnboundItemXpoSession( IDataLayer dataLayer, XPInstantFeedbackSource dataSource, IGridDataProvider gridDataProvider, UnboundOutlookItem unboundOutlookItem ) :
        base( dataLayer )
      {
        this.dataSource = dataSource ?? throw new ArgumentNullException( nameof( dataSource ) );
        this.gridDataProvider = gridDataProvider ?? throw new ArgumentNullException( nameof( gridDataProvider ) );

        if (unboundOutlookItem == null)
          throw new ArgumentNullException( nameof( unboundOutlookItem ) );

        CteName = gridDataProvider.GetCteName();
        this.RegisterCte( CteName, GetCteBody( gridDataProvider, unboundItem: unboundOutlookItem ) );

        unboundOutlookItem.DataChanged += OnUnboundItemDataChanged;
        // Unsubscribing on Disposed ensures a dismissed session no longer receives item changes,
        // and the item holds no reference to it.
        Disposed += ( sender, e ) => unboundOutlookItem.DataChanged -= OnUnboundItemDataChanged;
      }

      private void OnUnboundItemDataChanged( object sender, System.EventArgs e )
      {
        // The old registration is removed first so that the CTE name maps only to the body rebuilt
        // from the item's new data.
        this.UnregisterCte( CteName );
        this.RegisterCte( CteName, GetCteBody( gridDataProvider, unboundItem: (UnboundOutlookItem)sender ) );

        // Refresh makes the feedback source reload its data.
        dataSource.Refresh();
      }
    }

    /// <summary>
    /// Runs the snapshot-isolation statement on every connection the session opens, after the base
    /// class has finished connecting.
    /// </summary>
    private class XpoSession : Session
    {
      public XpoSession( IDataLayer dataLayer ) : base( dataLayer ) { }

      protected override void OnAfterConnect()
      {
        base.OnAfterConnect();
        ExecuteNonQuery( MSSQLItemStore.GetEnableSnapshotIsolationQuery() );
      }
    }

    internal class WindowsFormsXPInstantFeedbackSource : XPInstantFeedbackSource
    {
      /// <summary>
      /// Set only for single-table class info; IsSingleObjectTypeDataSource is derived from it.
      /// </summary>
      public string FolderName { get; private set; }

      public WindowsFormsXPInstantFeedbackSource( XPDataObjectClassInfo classInfo ) : base( classInfo )
      {
        if (!( classInfo is SingleTableXPDataObjectClassInfo singleTableXPDataObjectClassInfo ))
          return;

        FolderName = singleTableXPDataObjectClassInfo.SourceTableName;
      }

      public WindowsFormsXPInstantFeedbackSource( Type objectType ) : base( objectType ) { }

      private WindowsFormsXPInstantFeedbackSource() : base() { }

      public bool IsSingleObjectTypeDataSource => string.IsNullOrEmpty( FolderName ) == false;

      protected override XPAsyncListServerCore CreateRuntimeCore()
      {
        // Installs a Windows Forms synchronization context when the current thread has none,
        // before the base class creates its asynchronous list core.
        if (SynchronizationContext.Current is WindowsFormsSynchronizationContext == false)
          SynchronizationContext.SetSynchronizationContext( new WindowsFormsSynchronizationContext() );
        return base.CreateRuntimeCore();
      }

      protected override XPInstantFeedbackSource DXCloneCreate()
      {
        // The parameterless constructor sets no folder, so the clone copies FolderName explicitly
        // to keep IsSingleObjectTypeDataSource unchanged.
        return new WindowsFormsXPInstantFeedbackSource() { FolderName = FolderName };
      }
    }

    public class MSSqlConnectionThreadSafeDataLayer : ThreadSafeDataLayer
    {
      public MSSqlConnectionThreadSafeDataLayer( XPDictionary dictionary, MSSqlConnectionProviderWithCte provider, params Assembly[] persistentObjectsAssemblies )
        : base( dictionary, provider, persistentObjectsAssemblies ) { }

      /// <summary>
      /// The cast holds because the public constructor accepts only this provider type.
      /// </summary>
      private MSSqlConnectionProviderWithCte ConnectionProvider => (MSSqlConnectionProviderWithCte)base.ConnectionProvider;

      protected override void Dispose( bool disposing )
      {
        // Any command still running is cancelled before the base data layer is disposed.
        ConnectionProvider.CancelActiveCommand();
        base.Dispose( disposing );
      }
    }
  }
}
