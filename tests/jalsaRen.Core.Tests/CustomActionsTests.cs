/*
 * Builds CustomActions in code through Define and checks how GetActions filters actions when its
 * flag is true. It also checks that a definition with a relevance entry survives an XmlSerializer
 * round trip through CustomActions.Load.
 */
using System.Linq;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Xml.Actions;
using Xunit;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Tests
{
    public class CustomActionsTests
    {
        /// <summary>
        /// Builds one event of the given type, with one Action per type string, in the order given.
        /// </summary>
        private static CustomActions Define(ActionEventType eventType, params string[] actionTypes)
        {
            return new CustomActions
            {
                EventList = new[]
                {
                    new Event { Type = eventType, ActionList = actionTypes.Select(t => new Action { Type = t }).ToArray() }
                }
            };
        }

        [Fact]
        public void OnlyRecurrentActionsKeepTheLocksAndDropTheAfterSaveActions()
        {
            var actions = Define(ActionEventType.OnSaved, "SendEmail", "LockItem", "CreateTask", "LockForm");

            // With the flag true only LockItem and LockForm remain, in their defined order.
            // SendEmail and CreateTask are dropped.
            Assert.Equal(new[] { "LockItem", "LockForm" }, actions.GetActions(ActionEventType.OnSaved, true).Select(a => a.Type));
            // With the flag false all four actions come back.
            Assert.Equal(4, actions.GetActions(ActionEventType.OnSaved, false).Length);
        }

        [Fact]
        public void DefinitionSurvivesItsXml()
        {
            var actions = Define(ActionEventType.OnSaving, "AreEqual");
            // RoleGroup "*" with CanIgnore is the value the round trip must keep.
            actions.EventList[0].ActionList[0].ActionRelevantList = new[] { new ActionRelevant { RoleGroup = "*", CompletionLevel = CompletionLevel.CanIgnore } };
            var writer = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(CustomActions)).Serialize(writer, actions);

            var loaded = CustomActions.Load(writer.ToString());

            // GetRequirements must return only the AreEqual action for OnSaving, and its single
            // relevance entry must still read CanIgnore.
            var relevant = loaded.GetRequirements(ActionEventType.OnSaving, false).Single().ActionRelevantList.Single();
            Assert.Equal(CompletionLevel.CanIgnore, relevant.CompletionLevel);
        }
    }
}
