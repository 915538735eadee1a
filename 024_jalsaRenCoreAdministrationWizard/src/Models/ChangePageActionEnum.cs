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
        Create,
        Extend,
        Cancel,
        Permissions
    }
}
