/*
 * Numeric codes for kinds of relation between items, such as grouping, meeting responses, carts,
 * projects, tasks and teams. Each member has an explicit value from 1 to 46 without gaps, so
 * reordering members does not renumber them.
 */
namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// No member has the value 0, so default(RelationType) matches no named code.
  /// </summary>
  public enum RelationType
  {
    GENERAL = 1,
    GROUP = 2,
    /// <summary>
    /// Codes 3 to 6 are the four meeting response states.
    /// </summary>
    MEETING_ACCEPTED = 3,
    MEETING_DECLINED = 4,
    MEETING_NONE = 5,
    MEETING_TENTATIVE = 6,
    BONUSPERSON = 7,
    BONUSPROJECT = 8,
    CART = 9,
    CONTACTPERSON = 10,
    CONTACT = 11,
    CUSTOMER = 12,
    COMPANY = 13,
    GOAL = 14,
    GOODSINCART = 15,
    GOODSINFO = 16,
    KNOWLEDGE = 17,
    MARKETING = 18,
    PAID_CART = 19,
    PERSON = 20,
    PHONELIST = 21,
    PROJECT = 22,
    PROJECT_ASSIGNMENT_PROJECT = 23,
    PROJECT_ASSIGNMENT_USER = 24,
    PROJECT_ORIGIN = 25,
    RATE = 26,
    SELF_RELATION = 27,
    OUTLOOKPROJECT = 28,
    SUPERIORGOOD = 29,
    SUPERIORPROJECT = 30,
    SUPERIORITEM = 31,
    SUPERVISOR = 32,
    SUPPLIER = 33,
    TASK = 34,
    TASKDELEGATOR = 35,
    TASKORIGIN = 36,
    TASKSOLVER = 37,
    TASKPARENT = 38,
    TASKTEAM = 39,
    TEAM = 40,
    TOPLEVELPROJECT = 41,
    TRAINING = 42,
    VACATION = 43,
    WORK_COMMITMENT = 44,
    CAPACITY_NOTE = 45,
    RELATION_TEAM_MEMBER_NONACTIVE = 46
  }
}
