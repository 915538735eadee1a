/*
 * Loads toolbar button definitions from an embedded XML resource with XmlSerializer and keeps the
 * result in one static instance. While the XML is read, the DisplayName and ItemDisplayName
 * setters call TranslateResource, which reads the static assembly that GetInstance sets
 * beforehand. OnDeserialized then indexes the buttons by folder and builds the Main, GoTo and New
 * lookups that GetButton and IsAddNewAllowed read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Data;

namespace jalsaRen.Core
{
    [Serializable]
    public class AddinSettings
    {
        [NonSerialized]
        private static readonly object _settingsLock = new object();

        /// <summary>
        /// Maps folder name to button and is filled from Toolbar.ItemButtons; the three view caches
        /// below hold only buttons taken from here.
        /// </summary>
        private readonly Dictionary<string, ToolbarItemButton> buttonsCache = new Dictionary<string, ToolbarItemButton>();

        [NonSerialized]
        private static Assembly _assembly;

        private readonly Dictionary<string, ToolbarItemButton> mainViewCache = new Dictionary<string, ToolbarItemButton>();

        private readonly Dictionary<string, ToolbarItemButton> goToViewCache = new Dictionary<string, ToolbarItemButton>();

        private readonly Dictionary<string, ToolbarItemButton> newViewCache = new Dictionary<string, ToolbarItemButton>();

        [NonSerialized]
        private static AddinSettings _addinSettings;

        public Toolbar MainToolbar;

        /// <summary>
        /// Later calls return the cached instance and ignore their type argument, so only the first
        /// loading call decides which assembly translates display names.
        /// </summary>
        public static AddinSettings GetInstance(Type type = null)
        {
            if (_addinSettings != null)
            {
                return _addinSettings;
            }

            _assembly = type?.Assembly;

            var coreAssembly = typeof(SynchronizationSettings).Assembly;
            lock (_settingsLock)
            {
                // The resource comes from the assembly holding SynchronizationSettings, not from
                // the type passed in.
                using (var stream = coreAssembly.GetManifestResourceStream("jalsaRen.Core.ConfigurationFiles.Addin.xml"))
                {
                    return _addinSettings = LoadAddinSettings(stream, coreAssembly);
                }
            }
        }

        private static AddinSettings LoadAddinSettings(Stream stream, Assembly assembly)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AddinSettings));

            using (var reader = new XmlTextReader(stream))
            {
                var settings = (AddinSettings)serializer.Deserialize(reader);
                // XmlSerializer does not call this step by itself, so the caches are built here
                // right after reading.
                settings.OnDeserialized();
                return settings;
            }            
        }

        private void OnDeserialized()
        {
            // With no toolbar or no buttons the caches stay empty, so GetButton throws for every
            // folder and IsAddNewAllowed returns false.
            if (this.MainToolbar == null || this.MainToolbar.ItemButtons == null)
            {
                return;
            }

            foreach (var buttonItem in this.MainToolbar.ItemButtons)
            {
                // Two buttons with the same Folder make Add throw, and loading fails.
                this.buttonsCache.Add(buttonItem.Folder, buttonItem);
            }

            // Once ItemButtons is present, Main, GoTo and New must all be present too, since a
            // null array throws ArgumentNullException here.
            this.CreateButtonViewCache(this.MainToolbar.Main, this.mainViewCache);
            this.CreateButtonViewCache(this.MainToolbar.GoTo, this.goToViewCache);
            this.CreateButtonViewCache(this.MainToolbar.New, this.newViewCache);
        }

        private void CreateButtonViewCache(ButtonView[] view, Dictionary<string, ToolbarItemButton> cache)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            if (cache == null)
            {
                throw new ArgumentNullException("cache");
            }

            foreach (var folderName in view)
            {
                // View entries naming a folder with no button are skipped; the same folder listed
                // twice in one view throws on Add.
                if (this.buttonsCache.TryGetValue(folderName.Folder, out ToolbarItemButton button))
                {
                    cache.Add(folderName.Folder, button);
                }
            }
        }

        public ToolbarItemButton GetButton(string folderName)
        {
            if (!this.buttonsCache.TryGetValue(folderName, out ToolbarItemButton button))
            {
                throw new InvalidOperationException("Button for folder '" + folderName + "' not found");
            }

            return button;
        }

        public bool IsAddNewAllowed(string folderName)
        {
            // True only if the folder is in the New view and also has an ItemButtons entry, e.g. a
            // New entry "Tasks" with no matching button gives false.
            return this.newViewCache.ContainsKey(folderName);
        }

        private static string TranslateResource(string value)
        {
            if (_assembly == null)
            {
                return value;
            }

            // A null result means the value is not a resource reference, and it is returned as
            // given.
            string resourceName = SystemVariableTranslator.StringToVariable(value);
            if (resourceName != null)
            {
                return StaticCachedResourceStringManager.GetResourceString(_assembly, resourceName);
            }

            return value;
        }

        [Serializable]
        public class Toolbar
        {
            public ToolbarItemButton[] ItemButtons;
            public ButtonView[] Main;
            public ButtonView[] New;
            public ButtonView[] GoTo;
        }

        [Serializable]
        public class ToolbarItemButton
        {
            [NonSerialized]
            private string displayName;

            [NonSerialized]
            private string itemDisplayName;

            public string Folder;

            public string DisplayName 
            { 
                get
                {
                    return this.displayName;
                }

                set
                {
                    this.displayName = TranslateResource(value);
                }
            }

            public string ItemDisplayName 
            { 
                get
                {
                    return this.itemDisplayName;
                }

                set
                {
                    this.itemDisplayName = TranslateResource(value);
                }
            }
        }

        public class ButtonView
        {
            public string Folder;
            public bool BeginGroup;
        }
    }
}
