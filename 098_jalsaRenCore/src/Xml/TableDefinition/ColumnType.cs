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
    ctFileSizeBox
  }
}
