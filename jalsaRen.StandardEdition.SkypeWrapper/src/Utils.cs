/*
 * Reads the SkypePath string from the current user's Skype Phone registry key, returning null when
 * the key or value is missing.
 */
namespace jalsaRen.StandardEdition.SkypeWrapper {
    using Microsoft.Win32;

    public class Utils {
        public static string SkypePath() {
            object skypePathValue = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Skype\\Phone", "SkypePath", null);
            if (skypePathValue == null) {
                return null;
            }
            return skypePathValue.ToString();
        }
    }
}
