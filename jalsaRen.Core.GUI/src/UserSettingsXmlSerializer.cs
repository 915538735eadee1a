using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraBars;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// XML layout serializer which works over <see cref="UserSettings"/> object
    /// </summary>
    public class UserSettingsXmlSerializer : XmlXtraSerializer
    {
        /// <summary>
        /// The user settings provider
        /// </summary>
        private readonly UserSettings userSettingsProvider;

        /// <summary>
        /// The grid view
        /// </summary>
        private readonly GridViewBase gridView;

        /// <summary>
        /// The isShared
        /// </summary>
        private readonly bool isShared;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSettingsXmlSerializer"/> class.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        /// <param name="userSettingsProvider">The user settings provider.</param>
        /// <exception cref="System.ArgumentNullException">
        /// gridView
        /// or
        /// userSettingsProvider
        /// </exception>
        public UserSettingsXmlSerializer(GridViewBase gridView, UserSettings userSettingsProvider, bool isShared)
        {
            // Both dependencies are required. The layout helpers and the settings store are used
            // on every serialize and deserialize call.
            if (gridView == null)
            {
                throw new ArgumentNullException("gridView");
            }

            if (userSettingsProvider == null)
            {
                throw new ArgumentNullException("userSettingsProvider");
            }

            this.gridView = gridView;
            this.userSettingsProvider = userSettingsProvider;
            this.isShared = isShared;
        }

        /// <summary>
        /// Creates serializer helper
        /// </summary>
        /// <param name="rootObj">The root object.</param>
        /// <param name="useRootObj">if set to <c>true</c> use root object.</param>
        /// <returns>
        /// Helper instance
        /// </returns>
        protected override DevExpress.Utils.Serializing.Helpers.SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj)
        {
            if (!useRootObj)
            {
                // Both branches bind the helper to this grid view, so layout properties resolve
                // against it rather than a generic object.
                return new LayoutSerializeHelper(gridView);
            }

            return new LayoutSerializeHelper(gridView, rootObj);
        }

        /// <summary>
        /// Creates deserialize helper
        /// </summary>
        /// <param name="rootObj">The root object.</param>
        /// <param name="useRootObj">if set to <c>true</c> use root object.</param>
        /// <returns>
        /// Helper instance
        /// </returns>
        protected override DevExpress.Utils.Serializing.Helpers.DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj)
        {
            if (!useRootObj)
            {
                return new UserSettingsLayoutDeserializeHelper(gridView);
            }

            return new UserSettingsLayoutDeserializeHelper(gridView, rootObj);
        }

        /// <summary>
        /// Deserializes the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="appName">Application name</param>
        /// <param name="objects">Objects</param>
        /// <returns>
        /// Collection with deserialized data
        /// </returns>
        protected override IXtraPropertyCollection Deserialize(string path, string appName, IList objects)
        {
            // The layout is read from the per-user settings under the LayoutDefinition key, not
            // from a file, and the path is used as the setting name.
            string serializedLayout = this.userSettingsProvider.GetSetting("LayoutDefinition", path, null);

            if (string.IsNullOrEmpty(serializedLayout))
            {
                // A missing or empty stored layout is an error here, not an empty layout, so
                // callers must check that a layout exists before restoring.
                throw new InvalidOperationException("Layout definition on path '" + path + "' not found");
            }

            // The text is encoded as UTF-8, which must match the encoding SerializeCore wrote when
            // the layout was saved.
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(serializedLayout)))
            {
                return DeserializeCore(ms, appName, objects);
            }
        }

        /// <summary>
        /// Deserializes the object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="store">The store.</param>
        /// <param name="options">Options</param>
        protected override void DeserializeObject(object obj, IXtraPropertyCollection store, OptionsLayoutBase options)
        {
            // The indexer is applied to store without a null check, while the GroupSummary lookup
            // below uses ?.; a null store throws here first.
            var frInfo = store["FormatRules"];
            if (frInfo != null)
            {
                // DevExpress format rules deserialization does not work well with localized xml serialization (probably it tries to parse value in InvariantCulture). This is a workaround.
                LayoutDeserializeHelper.FixFormatRules(frInfo);
            }

            var fGroupSummaryInfo = store?["GroupSummary"];
            if (fGroupSummaryInfo != null)
            {
                // DevExpress summary deserialization does not work well with localized xml serialization (probably it tries to parse value in InvariantCulture). This is a workaround.
                LayoutDeserializeHelper.FixGroupSummary(fGroupSummaryInfo, this.gridView);
            }

            // The patches are applied before the base call because the base call consumes the
            // property collection.
            base.DeserializeObject(obj, store, options);
        }

        /// <summary>
        /// Serializes the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="props">Properties props.</param>
        /// <param name="appName">Application name</param>
        /// <returns>
        ///   <c>true</c> if serialized; otherwise <c>false</c>
        /// </returns>
        protected override bool Serialize(string path, IXtraPropertyCollection props, string appName)
        {
            // The layout is serialized to memory first so that nothing is written to settings when
            // SerializeCore fails.
            using (MemoryStream ms = new MemoryStream())
            {
                if (!this.SerializeCore(ms, props, appName))
                {
                    return false;
                }

                // Disposing the reader also disposes ms, which the outer using then disposes
                // again. Disposing a MemoryStream twice is harmless.
                using (StreamReader streamReader = new StreamReader(ms))
                {
                    //Note: we need a reposition to the stream begin, the SerializeCore method call doesn't reset this position.
                    ms.Position = 0;

                    // Read the stream to a string
                    string serializedLayout = streamReader.ReadToEnd();

                    // When isShared is true the layout is stored as a shared setting rather than
                    // one for the current user only.
                    this.userSettingsProvider.SetSetting("LayoutDefinition", path, serializedLayout, this.isShared);
                    return true;
                }
            }
        }
    }
}
