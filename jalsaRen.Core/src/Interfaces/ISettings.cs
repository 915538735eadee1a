/*
 * Named settings store; values can be encrypted on write and decrypted on read.
 */
namespace jalsaRen.Core.Interfaces
{
  public interface ISettings
  {
    object GetSetting(string name, object defaultValue, bool decrypt = false);

    bool SetSetting(string name, object value, bool encrypt = false);
  }
}
