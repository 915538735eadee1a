/*
 * Looks up which trigger definitions depend on a given trigger.
 */
using jalsaRen.Core.Triggers.Configuration;
using System.Collections.Generic;

namespace jalsaRen.Core.Triggers.Interfaces
{
  public interface ITriggerGraph
  {
    IEnumerable<TriggerDefinition> GetTriggersDependentOn(TriggerDefinition trigger);
  }
}
