/*
 * Wraps a stored item as a named, sortable value: the name is read with the administration page's
 * two-letter language code, the GUID is copied, and instances order by that name.
 */
using System;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public class EnumValueItem : IComparable
    {
        /// <summary>
        /// Actual flag item name.
        /// </summary>
        public String Name { get; private set; }
        /// <summary>
        /// Item GUID.
        /// </summary>
        public Guid ItemGuid { get; private set; }

        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="item">Source item data.</param>
        public EnumValueItem(OutlookItem item)
        {
            Name = item.GetString(AdministrationPageBase.TwoLetterLangCode);
            ItemGuid = item.ItemGuid;
        }

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            // This item sorts before anything that is not an EnumValueItem, null included;
            // otherwise the two names are compared as strings.
            if (obj == null || !(obj is EnumValueItem))
                return -1;
            return String.Compare(this.ToString(), obj.ToString());
        }
    }
}
