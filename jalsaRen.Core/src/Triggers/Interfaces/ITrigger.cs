/*
 * Trigger action bound to its definition and exposed by name.
 */
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.Triggers.Interfaces
{
  public interface ITrigger : ITriggerAction
  {
    TriggerDefinition Definition { get; }

    string Name { get; }
  }
}
