/*
 * Two setting names, Active as 0 and Filter as 1.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum SynchronizationObjectGlobalSettingNames
    {
        Active = 0,
        Filter = 1
    }
}
