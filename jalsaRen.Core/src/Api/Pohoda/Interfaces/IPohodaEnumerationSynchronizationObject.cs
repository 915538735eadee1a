/*
 * Shape for enumeration records: a string Id, a Code and a Name.
 */
namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    public interface IPohodaEnumerationSynchronizationObject
    {
        string Id { get; set; }
        string Code { get; set; }
        string Name { get; set; }
    }
}
