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
    MultivalueExpression = ctCachedRelation,

    // The same kinds under the control names that the grid and import editors use.
    Checkbox = ctCheckBox,
    ComboBox = ctComboBox,
    MultiValuesComboBox = ctMultiSelectComboBox,
    Memo = ctMemoBox,
    MemoBox = ctMemoBox,
    SEMemo = ctMemoBox,
    Hyperlink = ctHyperlink,
    HyperLinkBox = ctHyperlink,
    CalculatedHyperlink = Link,
    Phone = ctPhoneBox,
    Image = ctImage,
    TimeSpan = Duration,
    PrimaryColumn = ctIcon,
    Name = ctIcon,
    Double = ctNumericBox,
    RelationChoice = ctRelation,
    RelationProperty = ctCachedRelation,

    // Kinds that the grid and import editors tell apart from the ones above.
    Undefined = Link + 1,
    String,
    Password,
    DateTimePrecise,
    DateTimeOffsetSimple,
    DisplayDate,
    DateWithoutBoundaries,
    ElectronicAddress,
    Int,
    CodedFlags,
    LocalizationResource,
    ItemType,
    RowVersion,
    Enum,
    ParentChildRelationship,
    PhoneWithoutResolution,
    CustomAdditionalField
  }
}
