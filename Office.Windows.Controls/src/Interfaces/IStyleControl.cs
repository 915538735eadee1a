/*
 * Declares one contract: a parameterless SetStyle method that implementing types provide.
 */
namespace Office.Windows.Controls.Interfaces
{
    public interface IStyleControl
    {
        void SetStyle();
    }
}
