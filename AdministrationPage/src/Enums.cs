/*
 * Integer-backed enums; in UpdateState, Disabled is -1, so Released, InTesting and Installed
 * follow as 0, 1 and 2.
 */
namespace AdministrationPage
{
    public enum ReleaseType : int
    {
        jalsaRen = 0,
        WebService = 1
    }

    public enum LicenceType : int
    {
        ServerLicence = 0,
        ClientLicence = 1
    }

    public enum UpdateState : int
    {
        Disabled = -1,
        Released,
        InTesting,                
        Installed
    }
}
