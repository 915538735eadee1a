/*
 * Result states where Ok is 0 and the default, Error 1 and Warning 2.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum PohodaResultState
    {
        Ok = 0,
        Error = 1,
        Warning = 2
    }
}
