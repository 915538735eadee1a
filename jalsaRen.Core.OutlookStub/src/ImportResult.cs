/*
 * Import outcomes: two success values and five failure values, one of them generic.
 */
namespace jalsaRen.Core.OutlookStub
{
    public enum ImportResult
    {
        Success,
        Success_NoAction,
        Failed,
        Failed_PermissionForbiden,
        Failed_DuplicityFound,
        Failed_ItemAlreadyRemoved,
        Failed_PersonNotFound
    }
}
