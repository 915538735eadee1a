/*
 * Single action run through a parameterless Execute.
 */
namespace jalsaRen.Core.Triggers.Interfaces
{
  public interface ITriggerAction
  {
    void Execute();
  }
}
