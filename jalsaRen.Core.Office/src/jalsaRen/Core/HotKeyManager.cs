/*
 * Registers system-wide hot keys for one window handle through APIWrapper and unregisters them on
 * disposal. Hot key ids come from a static counter shared by every instance: each registration
 * takes the next id, and disposal unregisters ids from the counter down to 1 against its own
 * handle, then resets the counter to zero. GetKeyParameters turns a hot key window message back
 * into a modifier and key pair in a hashtable.
 */
namespace jalsaRen.Core
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// Class for hotkeys management
    /// </summary>
    public class HotKeyManager : DisposableObject
    {
        private IntPtr windowHandle;
      
        // variable for global hotkeys
        private static Int32 _lastGlobalKeyId = 0;

        public HotKeyManager(IntPtr windowHandle)
        {
            this.windowHandle = windowHandle;
        }

        #region IDisposable members

        /// <summary>
        /// Hot keys are unregistered whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            UnregisterAllHotKeys();
        }

        #endregion // IDisposable members

        #region Public accessors

        /// <summary>
        /// Register the hot key if possible.
        /// </summary>
        /// <param name="modifier">Modify key</param>
        /// <param name="key">Main key</param>
        public void RegisterHotKey(APIWrapper.ModifierKeys modifier, Keys key)
        {
            // With the setting on, nothing is registered and the id counter does not move.
            if (ApplicationSettings.DisableGlobalHotkeys)
            {
                return;
            }

            try
            {
                // The id is consumed even if registration then fails, so later ids never reuse it.
                _lastGlobalKeyId++;
                if (!APIWrapper.RegisterHotKey(windowHandle, _lastGlobalKeyId, (UInt32)modifier, (UInt32)key))
                {
                    Logger.LogWarning(string.Format("Couldn't register the hot key {0}, error code is {1}", key, APIWrapper.GetLastError()));
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Unable to register global hotkeys", e);
                // global hot key was not registered.
            }
        }

        #endregion // Public accessors

        #region Private methods
        private void UnregisterAllHotKeys()
        {
            try
            {
                // Walks every id from the latest down to 1, including ids whose registration
                // failed.
                for (Int32 i = _lastGlobalKeyId; i > 0; i--)
                {
                    APIWrapper.UnregisterHotKey(this.windowHandle, i);
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No user32 here (as under Mono): RegisterHotKey failed the same way, so no hot key is registered.
            }
            // The counter is reset even when the unregister calls threw, so the next registration
            // starts again at id 1.
            _lastGlobalKeyId = 0;
        }

        public static System.Collections.Hashtable GetKeyParameters(Message message)
        {
            // The low word of LParam holds the modifier flags and the high word the key code; for
            // LParam 0x00410002 the modifier is 2 and the key is 0x41, which is Keys.A.
            APIWrapper.ModifierKeys modifier = (APIWrapper.ModifierKeys)((int)message.LParam & 0xFFFF);
            Keys key = (Keys)(((int)message.LParam >> 16) & 0xFFFF);
            Hashtable parameters = new Hashtable();

            parameters.Add("HotKey", key);
            parameters.Add("HotKeyModificator", modifier);

            return parameters;
        }

        #endregion // Private methods
    }
}
