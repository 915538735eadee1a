/*
 * XmlSerializer classes for Office custom UI XML in the 2009/07 customui namespace: customUI,
 * ribbon, tabs, groups, controls and context menus. Inheritance runs from RibbonObject (id, tag)
 * to LabeledRibbonObject (label) to RibbonControl, so every control has the shared attributes.
 * Callback attributes such as getLabel are kept as raw strings for the Xml.Extensions methods to
 * resolve. Polymorphic Controls arrays map each element name to its type.
 */
using jalsaRen.Core.Office.Xml.Extensions;
using jalsaRen.Core.Office.Xml.Interfaces;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace jalsaRen.Core.Office.Xml
{
	#region Custom UI

	/// <summary>
	/// XmlRoot only takes effect when the class is the top-level element. Nested classes take their
	/// names from the parent's XmlElement or XmlArrayItem attributes.
	/// </summary>
	[XmlRoot(ElementName = "customUI", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class CustomUI
	{
		[XmlElement(ElementName = "ribbon", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		public Ribbon Ribbon { get; set; }

		/// <summary>
		/// XmlArray reads a wrapper element with repeated children. For example, a contextMenus
		/// element holding two contextMenu elements deserializes to an array of two.
		/// </summary>
		[XmlArray("contextMenus", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlArrayItem("contextMenu", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		public ContextMenu[] ContextMenus { get; set; }
	}

	#endregion Custom UI

	#region Ribbon

	[XmlRoot(ElementName = "ribbon", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class Ribbon
	{
		[XmlArray("tabs", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlArrayItem("tab", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		public RibbonTab[] Tabs { get; set; }
	}

	#endregion Ribbon

	#region Tab

	[XmlRoot(ElementName = "tab", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class RibbonTab : LabeledRibbonObject
	{
		[XmlAttribute(AttributeName = "insertAfterMso")]
		public string InsertAfterMso { get; set; }

		/// <summary>
		/// Plain XmlElement without a wrapper, so each group element appears directly inside the
		/// tab.
		/// </summary>
		[XmlElement(ElementName = "group", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		public RibbonGroup[] Groups { get; set; }
	}

	#endregion Tab

	#region Group

	[XmlRoot(ElementName = "group", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class RibbonGroup : LabeledRibbonObject, IImageRibbonObject
    {
		[XmlAttribute(AttributeName = "getImage")]
		public string GetImage { get; set; }

		[XmlAttribute(AttributeName = "getVisible")]
		public string GetVisible { get; set; }

		/// <summary>
		/// The element name picks the runtime type; for example, a toggleButton element becomes a
		/// RibbonToggleButton in Controls. Elements not listed here, such as menuSeparator, are not
		/// read into this array.
		/// </summary>
		[XmlElement(ElementName = "button", Type = typeof(RibbonButton), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "toggleButton", Type = typeof(RibbonToggleButton), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "comboBox", Type = typeof(RibbonComboBox), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "dynamicMenu", Type = typeof(RibbonDynamicMenu), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "separator", Type = typeof(RibbonSeparator), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		public RibbonObject[] Controls { get; set; }
	}
	#endregion Group

	#region Button

	[XmlRoot(ElementName = "button", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class RibbonButton : RibbonControl
	{
		[XmlAttribute(AttributeName = "onAction")]
		public string OnAction { get; set; }
	}

	#endregion Button

	#region ToggleButton

	[XmlRoot(ElementName = "toggleButton", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class RibbonToggleButton : RibbonButton
	{
		[XmlAttribute(AttributeName = "getPressed")]
		public string GetPressed { get; set; }
	}

	#endregion ToggleButton

	#region ComboBox

	[XmlRoot(ElementName = "comboBox", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class RibbonComboBox : RibbonControl
	{
		[XmlAttribute(AttributeName = "getText")]
		public string GetText { get; set; }

		/// <summary>
		/// These attributes stay text and are not parsed, so "true" and "false" arrive as strings.
		/// </summary>
		[XmlAttribute(AttributeName = "showLabel")]
		public string ShowLabel { get; set; }

		[XmlAttribute(AttributeName = "onChange")]
		public string OnChange { get; set; }

		[XmlAttribute(AttributeName = "sizeString")]
		public string SizeString { get; set; }

		[XmlAttribute(AttributeName = "getItemCount")]
		public string GetItemCount { get; set; }

		[XmlAttribute(AttributeName = "getItemLabel")]
		public string GetItemLabel { get; set; }

		[XmlAttribute(AttributeName = "invalidateContentOnDrop")]
		public string InvalidateContentOnDrop { get; set; }

		[XmlAttribute(AttributeName = "getScreentip")]
		public string GetScreentip { get; set; }
	}

	#endregion ComboBox

	#region DropDown

	[XmlRoot(ElementName = "dynamicMenu", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class RibbonDynamicMenu : RibbonControl
	{
		[XmlAttribute(AttributeName = "getContent")]
		public string GetContent { get; set; }
	}

	/// <summary>
	/// Bound to the 2006/01 customui namespace, unlike the other classes. Its elements must use
	/// that namespace to deserialize.
	/// </summary>
	[XmlRoot(ElementName = "menu", Namespace = "http://schemas.microsoft.com/office/2006/01/customui")]
	public class DynamicMenuContent
	{
		/// <summary>
		/// These element names also carry the 2006/01 namespace, overriding the 2009/07 XmlRoot on
		/// the mapped classes.
		/// </summary>
		[XmlElement(ElementName = "button", Type = typeof(RibbonButton), Namespace = "http://schemas.microsoft.com/office/2006/01/customui")]
		[XmlElement(ElementName = "menuSeparator", Type = typeof(ContextMenuSeparator), Namespace = "http://schemas.microsoft.com/office/2006/01/customui")]
		public RibbonObject[] Controls { get; set; }
	}

	#endregion DropDown

	#region Base for all Controls	

	/// <summary>
	/// Shared base for button, toggle button, combo box and dynamic menu. It implements both
	/// extension interfaces, so image and supertip lookups work on any of them.
	/// </summary>
	public class RibbonControl : LabeledRibbonObject, IImageRibbonObject, ISuperTipRibbonObject
	{
		[XmlAttribute(AttributeName = "getEnabled")]
		public string GetEnabled { get; set; }

		[XmlAttribute(AttributeName = "getImage")]
		public string GetImage { get; set; }

		[XmlAttribute(AttributeName = "getSupertip")]
		public string GetSuperTip { get; set; }

		[XmlAttribute(AttributeName = "getVisible")]
		public string GetVisible { get; set; }

		/// <summary>
		/// Enum attribute, matched against the enum's member names or XmlEnum names. An unmatched
		/// value makes deserialization throw.
		/// </summary>
		[XmlAttribute(AttributeName = "size")]
		public Enumerations.RibbonControlSize Size { get; set; }
	}

	#endregion	

	#region Separator

	/// <summary>
	/// Group separator. Context menus use ContextMenuSeparator instead.
	/// </summary>
	[XmlRoot(ElementName = "separator", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class RibbonSeparator : RibbonObject
	{
		[XmlAttribute(AttributeName = "getVisible")]
		public string GetVisible { get; set; }
	}

	#endregion

	#region ContextMenu

	[XmlRoot(ElementName = "contextMenu", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class ContextMenu
	{
		[XmlAttribute(AttributeName = "idMso")]
		public string IdMso { get; set; }

		/// <summary>
		/// Unlike groups, context menus accept menuSeparator instead of separator.
		/// </summary>
		[XmlElement(ElementName = "button", Type = typeof(RibbonButton), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "toggleButton", Type = typeof(RibbonToggleButton), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "comboBox", Type = typeof(RibbonComboBox), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "dynamicMenu", Type = typeof(RibbonDynamicMenu), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		[XmlElement(ElementName = "menuSeparator", Type = typeof(ContextMenuSeparator), Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
		public RibbonObject[] Controls { get; set; }
	}

	[XmlRoot(ElementName = "menuSeparator", Namespace = "http://schemas.microsoft.com/office/2009/07/customui")]
	public class ContextMenuSeparator : RibbonObject
	{
		[XmlAttribute(AttributeName = "title")]
		public string Title { get; set; }

		[XmlAttribute(AttributeName = "getTitle")]
		public string GetTitle { get; set; }
	}

	#endregion ContextMenu

	#region Base for all NamedRibbonObjects

	/// <summary>
	/// getLabel, when present, takes precedence over label in
	/// LabeledRibbonObjectExtensions.GetLabel.
	/// </summary>
	public class LabeledRibbonObject : RibbonObject
	{
		[XmlAttribute(AttributeName = "label")]
		public string Label { get; set; }

		[XmlAttribute(AttributeName = "getLabel")]
		public string GetLabel { get; set; }
	}


	#endregion Base for all NamedRibbonObjects

	#region Base for all Ribbon Objects

	public class RibbonObject
	{
		[XmlAttribute(AttributeName = "id")]
		public string Id { get; set; }

		/// <summary>
		/// Tag is the key the extension methods pass to the ribbon helper for labels, images and
		/// supertips.
		/// </summary>
		[XmlAttribute(AttributeName = "tag")]
		public string Tag { get; set; }
	}

	#endregion Base for all Ribbon Objects
}
