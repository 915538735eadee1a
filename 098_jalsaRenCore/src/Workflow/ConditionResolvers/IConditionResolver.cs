using jalsaRen.Core.Data;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.Workflow.ConditionResolvers
{
  /// <summary>
  /// Evaluates one workflow condition against the current context.
  /// </summary>
  internal interface IConditionResolver
  {
    bool Evaluate(Action condition, EvaluationContext context);
  }
}
