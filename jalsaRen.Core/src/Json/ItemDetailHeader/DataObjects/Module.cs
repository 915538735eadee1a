/*
 * Data shapes for an item-detail header, read from JSON by ItemDetailHeaderElementsService: each
 * Module describes one folder's header, with its picture element, rows of elements and colours as
 * hex strings, and each RowElement pairs an ElementType with its source strings.
 */
using System;

namespace jalsaRen.Core.Json.ItemDetailHeader.DataObjects
{
    [Serializable]
    public class Module
    {
        public string FolderName { get; set; }
        public RowElement Picture { get; set; }
        public HeaderRow[] HeaderRows { get; set; }
        public string ForegroundColorHex { get; set; }
        public string BackgroundColorHex { get; set; }
    }

    [Serializable]
    public class HeaderRow
    {
        public RowElement[] RowElements { get; set; }
    }

    [Serializable]
    public class RowElement
    {
        public ElementType ElementType { get; set; }
        public string[] Source { get; set; }
    }
}
