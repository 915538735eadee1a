namespace jalsaRen.Core.Administration.AdministrationPage.Helpers
{
    /// <summary>
    /// Values of the rule columns (View, Edit, Create, Delete, Export, History) of a module
    /// permission, as read by PermissionsManager.GetModulePermissionRule.
    /// </summary>
    internal static class ItemPermissions
    {
        public const string NONE = "NONE";
        public const string ALL = "ALL";
    }
}
