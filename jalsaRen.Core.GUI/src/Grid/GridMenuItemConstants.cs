/*
 * Holds the string keys that identify the data grid's context-menu items, one public const per
 * item. The keys cover relations, categories, conversions, e-mail, export and import, opening,
 * printing, sending, toggles and task follow-up. Most values are the field name with a MENU_ITEM_
 * prefix, but several are not, so match on the constant and never rebuild a key from the field
 * name. No two constants share a value. Because they are const, each value is copied into every
 * assembly that reads it at compile time, so a changed value only reaches callers once they are
 * rebuilt.
 */
using System.Linq;

namespace jalsaRen.Core.GUI.Grid
{
    /// <summary>
    /// Provides menu item constants.
    /// </summary>
    public static class GridMenuItemConstants
    {
        #region Constants

        public const string ACTIVE = "MENU_ITEM_ACTIVE";

        public const string ADD_EXISTING_RELATION = "MENU_ITEM_ADD_EXISTING_RELATION";

        public const string ADD_NEW_RELATION = "MENU_ITEM_ADD_NEW_RELATION";

        /// <summary>
        /// The value drops the underscore between BULK and PRINT, unlike the field name.
        /// </summary>
        public const string BULK_PRINT = "MENU_ITEM_BULKPRINT";

        //Catagories
        public const string CATEGORIES = "MENU_ITEM_CATEGORIES";

        public const string ADD_NEW_CATEGORY = "MENU_ITEM_ADD_NEW_CATEGORY";

        public const string MANAGE_CATEGORIES = "MENU_ITEM_MANAGE_CATEGORIES";

        public const string CONVERT_CALENDAR = "MENU_ITEM_CONVERT_CALENDAR";

        public const string CONVERT_CALENDAR_TO_JOURNAL = "MENU_ITEM_CONVERT_CALENDAR_TO_JOURNAL";

        public const string CONVERT_TO_PROJECT = "MENU_ITEM_CONVERT_TO_PROJECT";

        public const string CONVERT_TO_WORKREPORT = "MENU_ITEM_CONVERT_TO_WORKREPORT";

        public const string DUPLICATE_RECORD = "MENU_ITEM_DUPLICATE_RECORD";

        public const string COPY_AND_MERGE_RECORDS = "MENU_ITEM_COPY_AND_MERGE_RECORDS";

        public const string EMAIL_REPLY = "MENU_ITEM_EMAIL_REPLY";

        public const string EMAIL_REPLY_TO_ALL = "MENU_ITEM_EMAIL_REPLY_TO_ALL";

        public const string EMAIL_FORWARD = "MENU_ITEM_EMAIL_FORWARD";

        public const string EXPORT_IMPORT_TEMPLATE = "MENU_ITEM_EXPORT_IMPORT_TEMPLATE";

        public const string EXPORT = "MENU_ITEM_EXPORT";

        public const string EXPORT_TO_WORD = "MENU_ITEM_EXPORT_TO_WORD";

        /// <summary>
        /// Differs from EXPORT_TO_WORD only by the _SUBMENU suffix, so the two keys are easy to
        /// confuse when matching.
        /// </summary>
        public const string EXPORT_TO_WORD_SUBMENU = "MENU_ITEM_EXPORT_TO_WORD_SUBMENU";

        public const string EXPORT_XLS = "MENU_ITEM_EXPORT_XLS";

        public const string EXPORT_XML = "MENU_ITEM_EXPORT_XML";

        public const string EXTENDED_NEW = "MENU_ITEM_EXTENDED_NEW";

        public const string EXTENDED_NEW_CALENDAR = "MENU_ITEM_EXTENDED_NEW_CALENDAR";

        public const string EXTENDED_NEW_EMAILS = "MENU_ITEM_EXTENDED_NEW_EMAILS";

        public const string EXTENDED_NEW_JOURNAL = "MENU_ITEM_EXTENDED_NEW_JOURNAL";

        public const string EXTENDED_NEW_LEADS = "MENU_ITEM_EXTENDED_NEW_LEADS";

        public const string EXTENDED_NEW_PROJECTS = "MENU_ITEM_EXTENDED_NEW_PROJECTS";

        public const string EXTENDED_NEW_TASKS = "MENU_ITEM_EXTENDED_NEW_TASKS";

        public const string IMPORT = "MENU_ITEM_IMPORT";

        public const string IMPORT_FROM_EXCEL = "MENU_ITEM_IMPORT_FROM_EXCEL";

        public const string IMPORT_TO_OUTLOOK = "MENU_ITEM_IMPORT_TO_OUTLOOK";

