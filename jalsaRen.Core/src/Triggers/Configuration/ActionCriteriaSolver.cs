/*
 * Decides whether an item satisfies the criteria of a trigger's action. Meets checks the item, the
 * definition and their folders, then CheckCriteria combines each criterion's result with the And
 * or Or operator, stopping at the first criterion that decides it. CheckCriterion compares one
 * field of the item with a criterion value that ActionHandler.GetParameterValue resolves against
 * the current item, user and item owner; for IsChanged it compares the item with its earlier
 * version instead. The folder's column names are fetched from the store once and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Triggers.Configuration
{
    public class ActionCriteriaSolver
    {
        private readonly string folderName;
        private readonly ILocalItemStore itemStore;
        private readonly UsersManager usersManager;
        /// <summary>
        /// Cached column names; null until FolderColumns is first read.
        /// </summary>
        private string[] folderColumns;

        public ActionCriteriaSolver(ILocalItemStore itemStore, string folderName)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            this.folderName = folderName;
            this.itemStore = itemStore;
            this.usersManager = new UsersManager(itemStore);
        }

        private string[] FolderColumns
        {
            get
            {
                if (folderColumns == null)
                {
                    folderColumns = itemStore.GetFields(folderName).Select(x => x.ColumnName).ToArray();
                }
                return folderColumns;
            }
        }

        /// <summary>
        /// oldItem only has to be given when a criterion uses IsChanged; otherwise it may stay
        /// null.
        /// </summary>
        public bool Meets(OutlookItem item, Guid currentUserGuid, TriggerDefinition triggerDefinition, OutlookItem oldItem = null)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (triggerDefinition == null)
            {
                throw new ArgumentNullException(nameof(triggerDefinition));
            }

            if (!OutlookItem.AreFoldersStructuralyIdentical(this.folderName, item.FolderName))
            {
                throw new ArgumentException("Item's folder '" + item.FolderName + "' is not compatible with '" + this.folderName + "'", nameof(item));
            }

            // A definition folder of "All" accepts items from any folder. Any other value must
            // equal the item's folder exactly, using case-sensitive string Equals.
            if (triggerDefinition.Folder != "All" && !item.FolderName.Equals(triggerDefinition.Folder))
            {
                throw new ArgumentException($"Unexpected folder '{item.FolderName}' for trigger '{triggerDefinition}'", "triggerDefinition.Folder");
            }

            return CheckCriteria(item, currentUserGuid, triggerDefinition.Action, oldItem);
        }

        private bool CheckCriteria(OutlookItem item, Guid currentUserGuid, Action action, OutlookItem oldItem)
        {
            if (action.Criteria.IsEmpty())
            {
                return true;
            }

            foreach (var criterion in action.Criteria)
            {
                var criterionEvaluatedTrue = CheckCriterion(criterion, item, currentUserGuid, action, oldItem);

                // The operator is checked for each criterion. Under And, results [true, false,
                // true] return false at the second criterion; under Or, [false, true] return true
                // at the second. An unknown operator throws at the first criterion.
                switch (action.Criteria.CriteriaOperator)
                {
                    case CriteriaOperatorType.And:
                        if (!criterionEvaluatedTrue)
                        {
                            return false;
                        }
                        break;
                    case CriteriaOperatorType.Or:
                        if (criterionEvaluatedTrue)
                        {
                            return true;
                        }
                        break;
                    default:
                        throw GetCriteriaOperatorEvaluationNotImplementedException(action);
                }
            }

            // Reached only when no criterion decided the result: under And every criterion was
            // true, and under Or every one was false.
            switch (action.Criteria.CriteriaOperator)
            {
                case CriteriaOperatorType.And:
                    return true;
                case CriteriaOperatorType.Or:
                    return false;
                default:
                    throw GetCriteriaOperatorEvaluationNotImplementedException(action);
            }
        }

        protected virtual bool CheckCriterion(ActionCriterion criterion, OutlookItem item, Guid currentUserGuid, Action action, OutlookItem oldItem)
        {
            // A criterion naming a column the folder lacks evaluates to false instead of throwing,
            // whatever its operator.
            if(!Array.Exists(FolderColumns, x => criterion.Name == x))
            {
                return false;
            }

            // Byte arrays become comma-separated decimal text, so {1, 2, 255} gives "1,2,255" and
            // can be compared as a string; other values go through Convert.ToString.
            string GetItemValue(OutlookItem i, string fieldName)
            {
                object value = i[fieldName];
                if (value is byte[])
                {
                    return string.Join(",", (byte[])value);
                }
                return Convert.ToString(value);
            }

            var itemValue = GetItemValue(item, criterion.Name);

            string criterionValue = null;
            if (criterion.Operator == Operator.IsChanged)
            {
                if (oldItem == null)
                {
                    throw new ArgumentNullException(nameof(oldItem), $"{nameof(oldItem)} cannot be null when IsChanged operator is used");
                }
                var oldItemValue = GetItemValue(oldItem, criterion.Name);
                // Only the textual forms are compared, so values that convert to the same string
                // count as unchanged.
                return itemValue != oldItemValue;
            }
            else
            {

                if (itemValue == null)
                {
                    return false;
                }

                // An empty criterion value is used as it stands, without building context items or
                // resolving anything.
                if (criterion.Value == string.Empty)
                {
                    criterionValue = string.Empty;
                }
                else
                {
                    Dictionary<string, OutlookItem> contextItems = GetContextItems(this.usersManager, item, currentUserGuid);
                    criterionValue = ActionHandler.GetParameterValue(criterion.Value, contextItems, itemStore);

                    // A value that resolves to nothing makes the criterion false and logs a
                    // warning, instead of comparing the field against empty text.
                    if (string.IsNullOrEmpty(criterionValue))
                    {
                        Logger.LogWarning($"Criterion value '{criterion.Value}' did not return any result, the action '{action}' won't be executed");
                        return false;
                    }
                }

                switch (criterion.Operator)
                {
                    // The resolved value is replaced by the text of the id
                    // ObjectTypeItem.ObjectTypeId returns for it, and that text is then compared
                    // exactly with the field.
                    case Operator.EqualsFolderName:
                        criterionValue = ObjectTypeItem.ObjectTypeId(itemStore, criterionValue).ToString();
                        return itemValue.Equals(criterionValue);
                    case Operator.Equals:
                        return itemValue.Equals(criterionValue);
                    case Operator.NotEquals:
                        return !itemValue.Equals(criterionValue);
                    case Operator.StartsWith:
                        // StartsWith and EndsWith with a single string argument use a
                        // culture-sensitive comparison, unlike the ordinal Equals above.
                        return itemValue.StartsWith(criterionValue);
                    case Operator.EndsWith:
                        return itemValue.EndsWith(criterionValue);
                    default:
                        throw new InvalidOperationException("'" + Enum.GetName(typeof(Operator), criterion.Operator) + "' is unsupported criteria operator");
                }
            }
        }

        private NotImplementedException GetCriteriaOperatorEvaluationNotImplementedException(Action action)
        {
            return new NotImplementedException(string.Format("{0} operator evaluation is not implemented", action.Criteria.CriteriaOperator));
        }

        public static Dictionary<string, OutlookItem> GetContextItems(UsersManager usersManager, OutlookItem currentItem, Guid currentUserGuid)
        { 
            return new Dictionary<string, OutlookItem>() {
                { "CURRENT_ITEM", currentItem },
                { "CURRENT_USER", usersManager.GetUser(currentUserGuid) },
                { "CURRENT_ITEM_OWNER", currentItem.GetGuid("OwnerGUID").Value == currentItem.ItemGuid ? currentItem : usersManager.GetUser(currentItem.GetGuid("OwnerGUID").Value) }
            };
        }
    }
}
