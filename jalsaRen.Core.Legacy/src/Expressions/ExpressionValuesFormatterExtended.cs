/*
 * Extends the base expression formatter with three value providers, registered at construction:
 * global settings read from the item store, resources from the given assembly, and shared
 * resources.
 */
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Expressions
{
    public class ExpressionValuesFormatterExtended : ExpressionValuesFormatter
    {
        public ExpressionValuesFormatterExtended(IItemStore itemStore, System.Reflection.Assembly assembly)
            : base(itemStore)
        {
            var providers = new List<IExpressionValuesProvider>
            {
                new GlobalSettingsProvider(itemStore),
                new ResourcesProvider(assembly),
                new SharedResourcesProvider()
            };

            AddProviders(providers.ToArray());
        }
    }
}
