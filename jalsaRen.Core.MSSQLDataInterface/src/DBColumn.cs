/*
 * Pairs a data type name with a maximum character size.
 */
#define TRACE

namespace jalsaRen.Core.MSSQLDataInterface
{
    public struct DBColumn
    {
        public string DataType;
        /// <summary>
        /// Defaults to 0, and DataType to null, when left unset.
        /// </summary>
        public int CharacterMaxSize;
    }
}
