/*
 * Treats both Success and Success_NoAction as a successful import, so callers need one check
 * instead of two.
 */
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.OutlookStub
{
    public static class Extensions
    {
        public static bool IsSuccessful(this ImportResult importResult)
        {
            return importResult == ImportResult.Success || importResult == ImportResult.Success_NoAction;
        }
    }
}
