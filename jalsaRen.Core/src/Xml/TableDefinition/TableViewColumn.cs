/*
 * Pairs a column name with a width, both read as XML attributes. TableView applies the width to
 * its matching column only when it is above zero.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
    [Serializable]
    public class TableViewColumn
    {
        [XmlAttribute]
        public string ColumnName;

        [XmlAttribute]
        public int Width;

        public TableViewColumn()
        {
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one rejects null or empty names. Width stays
        /// 0.
        /// </summary>
        public TableViewColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            ColumnName = columnName;
        }
    }
}
