/*
 * Sends named commands through an XPO ICommandChannel to register or unregister a common table
 * expression. The command strings are the method names themselves, and whatever handles the
 * channel receives exactly these strings.
 */
namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    public static class CteExtensions
    {
        public static void RegisterCte(this DevExpress.Xpo.Helpers.ICommandChannel channel, string cteName, string cteBody)
        {
            // Name and body are joined by one space into a single argument, e.g. "Recent" and "AS
            // (SELECT 1)" become "Recent AS (SELECT 1)".
            channel.Do(CommandRegisterCteName, cteName + ' ' + cteBody);
        }

        public static void UnregisterCte(this DevExpress.Xpo.Helpers.ICommandChannel channel, string cteName)
        {
            channel.Do(CommandUnregisterCteName, cteName);
        }

        /// <summary>
        /// nameof yields "RegisterCte", so renaming a method also changes the command string sent.
        /// </summary>
        public const string CommandRegisterCteName = nameof(RegisterCte);
        public const string CommandUnregisterCteName = nameof(UnregisterCte);
    }
}
