namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Module interface
    /// </summary>
    public interface IAdministrationModule
    {
        /// <summary>
        /// Gets user interface
        /// </summary>
        IAdministrationInterface AdministrationInterface { get; }

        /// <summary>
        /// Gets administration module page types
        /// </summary>
        AdministrationPageBase[] Pages { get; }

        /// <summary>
        /// Gets administration module page type
        /// </summary>
        PageTypes PageType { get; }

        /// <summary>
        /// Gets module caption
        /// </summary>
        string Caption { get; }
    }
}
