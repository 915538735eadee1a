/*
 * Keeps several field controls bound to the same Field in step. When one control's value,
 * mandatory type or lock state changes, the same change is pushed to every other control
 * registered under that Field. Controls are grouped by Field in a dictionary of sets. Registering
 * a control first aligns it with a control already in its group, then subscribes to its three
 * change events. Each event funnels into one routine that updates the peers under a reentrancy
 * flag, so the change events the peers raise in turn are ignored instead of bouncing back. Nothing
 * is propagated while the container is still loading controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Modules;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Sinchornize values and mandatory state of controls with the same Field value.
    /// </summary>
    public class AdditionalFieldsValueSynchronizator
    {
        /// <summary>
        /// Groups controls by their Field string. A group exists once its first control registers,
        /// and a control can appear only once per group because a second registration throws.
        /// </summary>
        private readonly Dictionary<string, HashSet<IFieldControl>> controlsCollection = new Dictionary<string, HashSet<IFieldControl>>();
        /// <summary>
        /// Supplies the loading flag that pauses synchronization, the item store used for back
        /// color updates, and the parent form that wraps each round of peer updates.
        /// </summary>
        private readonly IOutlookItemContainer outlookItemContainer;

        public AdditionalFieldsValueSynchronizator(IOutlookItemContainer outlookItemContainer)
        {
            this.outlookItemContainer = outlookItemContainer;
        }

        /// <summary>
        /// True only while SynchronizeControls is updating peers. A peer's own change event then
        /// re-enters SynchronizeControls and returns at once, which stops A updating B, B updating
        /// A, and so on.
        /// </summary>
        private bool suppressControlChangedEvents;

        /// <summary>
        /// A control joining a Field that already has controls takes on the state of the first one
        /// in the set rather than imposing its own. For example, if control A for "Price" holds 10
        /// and a new control B holds null, B is set to 10 before it joins.
        /// </summary>
        public virtual void RegisterAdditionalFieldControl(IFieldControl control)
        {
            if (!this.controlsCollection.ContainsKey(control.Field))
            {
                this.controlsCollection.Add(control.Field, new HashSet<IFieldControl>());
            }
            else
            {
                if (this.controlsCollection[control.Field].Contains(control))
                {
                    throw new InvalidOperationException("Control has been already registered");
                }

                // The set cannot be empty here, because a group is only created in the branch
                // above and a control is added to it at the end of that same call.
                IFieldControl presentControl = this.controlsCollection[control.Field].First();

                if (!object.Equals(presentControl.EditValue, control.EditValue))
                {
                    // The third argument is true when the present control reports no change.
                    OutlookItemContainerHelper.SetControlValue(control, presentControl.EditValue, !presentControl.IsChanged);
                }

                // Only a mandatory type or editability difference triggers a back color update
                // here; copying the value alone does not.
                bool controlUpdateIsNeeded = false;

                if (presentControl.MandatoryType != control.MandatoryType)
                {
                    control.SetMandatoryState(presentControl.MandatoryType);
                    controlUpdateIsNeeded = true;
                }

                if (presentControl.IsEditable != control.IsEditable)
                {
                    control.LockItem(!presentControl.IsEditable);
                    controlUpdateIsNeeded = true;
                }

                if (controlUpdateIsNeeded)
                {
                    ControlValidationHelper.UpdateControlBackColorByMandatoryRule(control, this.outlookItemContainer.ItemStore);
                }
            }

            // Handlers are attached only after the alignment above, so aligning the new control
            // raises no synchronization through its own events.
            this.controlsCollection[control.Field].Add(control);

            control.EditValueChanged += this.OnAdditionalFieldEditValueChanged;
            control.MandatoryTypeChanged += this.OnAdditionalFieldMandatoryTypeChanged;
            control.ItemLocked += this.OnAdditionalFieldLocked;
        }

        private void OnAdditionalFieldEditValueChanged(object sender, System.EventArgs e)
        {
            this.SynchronizeControls(
                sender,
                (senderControl, control) =>
                {
                    // object.Equals also treats two nulls as equal, so a peer that already
                    // matches, including null against null, is left untouched.
                    if (object.Equals(control.EditValue, senderControl.EditValue))
                    {
                        return;
                    }

                    // Passes whether the sender reports no change, the same way registration
                    // copies the present control's state.
                    OutlookItemContainerHelper.SetControlValue(control, senderControl.EditValue, !senderControl.IsChanged);
                });
        }

        private void OnAdditionalFieldMandatoryTypeChanged(object sender, System.EventArgs e)
        {
            this.SynchronizeControls(
                sender,
                (senderControl, control) =>
                {
                    if (object.Equals(control.MandatoryType, senderControl.MandatoryType))
                    {
                        return;
                    }

                    control.SetMandatoryState(senderControl.MandatoryType);
                });
        }

        private void OnAdditionalFieldLocked(object sender, bool e)
        {
            this.SynchronizeControls(
                sender,
                (senderControl, control) =>
                {
                    // The lock flag from the event is applied to every peer without comparing it
                    // to the peer's current state.
                    control.LockItem(e);
                });
        }

        private void SynchronizeControls(object sender, Action<IFieldControl, IFieldControl> updateControlAction)
        {
            // While controls are still loading, changes are not propagated at all.
            if (this.outlookItemContainer.IsLoadingControls)
            {
                return;
            }

            if (this.suppressControlChangedEvents)
            {
                return;
            }

            // Only IFieldControl senders carry the Field needed to find the group, so any other
            // sender is an error.
            if (!(sender is IFieldControl))
            {
                throw new InvalidOperationException("Control must implement IFieldControl interface");
            }

            IFieldControl senderControl = (IFieldControl)sender;

            // A sender whose Field has no group was never registered here, and this is treated as
            // an error rather than ignored.
            if (!this.controlsCollection.ContainsKey(senderControl.Field))
            {
                throw new InvalidOperationException("There is no controls registered with Field = " + senderControl.Field);
            }

            try
            {
                // Must be set before any peer changes, because each peer update can raise a change
                // event that comes straight back into this method.
                this.suppressControlChangedEvents = true;

                // Peers are updated inside the parent form's
                // InvokeWithValueChangedActionsInvokingSuspended, so the form's value-changed
                // actions are held back while each peer changes.
                this.outlookItemContainer.ParentItemDetailForm.InvokeWithValueChangedActionsInvokingSuspended(() =>
                {
                    // The == compares interface references, so only the sender itself is skipped.
                    // For example, with A, B and C on "Price" and A changing to 5, B and C are set
                    // to 5 and their own events return early on the guard.
                    foreach (IFieldControl control in this.controlsCollection[senderControl.Field].Where(x => !(x == senderControl)))
                    {
                        updateControlAction(senderControl, control);
                    }
                });
            }
            finally
            {
                // Cleared in finally so that an exception from a peer update does not leave
                // synchronization disabled for good.
                this.suppressControlChangedEvents = false;
            }
        }
    }
}
