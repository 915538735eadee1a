/*
 * String constants naming the action parameters for category operations.
 */
namespace jalsaRen.Core.Office
{
    public static class ActionParameterNames
    {
        public static string CategoryGuid = "CategoryGuid";
        public static string RemoveCategory = "RemoveCategory";
    }
}
