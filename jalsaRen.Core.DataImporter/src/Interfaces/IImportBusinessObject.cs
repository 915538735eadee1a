/*
 * Contract for the object a row is imported into. ImportItemContainer gets it from the factory,
 * calls LoadFromDatabase for existing items and uses IsNewItem for editability. When workflow
 * actions are enabled, SaveItem runs Validate and OnBeforeSave before the store write and
 * OnAfterSave after it.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    /// <summary>
    /// The base data import business object interface != <see cref="OutlookItem" /> . Instances should contain import specific modifications.
    /// </summary>
    public interface IImportBusinessObject : IDataItem, IPermissionItem
    {
        /// <summary>
        /// Points back to the container that owns this object.
        /// </summary>
        ImportItemContainer ImportItemContainer { get; }

        bool IsNewItem { get; }

        void LoadFromDatabase();

        void OnAfterLoad();

        bool Validate(bool displayOptionalMessages = true);

        bool Validate(string fieldName, object itemValue, bool suppressMandatoryRuleCheck = false);

        bool OnBeforeSave();

        void OnAfterSave();

        bool TrySetFieldValue(string fieldName, Type itemType = null, object itemValue = null);

        bool IsValueSet(string fieldName, bool considerEmptyAndDefaultAsSet = false);

        ItemField GetField(string fieldName);

        bool IsFieldReadOnly(string fieldName);

        bool IsFieldMandatory(string fieldName);

        ColumnMandatoryType GetFieldMandatoryType(string fieldName);
    }
}
