using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Workflow
{
    public partial class BasicActionsExecutor
    {
        /// <summary>
        /// Table definition of the item's folder. The core knows no module definitions, so it has
        /// none; an executor that knows the folder's module returns its definition.
        /// </summary>
        protected virtual TableDefinition GetTableDefinition()
        {
            return null;
        }
    }
}
