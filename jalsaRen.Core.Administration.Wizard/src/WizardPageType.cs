namespace jalsaRen.Core.Administration.Wizard
{
    /// <summary>
    /// Types of wizard pages.
    /// </summary>
    public enum WizardPageType
    {
        /// <summary>
        /// Position of a page in the wizard, used to decide which navigation applies.
        /// </summary>
        FirstPage = 0,
        NormalPage = 1,
        LastPage = 2,
        /// <summary>
        /// A wizard made of one page is first and last at once.
        /// </summary>
        TheOnlyPage = 3
    }
}
