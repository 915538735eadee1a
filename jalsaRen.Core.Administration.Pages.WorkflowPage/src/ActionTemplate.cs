using System.IO;
using System.Xml.Serialization;

using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// One workflow action saved to an XML file so that it can be imported into another flow.
    /// </summary>
    public class ActionTemplate
    {
        public ActionTemplate()
        {
        }

        public ActionTemplate(Action action)
        {
            Action = action;
        }

        public Action Action { get; set; }

        public void Save(string fileName)
        {
            using (var stream = File.Create(fileName))
            {
                new XmlSerializer(typeof(ActionTemplate)).Serialize(stream, this);
            }
        }

        public static ActionTemplate Load(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (ActionTemplate)new XmlSerializer(typeof(ActionTemplate)).Deserialize(stream);
            }
        }
    }
}
