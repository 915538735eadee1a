namespace jalsaRen.Core.Administration.Wizard.Interfaces
{
    /// <summary>
    /// Workflows have a special workbench. Before final page, a changes are only virtual. 
    /// When leaving the last page, all changes are committed (to the database). 
    /// This interface is implemented by final page only (to provide availability in algorithm).
    /// </summary>
    public interface IFinalPage
    {
        /// <summary>
        /// Commit all changes to the database
        /// </summary>
        void CommitChanges();
    }
}
