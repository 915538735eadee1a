/*
 * Filter tree model for the FilterControl that sends every choice of a clause's operation through
 * the owning control, which must implement IDefaultFilterControl. The control is asked when a
 * default clause node is created, when the default operation is requested, and when the first
 * operand of a nested clause node changes. In each case the operation the base class picked is
 * passed along, so the control can keep it or replace it for the given property.
 */
using System;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors.Filtering;

namespace jalsaRen.Core.GUI.Filtering
{
    /// <summary>
    /// We need this hack to set default operation
    /// </summary>
    class jalsaRenWinFilterTreeNodeModel : WinFilterTreeNodeModel
    {
        public jalsaRenWinFilterTreeNodeModel(DevExpress.XtraEditors.FilterControl control)
            : base(control)
        {

        }

        protected override ClauseNode CreateDefaultClauseNode(DevExpress.Data.IBoundProperty property)
        {
            ClauseNode node = base.CreateDefaultClauseNode(property);
            // The cast throws InvalidCastException if the owning control does not implement
            // IDefaultFilterControl.
            node.Operation = ((Common.Interfaces.IDefaultFilterControl)Control).GetDefaultOperationCore(node.Property, node.Operation);
            return node;
        }

        public override DevExpress.XtraEditors.Filtering.ClauseNode CreateClauseNode()
        {
            // Nodes derive from ClauseNodeEx, so this model works only when custom functions are
            // supported and fails outright otherwise.
            if (!SupportCustomFunctions)
                throw new InvalidOperationException("We support only ClauseNodeEx");

            return new jalsaRenClauseNode(this);
        }

        public override ClauseType GetDefaultOperation(IBoundPropertyCollection properties, DevExpress.Data.Filtering.OperandProperty operandProperty)
        {
            ClauseType newOperation = base.GetDefaultOperation(properties, operandProperty);
            return ((Common.Interfaces.IDefaultFilterControl)Control).GetDefaultOperationCore(FilterProperties.GetProperty(operandProperty), newOperation);
        }

        private class jalsaRenClauseNode : ClauseNodeEx
        {
            public jalsaRenClauseNode(FilterTreeNodeModel model)
                : base(model)
            {

            }

            protected override void ClauseNodeFirstOperandChanged(DevExpress.Data.Filtering.OperandProperty newProp, int elementIndex)
            {
                base.ClauseNodeFirstOperandChanged(newProp, elementIndex);

                // The base handler runs first so that Operation already holds its default, which
                // is then passed to the control for the newly chosen property.
                Operation = ((Common.Interfaces.IDefaultFilterControl)((WinFilterTreeNodeModel)Model).Control).GetDefaultOperationCore(Model.FilterProperties.GetProperty(newProp), Operation);
            }         
        }
    }
}
