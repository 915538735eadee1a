/*
 * Contract for payloads that flatten themselves into string records.
 */
namespace jalsaRen.ServerUpdaterShared.LogResulting
{
    public interface IMessageData
    {
        string[] Serialize();
    }
}
