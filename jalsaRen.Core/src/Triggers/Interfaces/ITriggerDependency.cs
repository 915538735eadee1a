/*
 * Names a trigger and the trigger it depends on.
 */
namespace jalsaRen.Core.Triggers.Interfaces
{
  public interface ITriggerDependency
  {
    string Name { get; set; }

    string DependsOnTrigger { get; set; }
  }
}
