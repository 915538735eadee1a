using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Workflow
{
    /// <summary>
    /// Look-ups used by the CreateTask workflow action. Related items come as rows with the
    /// columns "ItemID" and "FolderName" (see ActionHandler.GetRelationItemsValues).
    /// </summary>
    public static class CreateTaskActionHelper
    {
        /// <summary>
        /// The user whose first or second e-mail address is the given one.
        /// </summary>
        public static Guid GetUserGuidByEmailAddress(IItemStore itemStore, string emailAddress)
        {
            var users = itemStore.SearchItems(
                "(Email1Address = @EmailAddress OR Email2Address = @EmailAddress) AND ItemState <> 3",
                Tables.Users,
                new[] { new DbQueryParameter("@EmailAddress", emailAddress ?? string.Empty) });
            if (users == null || users.Length == 0)
            {
                throw new InvalidOperationException("No user has the e-mail address '" + emailAddress + "'.");
            }
            return users[0].ItemGuid;
        }

        /// <summary>
        /// The task importance named by the action; null when the action names none.
        /// </summary>
        public static Guid? GetTaskImportanceGuid(IItemStore itemStore, string taskPriority)
        {
            if (string.IsNullOrEmpty(taskPriority))
            {
                return null;
            }
            return new EnumerationsManager(itemStore).GetEnumValueItemByName(taskPriority, EnumTypes.TaskImportance)?.ItemGuid;
        }

        /// <summary>
        /// The first related item, or null when there is none.
        /// </summary>
        public static ItemIdentificator GetTaskSingleRelatedItemIdentificator(IItemStore itemStore, IList<IDictionary<string, string>> relationItemsValues)
        {
            var values = relationItemsValues?.FirstOrDefault();
            return values == null ? null : new ItemIdentificator(new Guid(values["ItemID"]), values["FolderName"]);
        }

        /// <summary>
        /// The identifier of the first related item, or null when there is none.
        /// </summary>
        public static Guid? GetTaskSingleRelatedItemIdentifier(IItemStore itemStore, IList<IDictionary<string, string>> relationItemsValues)
        {
            return GetTaskSingleRelatedItemIdentificator(itemStore, relationItemsValues)?.ItemGuid;
        }

        /// <summary>
        /// Relates the task to every listed item.
        /// </summary>
        public static void CreateTaskRelations(IItemStore itemStore, Guid taskGuid, Guid userGuid, IList<IDictionary<string, string>> relationItemsValues)
        {
            foreach (var values in relationItemsValues)
            {
                new UniqueRelation(taskGuid, new Guid(values["ItemID"]), Tables.Tasks, values["FolderName"], userGuid)
                    .SaveRelation(itemStore);
            }
        }
    }
}
