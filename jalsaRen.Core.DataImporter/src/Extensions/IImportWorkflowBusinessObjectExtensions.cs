using jalsaRen.Core.DataImporter.Interfaces;

using JetBrains.Annotations;

namespace jalsaRen.Core.DataImporter.Extensions
{
    public static class IImportWorkflowBusinessObjectExtensions
    {
        /// <summary>
        /// Returns true if the field is child type or status field
        /// </summary>
        public static bool IsWorkflowField(
            [NotNull] this IImportWorkflowBusinessObject instance,
            [NotNull] string fieldName)
        {
            return fieldName == instance.WorkflowStateFieldName || fieldName == instance.WorkflowTypeFieldName;
        }
    }
}
