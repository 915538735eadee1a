/*
 * Maps a MessageBoxIcon to an Icon. It first picks the matching SystemIcons icon, then on Windows
 * 6.x and later tries to swap in the shell stock icon for the same meaning. Stock icons come from
 * SHGetStockIconInfo through APIWrapper and are cached per id for the life of the process. Any
 * failure in the stock path is logged, and the SystemIcons icon is returned instead.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common
{
    public class SystemIconsHelper
    {
        #region Constants

        /// <summary>
        /// Shared by all threads. The same Icon instance is handed to every caller asking for a
        /// given stock id.
        /// </summary>
        private static readonly ConcurrentDictionary<APIWrapper.StockIconId, Icon> _iconsCache =
            new ConcurrentDictionary<APIWrapper.StockIconId, Icon>();

        #endregion

        #region Public methods
        /// <summary>
        /// Major version 6 and above is treated as having stock icons; for example, 5.1 returns
        /// false.
        /// </summary>
        private static bool IsVistaOrLater
        {
            get
            {
                int major = Environment.OSVersion.Version.Major;

                return major >= 6;
            }
        }

        public static Icon GetSystemIcon(MessageBoxIcon messageBoxIcon)
        {
            // After this check, every defined value reaches one of the five cases below. Error and
            // Stop share Hand's value, Warning shares Exclamation's, and Information shares
            // Asterisk's.
            if (!Enum.IsDefined(typeof(MessageBoxIcon), messageBoxIcon))
                throw new InvalidEnumArgumentException("messageBoxIcon", (int)messageBoxIcon, typeof(DialogResult));

            Icon result = GetAssociatedSystemIcon(messageBoxIcon);

            // On older systems the SystemIcons icon is returned directly. For None that is null.
            if (!IsVistaOrLater) return result;

            // An HRESULT failure in LoadStockIcon ends up here and falls back to result.
            try {
                return GetWindows8AssociatedIcon(result);
            } catch (Exception exception) {
                Logger.LogError("Could not obtain system icon.", exception);
            }

            return result;
        }

        #endregion

        #region Private methods

        private static Icon GetAssociatedSystemIcon(MessageBoxIcon icon)
        {
            Icon systemIcon;

            switch (icon) {
                case MessageBoxIcon.None:
                    systemIcon = null;
                    break;
                 case MessageBoxIcon.Hand:
                    systemIcon = SystemIcons.Error;
                    break;
                case MessageBoxIcon.Exclamation:
                    systemIcon = SystemIcons.Exclamation;
                    break;
                case MessageBoxIcon.Asterisk:
                    systemIcon = SystemIcons.Information;
                    break;
                case MessageBoxIcon.Question:
                    systemIcon = SystemIcons.Question;
                    break;
                default:
                    throw new ArgumentException("icon");
            }

            return systemIcon;
        }

        private static Icon GetWindows8AssociatedIcon(Icon systemIcon)
        {
            APIWrapper.StockIconId stockIconId = GetStockIconId(systemIcon);
            // An icon matching no known SystemIcons value yields id 0 and a null return. For
            // example, None gives a null systemIcon, no Equals match, and so null.
            if (stockIconId == 0)
                return null;

            return GetStockIcon(stockIconId);
        }

        private static Icon GetStockIcon(APIWrapper.StockIconId iconId)
        {
            return _iconsCache.GetOrAdd(iconId, LoadStockIcon);
        }

        private static APIWrapper.StockIconId GetStockIconId(Icon systemIcon)
        {
            // The checks run in order and the first match wins. Error and Hand, Asterisk and
            // Information, and Exclamation and Warning each map to the same stock id.
            if (Equals(systemIcon, SystemIcons.Application))
                return APIWrapper.StockIconId.Application;

            if (Equals(systemIcon, SystemIcons.Asterisk))
                return APIWrapper.StockIconId.Info;

            if (Equals(systemIcon, SystemIcons.Error))
                return APIWrapper.StockIconId.Error;

            if (Equals(systemIcon, SystemIcons.Exclamation))
                return APIWrapper.StockIconId.Warning;

            if (Equals(systemIcon, SystemIcons.Hand))
                return APIWrapper.StockIconId.Error;

            if (Equals(systemIcon, SystemIcons.Information))
                return APIWrapper.StockIconId.Info;

            if (Equals(systemIcon, SystemIcons.Question))
                return APIWrapper.StockIconId.Help;

            if (Equals(systemIcon, SystemIcons.Warning))
                return APIWrapper.StockIconId.Warning;

            if (Equals(systemIcon, SystemIcons.WinLogo))
                return APIWrapper.StockIconId.Application;

            return 0;
        }

        [SecuritySafeCritical]
        private static Icon LoadStockIcon(APIWrapper.StockIconId iconId)
        {
            // cbSize must hold the struct size before the call, or the shell rejects the
            // structure.
            var iconInfo = new APIWrapper.SHSTOCKICONINFO { cbSize = Marshal.SizeOf(typeof(APIWrapper.SHSTOCKICONINFO)) };
            const APIWrapper.SHGSI parameters = APIWrapper.SHGSI.Icon |
                                                APIWrapper.SHGSI.LargeIcon;

            // A failing HRESULT is turned into an exception here. GetSystemIcon catches it and
            // logs it.
            Marshal.ThrowExceptionForHR(APIWrapper.SHGetStockIconInfo(iconId, parameters, ref iconInfo));

            Icon systemIcon = null;
            if (iconInfo.hIcon != IntPtr.Zero)
            {
                // The clone is kept so the returned Icon does not depend on the native handle,
                // which DestroyIcon releases straight away.
                systemIcon = Icon.FromHandle(iconInfo.hIcon).Clone() as Icon;
                APIWrapper.DestroyIcon(iconInfo.hIcon);
            }

            return systemIcon;
        }
        #endregion
    }
}
