/*
 * Defines the XML-serializable description of a table column, covering captions, formatting,
 * relation, key and image settings, plus the image items a column can list.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using jalsaRen.Core.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Security;

namespace jalsaRen.Core
{
	#region Table columns definitions

    [Serializable]	
    public class TableColumn : ICloneable
    {
        public ColumnType Type;
		public string Caption;
		public string ColumnName;
		public string Expression;
		public string ColumnType;
		public int Width;
		/// <summary>
		/// Stored as an integer element named Visible. The Visible property reports true only for
		/// 1, so 0, 2 or any other number means hidden.
		/// </summary>
		[XmlElement(ElementName="Visible")]
		public int VisibleInternal;
        [XmlIgnore]
        public bool Visible { get { return this.VisibleInternal == 1; } }
		public string Format;
		public string EnumType;
		public string RelatedTable;
		public string RelatedTableFilter;
		public string RelationsTableName;
		public string RelationType;
		public string RelatedDisplayField;
        /// <summary>
        /// Stays -1 when the XML omits it.
        /// </summary>
        public int Direction = -1;
		public string Table;
		public string TableKeyField;
		public string KeyField;
		public string DisplayField;
		public ImageItem[] ImageItems;
		public string ImageField;
		public string Image;
        public bool IsEncrypted;

		#region ICloneable Members

		public object Clone() {
			TableColumn copy = new TableColumn();

			// Copies every public field by reflection, so new public fields are cloned
			// automatically. The copy is shallow: ImageItems still refers to the same array as the
			// original.
			FieldInfo[] fields = typeof(TableColumn).GetFields();
			foreach (FieldInfo fi in fields) {
				fi.SetValue(copy, fi.GetValue(this));
			}

			return copy;
		}

		#endregion ICloneable Members
    }

	#region ImageItem

	[Serializable]
	public class ImageItem {
		/// <summary>
		/// Each of the three values is written as an XML attribute rather than as an element.
		/// </summary>
		[XmlAttribute]
		public string Name;
		[XmlAttribute]
		public string Value;
		[XmlAttribute]
		public string Type;
	}
	#endregion
	#endregion
}
