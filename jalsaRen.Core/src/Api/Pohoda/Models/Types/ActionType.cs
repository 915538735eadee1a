using System;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models.Types.ActionTypes;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Action Type Model
    /// </summary>
    public class ActionType
    {
        /// <summary>
        /// ActionType Constructor
        /// </summary>
        public ActionType()
        {
        }
        /// <summary>
        /// ActionType Constructur required id when change isn't for create
        /// </summary>
        /// <param name="actionType">Action Type Value</param>
        /// <param name="id">Option Id Value</param>
        public ActionType(ImportActionType actionType, int? id = null)
        {
            // Create is the only action that may omit an id. Update and Delete need one so that a
            // filter can target an existing record.
            if (actionType != ImportActionType.Create && id == null)
            {
                throw new InvalidOperationException("Parameter id must be supplied when action type is type of Update or Delete");
            }
            // Create gets an empty add element, Update and Delete get a filter on the given id.
            switch (actionType)
            {
                case ImportActionType.Create:
                    Add = new Add();
                    break;
                case ImportActionType.Update:
                    Update = new Update(id: id);
                    break;
                case ImportActionType.Delete:
                    Delete = new Delete(id: id);
                    break;
                // This is reached only by an enum value outside the declared members, for example
                // a cast integer.
                default:
                    throw new InvalidOperationException($"'{Enum.GetName(typeof(ImportActionType), actionType)}' is unknown ImportActionType");
            }
        }
        /// <summary>
        /// Update Type
        /// </summary>
        [XmlElement("update")]
        public Update Update { get; set; }
        /// <summary>
        /// Add type
        /// </summary>
        [XmlElement("add")]
        public Add Add { get; set; }
        /// <summary>
        /// Delete type
        /// </summary>
        [XmlElement("delete")]
        public Delete Delete { get; set; }
    }
}
