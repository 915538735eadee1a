using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Constants
{
    /// <summary>
    /// Relation type names, and their two-way mapping to numeric ids, with custom-field relations
    /// using negative ids.
    /// </summary>
    public static class RelationTypes
    {
        /// <summary>
        /// Bonus Person/Group - Bonus
        /// </summary>
        public const string BONUSPERSON = "BONUSPERSON";

        /// <summary>
        /// Bonus Project - Bonus
        /// </summary>
        public const string BONUSPROJECT = "BONUSPROJECT";

        /// <summary>
        /// Cart - Project
        /// </summary>
        public const string CART = "CART";

        /// <summary>
        /// Person (in family of user) - Contact
        /// </summary>
        public const string CONTACTPERSON = "CONTACTPERSON";

        public const string CONTACT = "CONTACT";

        /// <summary>
        /// Owning company - Contact - Project
        /// </summary>
        public const string CUSTOMER = "CUSTOMER";

        /// <summary>
        /// Member (of user or contact) - Company
        /// </summary>
        public const string COMPANY = "COMPANY";

        /// <summary>
        /// Working goal - People - User
        /// </summary>
        public const string GOAL = "GOAL";

        public const string GENERAL = "GENERAL";

        /// <summary>
        /// Item - Product in Cart
        /// </summary>
        public const string GOODSINCART = "GOODSINCART";

        public const string GOODSINFO = "GOODSINFO";

        /// <summary>
        /// Member (group of users) - Group (of users) relation
        /// </summary>
        public const string GROUP = "GROUP";

        public const string KNOWLEDGE = "KNOWLEDGE";
        public const string MARKETING = "MARKETING";
        public const string MEETING_ACCEPTED = "MEETING_ACCEPTED";
        public const string MEETING_DECLINED = "MEETING_DECLINED";
        public const string MEETING_NONE = "MEETING_NONE";
        public const string MEETING_TENTATIVE = "MEETING_TENTATIVE";

        /// <summary>
        /// Paid Cart - Project
        /// </summary>
        public const string PAID_CART = "PAID_CART";

        /// <summary>
        /// Member of invited users - Project
        /// </summary>
        public const string PERSON = "PERSON";

        /// <summary>
        /// List Email - Phone list
        /// </summary>
        public const string PHONELIST = "PHONELIST";

        /// <summary>
        /// Item is used by project - Item (company, contact, lead, ...)
        /// </summary>
        public const string PROJECT = "PROJECT";

        /// <summary>
        /// Project assignment - project
        /// </summary>
        public const string PROJECT_ASSIGNMENT_PROJECT = "PROJECT_ASSIGNMENT_PROJECT";

        /// <summary>
        /// Project assignment - user
        /// </summary>
        public const string PROJECT_ASSIGNMENT_USER = "PROJECT_ASSIGNMENT_USER";

        public const string PROJECT_ORIGIN = "PROJECT_ORIGIN";

        /// <summary>
        /// Rate - Project/Task/Lead/Goal
        /// </summary>
        public const string RATE = "RATE";

        /// <summary>
        /// Self-relation of an item.
        /// </summary>
        public const string SELF_RELATION = "SELF_RELATION";

        /// <summary>
        /// Item (task) used by project - Task
        /// </summary>
        public const string OUTLOOKPROJECT = "OUTLOOKPROJECT";

        /// <summary>
        /// Lead, group of goods - Good
        /// </summary>
        public const string SUPERIORGOOD = "SUPERIORGOOD";

        /// <summary>
        /// Subproject - Project
        /// </summary>
        public const string SUPERIORPROJECT = "SUPERIORPROJECT";

        /// <summary>
        /// Superior item - some item
        /// </summary>
        public const string SUPERIORITEM = "SUPERIORITEM";

        /// <summary>
        /// Job manager responsible - Contact
        /// </summary>
        public const string SUPERVISOR = "SUPERVISOR";

        /// <summary>
        /// Directional relation - Goods - Item (company)
        /// </summary>
        public const string SUPPLIER = "SUPPLIER";

        public const string TASK = "TASK";
        public const string TASKDELEGATOR = "TASKDELEGATOR";
        public const string TASKORIGIN = "TASKORIGIN";
        public const string TASKSOLVER = "TASKSOLVER";

        /// <summary>
        /// Subtask - Task - item
        /// </summary>
        public const string TASKPARENT = "TASKPARENT";

        /// <summary>
        /// Owner of task is a team 
        /// Used in project for example.
        /// </summary>
        public const string TASKTEAM = "TASKTEAM";

        public const string TEAM = "TEAM";

        /// <summary>
        /// Project - item which contatains another project
        /// </summary>
        public const string TOPLEVELPROJECT = "TOPLEVELPROJECT";

        /// <summary>
        /// Training - Item
        /// </summary>
        public const string TRAINING = "TRAINING";

        public const string VACATION = "VACATION";

        /// <summary>
        /// Work commitment - people - project
        /// </summary>
        public const string WORK_COMMITMENT = "WORK_COMMITMENT";

        // The same relation types under the names that the GUI, import and form code use.
        public const string General = GENERAL;
        public const string Company = COMPANY;
        public const string Contact = CONTACT;
        public const string ContactPerson = CONTACTPERSON;
        public const string Customer = CUSTOMER;
        public const string TaskParent = TASKPARENT;
        public const string SuperiorItem = SUPERIORITEM;
        public const string OutlookProject = OUTLOOKPROJECT;
        /// <summary>
        /// Item - category (group) it is sorted into.
        /// </summary>
        public const string Categorized = GROUP;

        /// <summary>
        /// Filled once from the RelationType enum names, so every string constant here needs a
        /// matching enum member to get an id.
        /// </summary>
        private static readonly Dictionary<string, int> _relationTypeToIdDictionary;

        static RelationTypes()
        {
            var relationTypeEnumValues = Enum.GetValues(typeof (RelationType));
            _relationTypeToIdDictionary = new Dictionary<string, int>(relationTypeEnumValues.Length);
            foreach (RelationType relationTypeEnumItem in relationTypeEnumValues)
            {
                // Add throws if two enum members share a name, so the static constructor fails
                // when that happens.
                _relationTypeToIdDictionary.Add(relationTypeEnumItem.ToString(), (int)relationTypeEnumItem);
            }
        }

        /// <summary>
        /// Throws if the name is null or empty, and also throws when the name is neither an enum
        /// name nor a custom-field relation.
        /// </summary>
        public static int GetRelationTypeId(string relationType)
        {
            if (string.IsNullOrEmpty(relationType)) throw new ArgumentNullException("relationType");
            int result;
            if (!TryGetRelationTypeId(relationType, out result))
            {
                throw new InvalidOperationException("Unable to get relation type ID for '" + relationType + "'");
            }
            return result;
        }

        public static bool TryGetRelationTypeId(string relationType, out int relationTypeId)
        {
            if (string.IsNullOrEmpty(relationType))
            {
                relationTypeId = 0;
                return false;
            }
            
            if (_relationTypeToIdDictionary.TryGetValue(relationType, out relationTypeId))
            {
                return true;
            }
            
            // Custom-field relation names map to negative ids so they never collide with enum ids.
            if (AdditionalFieldsManager.IsAdditionalFieldRelationType(relationType))
            {
                // Drops a three-character prefix and negates the number, e.g. "AF_12" gives -12.
                relationTypeId = (int.Parse(relationType.Substring(3)) * (-1));
                return true;
            }

            return false;
        }

        public static string GetRelationType(int relationTypeId)
        {
            // A negative id is turned back into a custom-field name, e.g. -12 gives "AF_12", the
            // reverse of TryGetRelationTypeId.
            if (relationTypeId < 0)
            {
                return "AF_" + (relationTypeId*(-1));
            }
            // Zero and positive ids must be defined RelationType values; any other id throws.
            if (!Enum.IsDefined(typeof(RelationType), relationTypeId))
            {
                throw new ArgumentOutOfRangeException("relationTypeId",
                    string.Format("Relation type id '{0}' is not defined.", relationTypeId));
            }
            return ((RelationType)relationTypeId).ToString();
        }
    }
}