        /// <summary>
        /// A separate key from FOLLOW_UP_MARK_COMPLETE in the follow-up group, although both names
        /// speak of completing.
        /// </summary>
        public const string MARK_TASK_AS_COMPLETED = "MENU_ITEM_MARK_TASK_AS_COMPLETED";

        public const string OPEN = "MENU_ITEM_OPEN";

        public const string OPEN_IN_JALSAREN = "MENU_ITEM_OPEN_IN_JALSAREN";

        public const string OPEN_PROJECT = "MENU_ITEM_OPEN_PROJECT";

        public const string OPEN_SYNCHRONIZED_ITEM_IN_OUTLOOK = "MENU_ITEM_OPEN_SYNCHRONIZED_ITEM_IN_OUTLOOK";

        public const string PRINT = "MENU_ITEM_PRINT";

        public const string PRINT_ENVELOPES = "MENU_ITEM_PRINT_ENVELOPES";

        public const string PRINT_LABELS = "MENU_ITEM_PRINT_LABELS";

        /// <summary>
        /// Removes items from current relation
        /// </summary>
        public const string REMOVE = "MENU_ITEM_REMOVE";

        /// <summary>
        /// A separate key from REMOVE, which is documented as removing items from the current
        /// relation.
        /// </summary>
        public const string DELETE = "MENU_ITEM_DELETE";

        public const string REPORTS = "MENU_ITEM_REPORTS";

        /// <summary>
        /// The value uses the shorter MENU_ prefix with no ITEM_ part.
        /// </summary>
        public const string REFRESH = "MENU_REFRESH";

        /// <summary>
        /// The value runs SAVETODISC together with no underscores.
        /// </summary>
        public const string SAVE_TO_DISC = "MENU_ITEM_SAVETODISC";

        public const string SET_INDIVIDUAL_DISCOUNT = "MENU_ITEM_SET_INDIVIDUAL_DISCOUNT";

        public const string SEND_CALENDAR_INVITATION = "MENU_ITEM_SEND_CALENDAR_INVITATION";

        public const string SEND_BY_MAIL = "MENU_ITEM_SENDBYMAIL";

        /// <summary>
        /// The value is MENU_ITEM_SENDMAIL, which is distinct from SEND_BY_MAIL's
        /// MENU_ITEM_SENDBYMAIL.
        /// </summary>
        public const string SEND_MAIL = "MENU_ITEM_SENDMAIL";

        public const string SEND_AS_PDF = "MENU_ITEM_SEND_AS_PDF";

        /// <summary>
        /// Pairs with SEND_AS_PDF the same way EXPORT_TO_WORD_SUBMENU pairs with EXPORT_TO_WORD.
        /// </summary>
        public const string SEND_AS_PDF_SUBMENU = "MENU_ITEM_SEND_AS_PDF_SUBMENU";

        public const string SHOW_EMAIL_CAMPAIGN_STATISTICS = "MENU_ITEM_SHOW_EMAIL_CAMPAIGN_STATISTICS";

        public const string SYNC_WITH_OUTLOOK = "MENU_ITEM_SYNC_WITH_OUTLOOK";

        /// <summary>
        /// Both toggle keys start with MENU_TOGGLE_ rather than MENU_ITEM_.
        /// </summary>
        public const string TOGGLE_ITEMS_OFFLINE_STATE = "MENU_TOGGLE_ITEMS_OFFLINE_STATE";

        public const string TOGGLE_ITEMS_GDPR_RELEVANT = "MENU_TOGGLE_ITEMS_GDPR_RELEVANT";

        //For TASK only
        public const string FOLLOW_UP = "MENU_ITEM_FOLLOW_UP";
        /// <summary>
        /// Every follow-up key is the FOLLOW_UP value plus an underscore and a suffix.
        /// </summary>
        public const string FOLLOW_UP_TODAY = "MENU_ITEM_FOLLOW_UP_TODAY";
        public const string FOLLOW_UP_TOMORROW = "MENU_ITEM_FOLLOW_UP_TOMORROW";
        public const string FOLLOW_UP_THIS_WEEK = "MENU_ITEM_FOLLOW_UP_THIS_WEEK";
        public const string FOLLOW_UP_NEXT_WEEK = "MENU_ITEM_FOLLOW_UP_NEXT_WEEK";
        public const string FOLLOW_UP_NO_DATE = "MENU_ITEM_FOLLOW_UP_NO_DATE";
        public const string FOLLOW_UP_CUSTOM = "MENU_ITEM_FOLLOW_UP_CUSTOM";
        public const string FOLLOW_UP_ADD_REMINDER = "MENU_ITEM_FOLLOW_UP_ADD_REMINDER";
        public const string FOLLOW_UP_MARK_COMPLETE = "MENU_ITEM_FOLLOW_UP_MARK_COMPLETE";
        #endregion
    }
}
