/*
 * Holds an item's Guid with its display text, which AddPrefix rewrites in place as "prefix -
 * text", so each call adds another prefix.
 */
using System;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models
{
    internal class EnumerationList
    {
        public EnumerationList(Guid itemGuid, string text)
        {
            ItemGuid = itemGuid;
            Text = text;
        }

        public Guid ItemGuid { get; private set; }

        public string Text { get; private set; }

        public void AddPrefix(string prefix) => Text = $"{prefix} - {Text}";
    }
}
