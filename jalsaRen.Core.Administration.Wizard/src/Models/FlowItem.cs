/*
 * Models one workflow transition from a parent state to a child state within a workflow model,
 * with a roundtrip flag. A flow is either built from a database row plus its state rows or items,
 * which marks it as existing, or created new from two state items and the model GUID. A null
 * parent stands for the initial state. When saved through the base class, the model GUID,
 * roundtrip flag and state GUIDs are written into the stored item.
 */
using System;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public class FlowItem : WorkflowItemBase
    {
        public override string FolderName => "Flows";

        /// <summary>
        /// Parent state (state we come from).
        /// </summary>
        public StateItem ParentState { get; set; }
        /// <summary>
        /// Child state (resulting state).
        /// </summary>
        public StateItem ChildState { get; set; }

        /// <summary>
        /// With no parent state the flow starts from the initial state, so a resource text named
        /// InitialStateName is returned instead.
        /// </summary>
        public string ParentStateName => ParentState?.Name ?? this.GetResourceString("InitialStateName");
        public string ChildStateName
        {
            get
            {
                // Unlike the parent, a missing child has no fallback and throws.
                if (ChildState == null)
                {
                    throw new InvalidOperationException();
                }

                return ChildState.Name;
            }
        }

        public Guid? ParentStatusGuid => ParentState?.ItemGuid;

        public Guid? ChildStatusGuid => ChildState?.ItemGuid;

        public Guid ModelGuid { get; set; }
        public bool Roundtrip { get; set; }

        /// <summary>
        /// Wraps the state rows in StateItem objects; a null child row is rejected by the StateItem
        /// constructor.
        /// </summary>
        public FlowItem(DataRow flowItem, DataRow childState, DataRow parentState = null)
            : this(flowItem, new StateItem(childState), parentState == null ? null : new StateItem(parentState))
        { }

        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="flowItem">Existing flow item (from database).</param>
        /// <param name="childState">Resulting state item.</param>
        /// <param name="parentState">State item we come from.</param>
        public FlowItem(DataRow flowItem, StateItem childState, StateItem parentState = null)
        {
            if (flowItem == null)
                throw new ArgumentNullException("flowItem");

            if (childState == null)
                throw new ArgumentNullException("childState");

            // Marks the flow as existing so Save loads the stored item instead of creating one;
            // the casts throw if a column is missing or holds a database null.
            isNew = false;
            ItemGuid = (Guid)flowItem["ItemGuid"];
            ModelGuid = (Guid)flowItem["ModelGUID"];
            Roundtrip = (Boolean)flowItem["Roundtrip"];
            ParentState = parentState;
            ChildState = childState;
        }

        /// <summary>
        /// Flow item constructor.
        /// </summary>
        public FlowItem(StateItem parentState, StateItem childState, Guid workflowModelGuid)
        {
            // Both states must belong to the EnumValues folder; the parent may be null for a flow
            // out of the initial state.
            if (parentState != null && parentState.FolderName != "EnumValues")
            {
                throw new ArgumentException("parentState must be EnumValues ObjectType");
            }

            if (childState == null)
                throw new ArgumentNullException("childState");

            if (childState.FolderName != "EnumValues")
            {
                throw new ArgumentException("childState must be EnumValues ObjectType");
            }

            ParentState = parentState;
            ChildState = childState;
            ModelGuid = workflowModelGuid;

            Roundtrip = false;
        }

        protected override void SaveIntoItem(OutlookItem outlookItem)
        {
            outlookItem["ModelGUID"] = ModelGuid;
            outlookItem["Roundtrip"] = Roundtrip;

            // With no parent, ParentStatusGUID is not written at all.
            if (ParentState != null)
                outlookItem["ParentStatusGUID"] = ParentStatusGuid;

            outlookItem["ChildStatusGUID"] = ChildStatusGuid;
        }
    }
}
