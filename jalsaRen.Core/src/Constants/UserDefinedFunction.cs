namespace jalsaRen.Core.Constants
{
    /// <summary>
    /// Names of the database's user defined functions.
    /// </summary>
    public static class UserDefinedFunction
    {
        public const string GetWorkflowStateGuid = "GetWorkflowStateGuid";
    }
}
