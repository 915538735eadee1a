using System;

namespace jalsaRen.Core.DataImporter.Exceptions
{
    /// <summary>
    /// Expected exception when Import is imposible because id for item is absent
    /// </summary>
    public class InvalidItemIdException : Exception
    {
        public InvalidItemIdException(Guid invalidItemGuid)
        {
            InvalidItemGuid = invalidItemGuid;
        }

        public Guid InvalidItemGuid { get; private set; }
    }
}
