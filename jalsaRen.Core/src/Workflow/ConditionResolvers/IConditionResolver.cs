/*
 * Evaluates one workflow condition action against an evaluation context and returns whether it
 * holds.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Workflow.ConditionResolvers
{
  internal interface IConditionResolver
  {
    bool Evaluate(Action condition, EvaluationContext context);
  }
}
