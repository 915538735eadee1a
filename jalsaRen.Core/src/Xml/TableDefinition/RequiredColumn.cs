/*
 * Describes one column that a column expression needs loaded, read from XML: the element text
 * becomes the column name, and an optional attribute ties it to one application visual style.
 * IsVisualStyleRestrictionSatisfied checks that restriction against the current
 * ApplicationSettings visual style.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
    [System.Serializable]
    public class RequiredColumn
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to build instances during
        /// deserialization.
        /// </summary>
        public RequiredColumn()
        {
        }

        public RequiredColumn(string columnName)
        {
            ColumnName = columnName;
        }

        [XmlAttribute(AttributeName = "VisualStyleRestriction")]
        public VisualStyleRestrictions VisualStyleRestriction { get; set; }

        [XmlText]
        public string ColumnName { get; set; }

        public bool IsVisualStyleRestrictionSatisfied()
        {
            switch (VisualStyleRestriction)
            {
                case VisualStyleRestrictions.None:
                    return true;

                case VisualStyleRestrictions.Classic:
                    return ApplicationSettings.ApplicationVisualStyle == Enums.ApplicationVisualStyle.Classic;

                case VisualStyleRestrictions.Modern:
                    return ApplicationSettings.ApplicationVisualStyle == Enums.ApplicationVisualStyle.Modern;

                // Any enum value outside the three named restrictions throws rather than counting
                // as satisfied.
                default:
                    throw new System.InvalidOperationException(string.Format("Unknown VisualStyleRestriction {0}", VisualStyleRestriction));
            }
        }
    }
}
