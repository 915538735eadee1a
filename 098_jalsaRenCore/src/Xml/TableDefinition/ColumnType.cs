using System;

namespace jalsaRen.Core.Xml.TableDefinition
{
  /// <summary>
  /// Column editor kinds; values are serialized, so keep the order.
  /// </summary>
  [Serializable()]
  public enum ColumnType {
    ctIcon,
    ctCachedMultiSelectComboBox,
    ctCachedRelation,
    ctComboBox,
    ctEditbox,
    ctForeignKeyComboBox,
    ctCheckBox,
    ctDateEdit,
    ctDateShortEdit,
    ctDateTimeEdit,
    ctDateTimeOffsetEdit,
    ctDateTimeShortEdit,
    ctHyperlink,
    ctMemoBox,
    ctMultiSelectComboBox,
    ctNumericBox,
    ctPhoneBox,
    ctRelation,
    ctImage,
    ctFileSizeBox,
    RichText,
    Duration,
    CompositeField,
    Link,

    // The same kinds under the data-type names that the GUI and import code use.
    Text = ctEditbox,
    LongText = ctMemoBox,
    Boolean = ctCheckBox,
    Date = ctDateEdit,
    DateTime = ctDateTimeEdit,
    Time = ctDateTimeShortEdit,
    DateTimeOffset = ctDateTimeOffsetEdit,
    Enumeration = ctComboBox,
    MultiValue = ctMultiSelectComboBox,
    ForeignKey = ctForeignKeyComboBox,
    Numeric = ctNumericBox,
    PhoneNumber = ctPhoneBox,
    Relation = ctRelation,
    MultivalueExpression = ctCachedRelation
  }
}
