using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods that can enumerate Fetch Actions in CustomAction xml
    /// </summary>
    public static class CustomActionsExtensions
    {
        /// <summary>
        /// Returns Fetch Actions with specified Event type.
        /// </summary>
        /// <param name="customAction">Custom Actions xml structure from Client.</param>
        /// <param name="eventType">Event type OnSaving, OnSaved.</param>
        /// <param name="onlyRecurrent">True = will return only callback Actions. False = will return both callback and after save Actions.</param>
        /// <returns>List of Actions.</returns>
        public static Action[] GetActions(this CustomActions customAction, ActionEventType eventType, bool onlyRecurrent)
        {
            // A null definition or empty event list yields an empty array rather than null, so
            // callers can enumerate the result directly.
            if (customAction == null || customAction.EventList.IsEmpty())
            {
                return new Action[0];
            }

            var actions = new List<Action>(10);
            foreach (var evt in customAction.EventList)
            {
                // The event type is treated as flags: an event is kept only when all its bits are
                // present in eventType, so one call can match several event types at once.
                if ((eventType & evt.Type) != evt.Type || evt.ActionList.IsEmpty())
                {
                    continue;
                }

                foreach (var action in evt.ActionList)
                {
                    switch (action.Type)
                    {
                        case "SendEmail":
                        case "CreateRelation":
                        case "WriteJournalEntry":
                        case "SetItemOwner":
                        case "CreateTask":
                        case "SetFieldValue":
                            // These action types count as after-save actions, so they are dropped
                            // when only callback actions are wanted.
                            if (onlyRecurrent)
                            {
                                continue;
                            }
                            // Falls through to the shared add below, so after-save and callback
                            // actions end up in one list.
                            goto case "LockItem";
                        // Lock actions are always returned, whatever onlyRecurrent says. Action
                        // types not listed here are skipped silently.
                        case "LockItem":
                        case "LockForm":
                            actions.Add(action);
                            break;
                    }
                }
            }

            return actions.ToArray();
        }

        /// <summary>
        /// Returns Fetch Requirements with specified Event type.
        /// </summary>
        /// <param name="customActions">Custom Actions xml structure from Client.</param>
        /// <param name="eventType">Event type OnSaving, OnSaved.</param>
        /// <param name="onlyRecurrent">True = will return only callback requirements. False = will return both callback and after save requirements.</param>
        /// <returns>List of Requirements.</returns>
        public static Action[] GetRequirements(this CustomActions customActions, ActionEventType eventType, bool onlyRecurrent)
        {
            var actions = new List<Action>(10);
            // Unlike GetActions, this tests for null only and matches the event type exactly, not
            // as flags.
            if (customActions == null || customActions.EventList == null)
            {
                return actions.ToArray();
            }

            foreach (var evt in customActions.EventList)
            {
                if (evt.Type != eventType || evt.ActionList == null)
                {
                    continue;
                }

                foreach (var action in evt.ActionList)
                {
                    switch (action.Type)
                    {
                        case "AreEqual":
                            // AreEqual counts as an after-save requirement and is left out when
                            // only callback requirements are wanted.
                            if (onlyRecurrent)
                            {
                                continue;
                            }
                            goto case "DatabaseFieldIsNotEmpty";
                        // These two requirement types are always returned. Any other type is
                        // ignored.
                        case "CheckPresenceOfRelation":
                        case "DatabaseFieldIsNotEmpty":
                            actions.Add(action);
                            break;
                    }
                }
            }

            return actions.ToArray();
        }

        /// <summary>
        /// Returns all Workflow Actions and Requirements.
        /// </summary>
        /// <param name="customActions">Custom Actions xml structure from Client.</param>
        /// <param name="onlyRecurrent">True = will return only callback Actions and Requirements. False = will return both callback and after save Actions and Requirements.</param>
        /// <returns>List of all Actions and Requirements.</returns>
        public static IEnumerable<Action> GetAllWorkflowActionsAndRequirements(this CustomActions customActions, bool onlyRecurrent = false)
        {
            // Order is fixed: OnSaving actions, OnSaved actions, then OnSaving and OnSaved
            // requirements. An event whose type holds both flags is picked up by neither
            // GetActions call, because each tests a single flag.
            return
                GetActions(customActions, ActionEventType.OnSaving, onlyRecurrent)
                .Concat(GetActions(customActions, ActionEventType.OnSaved, onlyRecurrent))
                .Concat(GetRequirements(customActions, ActionEventType.OnSaving, onlyRecurrent))
                .Concat(GetRequirements(customActions, ActionEventType.OnSaved, onlyRecurrent));
        }
    }
}
