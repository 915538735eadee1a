/*
 * Serialization context used when a layout is read back, deciding per property whether a stored
 * value is applied and how a property is reset. A property is refused if it is in the serializer's
 * ignore lists for items or groups, if the layout control refuses its name, or if a custom
 * LayoutControlItem refuses it. Only then does the base decision apply.
 */
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Common.Layout;
using System;
using System.ComponentModel;

namespace jalsaRen.Core.GUI.Layout
{
    internal class LayoutSerializationContext : SerializationContext
    {
        private readonly FormLayoutDeserializeHelper layoutDeserializeHelper;

        protected const string TEXT_LOCATION_PROPERTY_NAME = "TextLocation";

        internal LayoutSerializationContext(FormLayoutDeserializeHelper layoutDeserializeHelper)
        {
            // Required because CanDeserializeProperty reaches the layout control through this
            // helper on every check.
            if (layoutDeserializeHelper == null)
                throw new ArgumentNullException("layoutDeserializeHelper");

            this.layoutDeserializeHelper = layoutDeserializeHelper;
        }

        protected override void ResetProperty(DeserializeHelper helper, object obj, PropertyDescriptor property, XtraSerializableProperty attr)
        {
            var layoutControlItem = obj as jalsaRen.Core.GUI.Common.Layout.LayoutControlItem;
            if (layoutControlItem != null && property.Name == TEXT_LOCATION_PROPERTY_NAME)
            {
                // Resetting TextLocation on a custom layout item sets it to Left instead of the
                // base reset behaviour.
                layoutControlItem.TextLocation = DevExpress.Utils.Locations.Left;
            }
            else
            {
                base.ResetProperty(helper, obj, property, attr);
            }
        }

        protected override bool CanDeserializeProperty(object obj, PropertyDescriptor prop)
        {
            //only allow Layout related properties
            if ((obj is jalsaRen.Core.GUI.Common.Layout.LayoutControlItem
                    && LayoutXmlXtraSerializer.LayoutControlItemSerializationIgnoredProps.Contains(prop.Name))
                || (obj is LayoutGroup && LayoutXmlXtraSerializer.LayoutGroupSerializationIgnoredProps.Contains(prop.Name)))
            {
                // These names are also omitted when writing, so stored values for them are not
                // applied even if present in older data.
                return false;
            }

            // The owning layout control can veto any property by name, for items and groups alike.
            if (!layoutDeserializeHelper.LayoutXmlXtraSerializer.LayoutControl.CanDeserializeProperty(prop.Name))
                return false;

            var layoutControlItem = obj as jalsaRen.Core.GUI.Common.Layout.LayoutControlItem;
            // A custom item gets a final say for its own properties before the base check.
            if (layoutControlItem != null && !layoutControlItem.CanDeserializeProperty(prop.Name))
                return false;

            return base.CanDeserializeProperty(obj, prop);
        }
    }
}
