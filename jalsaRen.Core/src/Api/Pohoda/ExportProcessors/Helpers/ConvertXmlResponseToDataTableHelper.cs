using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers
{
    /// <summary>
    /// Flattens an object graph into one DataTable row per object; nested non-framework properties
    /// become columns named by their dotted property path.
    /// </summary>
    internal class ConvertXmlResponseToDataTableHelper
    {
        #region Constants

        /// <summary>
        /// Module scope name of framework types; any property type from another module is treated
        /// as a nested object to flatten.
        /// </summary>
        private const string CommonLanguageRuntimeLibrary = "CommonLanguageRuntimeLibrary";

        #endregion Constants

        #region public static method(s)

        /// <summary>
        /// Returns ado structure based on xml schema previously fetched from remote soap service.
        /// <remarks>
        /// This method should be called before anything else when you'll need to transform objects in default output to ado
        /// </remarks>
        /// </summary>
        /// <param name="synchronizationDataObject">
        /// quasi-universal object which is intented to be used for any object from object model in pohoda api.
        /// </param>
        /// <returns>
        /// ado table with structure which allows insertions of entries based on model objects in methods
        /// GetData(IEnumerable&lt;IPohodaSynchronizationDataObject&gt;) or
        /// AddEntryToDataTable(DataTable, object, object, string, DataRow)
        /// </returns>
        public static DataTable GetDataStructure(object synchronizationDataObject)
        {
            if (synchronizationDataObject == null)
            {
                throw new ArgumentNullException(nameof(synchronizationDataObject));
            }
            DataTable data = new DataTable("PohodaData");
            CreateDataStructure(data, synchronizationDataObject);
            return data;
        }

        /// <summary>
        /// Returns ado table based on xml schema previously fetched from remote soap service.
        /// </summary>
        public static DataTable GetData(IEnumerable<IPohodaSynchronizationDataObject> synchronizationDataObjects)
        {
            // An empty input gives null, not an empty table, so callers must check for null.
            if (synchronizationDataObjects.IsEmpty())
            {
                return null;
            }
            // Columns come from the first object only, so every later object must have the same
            // shape or a column lookup will fail.
            var data = GetDataStructure(synchronizationDataObjects.First());
            if (data == null)
            {
                throw new InvalidOperationException("Data structure cannot be obtained");
            }
            foreach (var dataObject in synchronizationDataObjects)
            {
                // Each object gets a new row, which the top-level call adds to the table once all
                // its columns are filled.
                AddEntryToDataTable(data, dataObject, dataRow: data.NewRow());
            }
            return data;
        }

        #endregion public static method(s)

        #region protected static method(s)

        /// <summary>
        /// Builds one column per framework-typed property; for example Address.City yields the
        /// column "Address.City".
        /// </summary>
        protected static void CreateDataStructure(DataTable data, object dataObject, object parentObject = null, string parent = null)
        {
            Type objectType = dataObject is PropertyInfo
                ? ((PropertyInfo) dataObject).PropertyType // PropertyInfo -> PropertyType
                : dataObject.GetType(); // Object -> Type

            if (objectType.IsArray)
            {
                // For arrays the element type's properties become columns, so the array itself
                // produces no column.
                objectType = objectType.GetElementType(); // only element type may be used for reflection -> array type doesn't have properties
            }

            var properties = objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var property in properties)
            {
                //custom processing logic for exception cases.
                if (property.PropertyType == typeof(CustomParameter[]))
                {
                    // Custom parameter arrays get no columns at all.
                    continue;
                }
                if (property.PropertyType.Module.ScopeName != CommonLanguageRuntimeLibrary)
                {
                    string propertyPath = string.IsNullOrEmpty(parent) ? property.Name : parent + "." + property.Name;
                    CreateDataStructure(data, property, parent: propertyPath);
                    continue;
                }
                string columnName = $"{(!string.IsNullOrEmpty(parent) ? parent + "." : null)}{property.Name}";
                data.Columns.Add(columnName, GetGenericDataType(property.PropertyType));
            }
        }

        /// <summary>
        /// Recursive step: parentObject holds the nested instance whose values are read, and
        /// parentSignature holds its dotted column prefix.
        /// </summary>
        protected static void AddEntryToDataTable(DataTable data, object dataObject, object parentObject = null, string parentSignature = null, DataRow dataRow = null)
        {
            Type objectType = dataObject is PropertyInfo
                ? ((PropertyInfo)dataObject).PropertyType // PropertyInfo -> PropertyType
                : dataObject.GetType(); // Object -> Type

            if (objectType.IsArray)
            {
                // Arrays are accepted when building the structure but rejected here, so an array
                // property that has a value ends the export.
                throw new InvalidOperationException("objectType of type Array is not supported");
            }

            var properties = objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var property in properties)
            {
                if (property.PropertyType == typeof(CustomParameter[]))
                {
                    // Custom parameter arrays have no columns, so they are not filled.
                    continue;
                }
                if (property.PropertyType.Module.ScopeName == CommonLanguageRuntimeLibrary)
                {
                    string columnName = $"{(!string.IsNullOrEmpty(parentSignature) ? parentSignature + "." : null)}{property.Name}";
                    object value = property.GetValue(parentObject ?? dataObject) ?? DBNull.Value; //gets property value, if not present than DBNull.Value
                    dataRow[columnName] = value;
                    continue;
                }
                string propertyPath = string.IsNullOrEmpty(parentSignature) ? property.Name : parentSignature + "." + property.Name;
                // Once set, parentObject stays for the rest of this loop, so later sibling
                // properties are read from that same object.
                parentObject = parentObject ?? dataObject;
                var processedObject = parentObject.GetType().GetProperty(property.Name).GetValue(parentObject);
                // A null nested object is skipped and its columns keep the row's default value.
                if (processedObject != null)
                {
                    AddEntryToDataTable(data, property, processedObject, propertyPath, dataRow);
                }
            }
            // Only the outermost call adds the row, so a row is added once even though nested
            // calls fill it.
            if (parentSignature == null && dataRow != null)
            {
                data.Rows.Add(dataRow);
            }
        }

        private static Type GetGenericDataType(Type type)
        {
            // Unwraps Nullable<T> to T, because DataTable columns cannot have a nullable type; a
            // missing value is stored as DBNull instead.
            return type.GetGenericArguments().FirstOrDefault() ?? type;
        }

        #endregion protected static method(s)
    }
}
