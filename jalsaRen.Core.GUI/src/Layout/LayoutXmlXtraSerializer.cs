/*
 * Reads and writes form layouts as XML, keeping only layout-related properties and reporting which
 * visual style a stored layout came from. Before the base deserializes a stream, the root node's
 * application attribute is mapped to Classic or Modern and raised through
 * LayoutDefinitionOriginChanged, and the stream is then rewound. Reading goes through
 * FormLayoutDeserializeHelper, which receives this serializer. Writing goes through the nested
 * LayoutSerializeHelper, which drops properties named in the shared static ignore sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Xml;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Common.Layout;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Interfaces;

namespace jalsaRen.Core.GUI.Layout
{
    public class LayoutXmlXtraSerializer : XmlXtraSerializer
    {
        /// <summary>
        /// Raised with the visual style that the layout being read was saved for, before any of its
        /// properties are applied.
        /// </summary>
        public event EventHandler<ApplicationVisualStyle> LayoutDefinitionOriginChanged;

        /// <summary>
        /// Reached by LayoutSerializationContext through the deserialize helper to veto properties
        /// by name.
        /// </summary>
        internal jalsaRenOutlookFormLayoutControl LayoutControl { get; }
        /// <summary>
        /// Names dropped for every object when writing, checked before the type-specific sets.
        /// </summary>
        internal static HashSet<string> GloballySerializationIgnoredProps = new HashSet<string>() { "LookAndFeel", "OptionsFocus" };

        /// <summary>
        /// Layout item properties omitted when writing and refused when reading back, so these
        /// settings always come from code rather than from stored layouts.
        /// </summary>
        internal static HashSet<string> LayoutControlItemSerializationIgnoredProps = new HashSet<string>()
        {
            "Visibility",
            "ShowInCustomizationForm",
            "TextVisible",
            "TextLocation",
            "TextAlignMode",
            "MaxSize",
            "MinSize",
            "SizeConstraintsType",
            "ControlAlignment",
            "ContentVisible",
            "HighlightFocusedItem",
            "TrimClientAreaToControl",
            "ContentVertAlignment",
            "ContentHorzAlignment",
            "AllowHtmlStringInCaption",
            "AllowGlyphSkinning",
            "Image",
            "ImageIndex",
            "ImageAlignment",
            "ImageToTextDistance",
            "SvgImage",
            "SvgImageSize",
            "OptionsToolTip",
            "OptionsCustomization"
        };

        /// <summary>
        /// The same rule for layout groups, covering appearance, expand behaviour and item-text
        /// options.
        /// </summary>
        internal static HashSet<string> LayoutGroupSerializationIgnoredProps = new HashSet<string>()
        {
            "Visibility",
            "ShowInCustomizationForm",
            "TextVisible",
            "TextLocation",
            "ExpandButtonVisible",
            "ExpandButtonMode",
            "ExpandOnDoubleClick",
            "HeaderButtonsLocation",
            "ShowTabPageCloseButton",
            "EnableIndentsWithoutBorders",
            "GroupStyle",
            "FlowDirection",
            "LayoutMode",
            "AllowDrawBackground",
            "AllowGlyphSkinning",
            "AllowBorderColorBlending",
            "AllowHtmlStringInCaption",
            "CaptionImageLocation",
            "CaptionImageIndex",
            "CaptionImageVisible",
            "GroupBordersVisible",
            "OptionsItemText",
            "OptionsToolTip",
            "OptionsCustomization"
        };

        /// <summary>
        /// alternativeAppName is handed to the base serializer, and the layout control is required
        /// because deserialization consults it for every property.
        /// </summary>
        public LayoutXmlXtraSerializer(jalsaRenOutlookFormLayoutControl layoutControl, string alternativeAppName = null)
            : base(alternativeAppName)
        {
            if (layoutControl == null)
            {
                throw new ArgumentNullException(nameof(layoutControl));
            }

            LayoutControl = layoutControl;
        }

        /// <summary>
        /// Both branches pass this serializer so the helper can reach LayoutControl; the root
        /// object is added only when useRootObj is set.
        /// </summary>
        protected override DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj)
        {
            if (useRootObj)
            {
                return new FormLayoutDeserializeHelper(this, rootObj);
            }
            else
            {
                return new FormLayoutDeserializeHelper(this);
            }
        }

        /// <summary>
        /// Writing uses the nested helper so that its ignore rules apply; the root object is passed
        /// only when useRootObj is set.
        /// </summary>
        protected override DevExpress.Utils.Serializing.Helpers.SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj)
        {
            if (useRootObj)
            {
                return new LayoutSerializeHelper(rootObj);
            }
            else
            {
                return new LayoutSerializeHelper();
            }
        }

        private ApplicationVisualStyle GetLayoutDefinitionOrigin(string applicationAttributeValue)
        {
            // Two control names map to Classic and one to Modern. Any other value, including a
            // missing attribute (null), throws and aborts the read before the base parses
            // anything.
            switch (applicationAttributeValue)
            {
                case "CartsOutlookFormLayoutControl":
                case "jalsaRenOutlookFormLayoutControl":
                    return ApplicationVisualStyle.Classic;
                case "ModernLayoutControl":
                    return ApplicationVisualStyle.Modern;
                default:
                    throw new InvalidOperationException("Could not determine layout definition origin");
            }
        }

        protected override IXtraPropertyCollection DeserializeCore(Stream stream, string appName, IList objects)
        {
            // The null-conditional call evaluates its arguments only when a handler is attached,
            // so without subscribers the stream is neither inspected nor rewound.
            LayoutDefinitionOriginChanged?.Invoke(this, GetLayoutDefinitionOrigin(stream));

            return base.DeserializeCore(stream, appName, objects);
        }

        private ApplicationVisualStyle GetLayoutDefinitionOrigin(Stream stream)
        {
            // A compressed stream is not inspected; the current application style is reported
            // instead.
            if (stream is DeflateStream)
            {
                return ApplicationSettings.ApplicationVisualStyle;
            }

            XmlReader reader = CreateReader(stream);

            // A stream with no readable node also falls back to the current application style.
            if (!reader.Read())
            {
                return ApplicationSettings.ApplicationVisualStyle;
            }

            // The attribute is read from the first node the reader reaches.
            var result = GetLayoutDefinitionOrigin(reader.GetAttribute("application"));

            // The reader has consumed bytes, so the stream is rewound for the base to read from
            // offset zero. This requires a seekable stream.
            stream.Seek(0, SeekOrigin.Begin);

            return result;
        }
		/// <summary>
		/// Applies the ignore sets and the translation rule when a layout is written.
		/// </summary>
		class LayoutSerializeHelper : DevExpress.Utils.Serializing.Helpers.SerializeHelper
		{
			const string TEXT_PROPERTY_NAME = "Text";

			internal LayoutSerializeHelper(object rootObject) : base(rootObject)
			{
			}

			internal LayoutSerializeHelper()
			{
			}

			protected override SerializationContext CreateSerializationContext()
			{
				return base.CreateSerializationContext();
			}

			/// <summary>
			/// The global set is checked first, then the set for the object's kind, then the
			/// translation rule for Lang objects, and finally the base decision.
			/// </summary>
			protected override bool CheckNeedSerialize(object obj, PropertyDescriptor prop, XtraSerializableProperty attr, XtraSerializationFlags parentFlags)
			{
				if (GloballySerializationIgnoredProps.Contains(prop.Name))
				{
					return false;
				}

				switch (obj)
				{
					// Matches the DevExpress base item type, so every layout item, not only Lang
					// ones, uses the item ignore set.
					case DevExpress.XtraLayout.LayoutControlItem xtraLayoutControlItem:
					{
						if (LayoutControlItemSerializationIgnoredProps.Contains(prop.Name))
						{
							return false;
						}

						// A non-null answer from the translation rule is final; null falls through
						// to the base check after the switch.
						if (obj is LangLayoutControlItem langLayoutControlItem &&
						    IsTranslationSerializationPropertyToBeIgnored(langLayoutControlItem, prop) is { } langLayoutControlItemSerializable)
						{
							return langLayoutControlItemSerializable;
						}
						break;
					}
					case DevExpress.XtraLayout.LayoutGroup layoutGroup:
					{
                        if (LayoutGroupSerializationIgnoredProps.Contains(prop.Name))
						{
							return false;
						}

						if (obj is LangLayoutControlGroup langLayoutControlGroup &&
						    IsTranslationSerializationPropertyToBeIgnored(langLayoutControlGroup, prop) is { } langLayoutControlGroupSerializable)
						{
							return langLayoutControlGroupSerializable;
						}
						break;
					}
					default:
					{
						// Objects that are neither items nor groups get no ignore set, only the
						// translation rule when they are LangTabbedControlGroup.
						if (obj is LangTabbedControlGroup langTabbedControlGroup &&
						    IsTranslationSerializationPropertyToBeIgnored(langTabbedControlGroup, prop) is { } langTabbedControlGroupSerializable)
						{
							return langTabbedControlGroupSerializable;
						}
						break;
					}
				}

				return base.CheckNeedSerialize(obj, prop, attr, parentFlags);
			}

			/// <summary>
			/// Text is written only when Translate is empty, and Translate only when it is set, so
			/// exactly one of them is stored. For example, Translate "Name" stores Translate and
			/// skips Text. Any other property yields null, leaving the decision to the caller.
			/// </summary>
			internal static bool? IsTranslationSerializationPropertyToBeIgnored(ITranslatable translatableItem, PropertyDescriptor prop) => prop.Name switch
            {
	            TEXT_PROPERTY_NAME => string.IsNullOrEmpty(translatableItem.Translate),
	            nameof(translatableItem.Translate) => !string.IsNullOrEmpty(translatableItem.Translate),
	            _ => null
            };
		}
    }
}
