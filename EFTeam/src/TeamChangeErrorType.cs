/*
 * Error kinds for a team change; the one defined means a project manager already exists.
 */
namespace EFTeam
{
    public enum TeamChangeErrorType : int
    {
        AlreadyHasProjectManager = 0, 
    }
}
