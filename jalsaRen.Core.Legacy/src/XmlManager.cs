/*
 * Lazily loads and keeps the synchronization settings and the add-in settings. Each property makes
 * a quick unlocked null check and then checks again under one lock that both properties share, so
 * concurrent first reads do not load twice.
 */
using System;
using jalsaRen.Core;

namespace jalsaRen.Core
{
    public static class XmlManager
    {
        private static readonly object _syncLock = new Object();

        private static SynchronizationSettings _synchronizationSettingsXml;
        private static AddinSettings AddinSettingsXml;
   
        public static SynchronizationSettings SynchronizationSettings
        {
            get
            {
                if (_synchronizationSettingsXml != null)
                {
                    return _synchronizationSettingsXml;
                }

                lock (_syncLock)
                {
                    if (_synchronizationSettingsXml == null)
                    {
                        _synchronizationSettingsXml = jalsaRen.Core.SynchronizationSettings.LoadSynchronizationSettings();
                    }

                    return _synchronizationSettingsXml;
                }
            }
        }

        public static AddinSettings AddinSettings
        {
            get
            {
                if (AddinSettingsXml != null)
                {
                    return AddinSettingsXml;
                }

                lock (_syncLock)
                {
                    if (AddinSettingsXml == null)
                    {
                        // With a null type no translation assembly is set, so display names keep
                        // their XML text unless GetInstance was already called with a type.
                        AddinSettingsXml = jalsaRen.Core.AddinSettings.GetInstance(null);
                    }

                    return AddinSettingsXml;
                }
            }
        }
    }
}
