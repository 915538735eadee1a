using System;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Xml.Actions
{
    /// <summary>
    /// The actions run on one event (or on several events, as the type is a set of flags).
    /// </summary>
    [Serializable]
    public class Event
    {
        public ActionEventType Type { get; set; }

        public Action[] ActionList { get; set; }
    }
}
