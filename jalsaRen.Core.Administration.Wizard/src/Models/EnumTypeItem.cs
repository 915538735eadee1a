/*
 * Immutable record that pairs an item GUID with an enum name and its FileAs text, all set only
 * through the constructor.
 */
using System;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public class EnumTypeItem
    {
        public Guid ItemGuid { get; private set; }

        public string EnumName { get; private set; }

        public string FileAs { get; private set; }

        public EnumTypeItem(Guid itemGuid, string enumName, string fileAs)
        {
            ItemGuid = itemGuid;
            EnumName = enumName;
            FileAs = fileAs;
        }
    }
}
