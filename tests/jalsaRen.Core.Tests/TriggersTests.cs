/*
 * Reads the non-public static Triggers property of CachedItemStore by reflection and compares it
 * with TriggersConfiguration. The total number of actions must match the configured triggers, and
 * every listed TriggerWhen stage must have entries. The after-save list for Groups must include
 * UpdateGroupsLastChange.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.CachedDataInterface.Triggers;
using jalsaRen.Core.Triggers.Configuration;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class TriggersTests
    {
        [Fact]
        public void CacheLoadsItsTriggersAndAGroupSaveMovesTheGroupsStamp()
        {
            // The store's own loader: the embedded Triggers.xml, each definition made into its class.
            var triggers = (Dictionary<TriggerWhen, Dictionary<string, List<TriggerActionBase>>>)typeof(CachedItemStore)
                .GetProperty("Triggers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            // The dictionary goes from stage to table name to action list. Summing every list
            // counts all loaded actions, and that total must equal the number of configured
            // triggers.
            Assert.Equal(TriggersConfiguration.Instance.Triggers.Count, triggers.Values.SelectMany(f => f.Values).Sum(l => l.Count));
            foreach (var when in new[] { TriggerWhen.AfterSave, TriggerWhen.AfterRemove, TriggerWhen.SaveToLocal, TriggerWhen.RemoveFromLocal,
                                         TriggerWhen.DiscardChanges, TriggerWhen.BeforeSaveToRemote, TriggerWhen.SaveToRemote })
                Assert.NotEmpty(triggers[when]);
            // Saving a group must update the groups' last-change stamp.
            Assert.Contains(triggers[TriggerWhen.AfterSave]["Groups"], t => t is UpdateGroupsLastChange);
        }
    }
}
