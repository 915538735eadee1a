/*
 * Resolves descriptor classes in two ways. From a DatabaseObjectDescriptorType value it goes
 * through a fixed switch. From a database object name it compares that name with the name each
 * registered class maps to through the XPO Persistent attribute.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Enums;
using System;
using System.Linq;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    public static class DatabaseObjectDescriptorHelper
    {
        /// <summary>
        /// Only the classes listed here are searched by view name, so a new descriptor needs an
        /// entry here to be found.
        /// </summary>
        private static readonly Type[] _descriptorsTypes =
        {
             typeof(CalendarSuperiorItemDescriptor),
             typeof(CartSuperiorItemDescriptor),
             typeof(EmailSuperiorItemDescriptor),
             typeof(OutlookTaskSuperiorItemDescriptor),
             typeof(ResponseSuperiorItemDescriptor),
             typeof(TaskSuperiorItemDescriptor),
             typeof(WorkReportSuperiorItemDescriptor)
        };

        public static Type GetDatabaseObjectDescriptorType(DatabaseObjectDescriptorType databaseObjectDescriptor)
        {
            // Only four enum values are mapped, and any other value throws
            // NotImplementedException.
            switch (databaseObjectDescriptor)
            {
                case DatabaseObjectDescriptorType.CartSuperiorItemDescriptor:
                    return typeof(CartSuperiorItemDescriptor);
                case DatabaseObjectDescriptorType.EmailSuperiorItemDescriptor:
                    return typeof(EmailSuperiorItemDescriptor);
                case DatabaseObjectDescriptorType.TaskSuperiorItemDescriptor:
                    return typeof(TaskSuperiorItemDescriptor);
                case DatabaseObjectDescriptorType.WorkReportSuperiorItemDescriptor:
                    return typeof(WorkReportSuperiorItemDescriptor);
                default:
                    throw new NotImplementedException();
            }
        }

        public static Type GetDatabaseObjectDescriptorTypeByViewName(string viewName)
        {
            // SingleOrDefault returns null when no listed class maps to viewName, and it would
            // throw InvalidOperationException if two classes shared a name. The string comparison
            // is case-sensitive, so "VW_ProjectLead" finds nothing.
            return _descriptorsTypes.SingleOrDefault(x => x.GetAttributeValue((DevExpress.Xpo.PersistentAttribute d) => d.MapTo) == viewName);
        }
    }
}
