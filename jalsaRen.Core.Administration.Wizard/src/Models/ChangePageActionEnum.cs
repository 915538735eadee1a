namespace jalsaRen.Core.Administration.Wizard.Models
{
    public enum ChangePageActionEnum
    {
        /// <summary>
        /// What the user chose to do next in the wizard; Unknown means no choice was made.
        /// </summary>
        CreateNewFlow,
        ModifyExisting,
        DeleteExisting,
        ModifyList,
        ModifyAdditionalProperties,
        Unknown,
        Cancel,
        Permissions,
        // The parent page's names for a new flow and for an existing one chosen to be modified.
        Create = CreateNewFlow,
        Extend = ModifyExisting
    }
}
