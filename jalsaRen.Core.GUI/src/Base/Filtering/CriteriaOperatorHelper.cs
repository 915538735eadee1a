/*
 * Renames a column reference inside a DevExpress filter criteria tree by replacing the name of
 * each OperandProperty it inspects that equals originalColumnName. The public method checks the
 * node's runtime type and dispatches to one handler per kind. Group nodes are rebuilt as new
 * GroupOperator objects holding recursively processed operands, while the other supported kinds
 * are changed in place and returned as the same instance. Unary nodes recurse into their operand.
 * Binary, In and Between nodes only look at their left or test operand, and function nodes only at
 * their direct operands. Any other operator type raises NotSupportedException.
 */
using DevExpress.Data.Filtering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    internal class CriteriaOperatorHelper
    {
        public static CriteriaOperator ChangeGroupColumnNameInFilterOperands(CriteriaOperator criteriaOperator,
                                                                      string originalColumnName,
                                                                      string newColumnName)
        {
            // A bare property reference is renamed in place and the same instance is returned.
            OperandProperty operandPropertyOperator = criteriaOperator as OperandProperty;
            if (operandPropertyOperator != null)
            {
                FixOperandPropertyName(operandPropertyOperator, originalColumnName, newColumnName);
                return operandPropertyOperator;
            }

            // Group nodes return a new object, so callers must use the return value rather than
            // rely on in-place mutation.
            GroupOperator groupCriteriaOperator = criteriaOperator as GroupOperator;
            if (groupCriteriaOperator != null)
                return FixGroupOperator(groupCriteriaOperator, originalColumnName, newColumnName);

            // The unary operand is replaced with the recursive result, so a nested group is
            // swapped for its rebuilt copy.
            UnaryOperator unaryCriteriaOperator = criteriaOperator as UnaryOperator;
            if (unaryCriteriaOperator != null)
                FixUnaryOperator(unaryCriteriaOperator, originalColumnName, newColumnName);
            else if (criteriaOperator is BinaryOperator)
                FixBinaryOperator((BinaryOperator)criteriaOperator, originalColumnName, newColumnName);
            else if (criteriaOperator is FunctionOperator)
                FixFunctionOperator((FunctionOperator)criteriaOperator, originalColumnName, newColumnName);
            else if (criteriaOperator is InOperator)
                FixInOperator((InOperator)criteriaOperator, originalColumnName, newColumnName);
            else if (criteriaOperator is BetweenOperator)
                FixBetweenOperator((BetweenOperator)criteriaOperator, originalColumnName, newColumnName);
            else
                throw new NotSupportedException(criteriaOperator.GetType().Name + " is unsupported criteria operation type.");
            // Every non-group branch mutates the node itself, so the input instance is what comes
            // back.
            return criteriaOperator;
        }

        private static CriteriaOperator FixGroupOperator(GroupOperator groupOperator,
                                                               string originalColumnName,
                                                               string newColumnName)
        {
            // The original group's own Operands list is left untouched, but non-group children are
            // shared with the new group and renamed in place.
            var resultGroupOperator = new GroupOperator(groupOperator.OperatorType, new CriteriaOperator[0]);
            foreach (CriteriaOperator operand in groupOperator.Operands)
            {
                // Each child goes through the full dispatcher, so one unsupported child aborts the
                // whole rename with an exception.
                resultGroupOperator.Operands.Add(ChangeGroupColumnNameInFilterOperands(operand, originalColumnName, newColumnName));
            }
            return resultGroupOperator;
        }

        private static void FixUnaryOperator(UnaryOperator unaryOperator,
                                                 string originalColumnName,
                                                 string newColumnName)
        {
            unaryOperator.Operand = ChangeGroupColumnNameInFilterOperands(unaryOperator.Operand, originalColumnName, newColumnName);
        }

        private static void FixBinaryOperator(BinaryOperator binaryOperator,
                                                string originalColumnName,
                                                string newColumnName)
        {
            // Only the left side is checked and renamed; the right operand is never visited. For
            // example, with originalColumnName "Category" and newColumnName "Cat", the filter
            // [Category] = 'A' becomes [Cat] = 'A'. A left side that is not a property throws.
            OperandProperty leftOperandProperty = binaryOperator.LeftOperand as OperandProperty;
            if (leftOperandProperty == null)
                throw new InvalidOperationException(String.Format("{0} is unknown {1}.{2} type", binaryOperator.LeftOperand.GetType(), "BinaryOperator", "LeftOperand"));

            FixOperandPropertyName(leftOperandProperty, originalColumnName, newColumnName);
        }

        private static void FixFunctionOperator(FunctionOperator functionOperator,
                                              string originalColumnName,
                                              string newColumnName)
        {
            // Only direct operands that are OperandProperty with a matching name are selected;
            // operands nested inside those operands are not searched.
            IEnumerable<CriteriaOperator> functionOperatorOperands = functionOperator
                                                       ?.Operands
                                                       .Where(x => x is OperandProperty && ((OperandProperty)x).PropertyName == originalColumnName);

            foreach (CriteriaOperator functionOperatorOperand in functionOperatorOperands)
                FixOperandPropertyName((OperandProperty)functionOperatorOperand, originalColumnName, newColumnName);
        }

        private static void FixInOperator(InOperator inOperator,
                                              string originalColumnName,
                                              string newColumnName)
        {
            // Only the tested property is renamed; the list of candidate values is not visited.
            OperandProperty leftOperandProperty = inOperator.LeftOperand as OperandProperty;
            if (leftOperandProperty == null)
                throw new InvalidOperationException(String.Format("{0} is unknown {1}.{2} type", inOperator.LeftOperand.GetType(), "InOperator", "LeftOperand"));

            FixOperandPropertyName(leftOperandProperty, originalColumnName, newColumnName);
        }

        private static void FixBetweenOperator(BetweenOperator betweenOperator,
                                                string originalColumnName,
                                                string newColumnName)
        {
            // Only the tested expression is handled; the begin and end bounds are left as they
            // are.
            OperandProperty leftOperandProperty = betweenOperator.TestExpression as OperandProperty;
            if (leftOperandProperty == null)
                throw new InvalidOperationException(String.Format("{0} is unknown {1}.{2} type", betweenOperator.TestExpression.GetType(), "BetweenOperator", "TestExpression"));
            FixOperandPropertyName(leftOperandProperty, originalColumnName, newColumnName);
        }

        private static void FixOperandPropertyName(OperandProperty operandProperty,
                                                   string originalColumnName,
                                                   string newColumnName)
        {
            // Uses an exact, case-sensitive string comparison; non-matching names are left
            // unchanged.
            if (operandProperty.PropertyName == originalColumnName)
                operandProperty.PropertyName = newColumnName;
        }
    }
}
