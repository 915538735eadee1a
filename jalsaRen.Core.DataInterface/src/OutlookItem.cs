/*
 * A serializable record with an item ID, a parent ID and named fields held as ItemField entries in
 * a hashtable. Values go in through the indexer or AddField and come out through the indexer or
 * GetField. LoadItemFromDataRow builds an item from a DataRow column by column. Copy,
 * CompareItemField and ChangeItemID work on the same record, and OnSaved raises the Saved event
 * with an OutlookItemSavedEventArgs that describes the outcome.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Globalization;

namespace jalsaRen.Core.DataInterface
{
	/// <summary>
	/// Primarne sa pouziva na dproenie sa DiItem medzi serverami
	/// </summary>

	[Serializable()]
	public class OutlookItem
	{
		public delegate void OutlookItemSaved(OutlookItemSavedEventArgs args);

		//Indentifier of item equal like the "Entry ID" from the MAPI
		private string _ItemID;
		// Folder database id
		private string _ParentID;
		/// <summary>
		/// Maps each field name to its ItemField. A name is stored once, and later writes only
		/// replace its value.
		/// </summary>
		private readonly Hashtable fields = new Hashtable();

		#region Events

		public event OutlookItemSaved Saved;

		#endregion

		// Constructor
		public OutlookItem( string ItemID )
		{
			_ItemID = ItemID;
		}

		public OutlookItem():this(System.Guid.NewGuid().ToString())
		{
		}

		#region properties

		public string ItemID
		{
			get{return _ItemID;}
		}

		public string ParentID
		{
			get{return _ParentID;}
			set{_ParentID = value;}
		}

		public ICollection ColumnNames
		{
			get{return fields.Keys;}
		}

		#endregion

		#region indexer

		public object this[ string fieldName ]
		{
			get
			{
				// ItemID is not kept in the field table, so reading "ItemID" returns the
				// identifier. A missing field returns null rather than throwing.
				if( fieldName.Equals("ItemID") )
				{
					return ItemID;
				}
				else
				{
					ItemField field = (ItemField)fields[fieldName];
					if( field == null )
					{
						return null;
					}
					return field.Value;
				}
			}
			set
			{
				// A null value has no runtime type, so String is used. The type only matters for a
				// new field, because AddField keeps the type of an existing one.
				if( value == null )
				{
					AddField(fieldName, typeof(System.String), value);
				}
				else
				{
					AddField(fieldName, value.GetType(), value);
				}
			}
		}

		#endregion

		/// <summary>
		/// For an existing name only the value is replaced and itemType is ignored, so a field
		/// keeps the type of its first write.
		/// </summary>
		public void AddField( string itemName, Type itemType, object itemValue )
		{
			if( fields.ContainsKey(itemName) )
			{
				((ItemField)fields[itemName]).Value = itemValue;
			}
			else
			{
				fields.Add(itemName, new ItemField(itemType, itemValue));
			}
		}

		public ItemField GetField(string itemName)
		{
			return fields[itemName] as ItemField;
		}

		public void RemoveField( string itemName )
		{
			fields.Remove(itemName);
		}

		public OutlookItem Copy()
		{
			// Calls the runtime type's constructor that takes one string, so copying a subclass
			// yields that subclass. Fields get new ItemField objects that point to the same
			// values. Saved handlers are not carried over.
			ConstructorInfo ci = this.GetType().GetConstructor(new Type[1]{typeof(System.String)});
			OutlookItem clone = (OutlookItem)ci.Invoke(new object[1]{_ItemID});
			clone.ParentID = this.ParentID;
			foreach( string f in ColumnNames )
			{
				clone.AddField(f, ((ItemField)fields[f]).Type, ((ItemField)fields[f]).Value);
			}
			return clone;
		}

		public bool CompareItemField(string field, OutlookItem item)
		{
			ItemField field1 = this.GetField(field);
			ItemField field2 = item.GetField(field);
			if( field1 == null || field2 == null )
			{
				return false;
			}
			if( field1.Value == null || field2.Value == null )
			{
				return false;
			}
			if( field1.Type != field2.Type )
			{
				return false;
			}
			// Both fields must exist, be non-null and share a declared Type. Their text is then
			// compared trimmed and case-insensitively, and a blank value never matches. Example: "
			// Abc" matches "abc ", but "" does not match "".
			return ( field1.Value.ToString().Trim().Length > 0 && field1.Value.ToString().Trim().ToLower() == field2.Value.ToString().Trim().ToLower() );
		}

		public void ChangeItemID(string itemID)
		{
			_ItemID = itemID;
		}

		public static OutlookItem LoadItemFromDataRow(DataRow dr, string itemIdFieldName, string tableName)
		{
			OutlookItem item = null;
			if (dr == null) throw new ArgumentNullException("dr");
			if (itemIdFieldName == null) throw new ArgumentNullException("itemIdFieldName");
			if (!dr.Table.Columns.Contains(itemIdFieldName))
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "ID column '{0}' is not present.", itemIdFieldName));
			if (dr.IsNull(itemIdFieldName))
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "ID column '{0}' cannot be null.", itemIdFieldName));

			item = new OutlookItem(dr[itemIdFieldName].ToString());

			item.ParentID = tableName;
			foreach (DataColumn column in dr.Table.Columns)
			{
				// The ID column becomes the ItemID and is not stored as a field, and tableName
				// becomes the ParentID.
				if (!column.ColumnName.Equals(itemIdFieldName))
				{
					// DBNull becomes null, so through the indexer such columns are stored with
					// type String.
					if (dr[column.ColumnName] == null || dr[column.ColumnName] == System.DBNull.Value)
						item[column.ColumnName] = null;
					else
						item[column.ColumnName] = dr[column.ColumnName];
				}
			}

			return item;
		}

		public void OnSaved(bool saved, string relationType)
		{
			// Does nothing when no handler is attached.
			if (this.Saved != null)
				this.Saved(new OutlookItemSavedEventArgs(this, saved, relationType));
		}
	}

	[Serializable]
	public class OutlookItemSavedEventArgs: EventArgs
	{
		private bool _saved;
		private string _relationType;
		private OutlookItem _diItem;

		public OutlookItemSavedEventArgs(OutlookItem diItem, bool saved, string relationType)
		{
			_diItem = diItem;
			_saved = saved;
			_relationType = relationType;
		}

		public bool Saved
		{
			get { return _saved;}
		}

		public string RelationType
		{
			get { return _relationType; }
		}

		public OutlookItem Item
		{
			get { return _diItem; }
		}
	}
}
