using System;

namespace jalsaRen.Core.Xml.Actions
{
    /// <summary>
    /// Completion level of an action for one role group ("*" stands for every group).
    /// </summary>
    [Serializable]
    public class ActionRelevant
    {
        public string RoleGroup { get; set; }

        public CompletionLevel CompletionLevel { get; set; }
    }
}
