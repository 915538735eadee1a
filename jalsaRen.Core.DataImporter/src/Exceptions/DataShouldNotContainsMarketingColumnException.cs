/*
 * Internal exception type with only a parameterless constructor and no message.
 */
using System;

namespace jalsaRen.Core.DataImporter.Exceptions
{
    internal class DataShouldNotContainsMarketingColumnException : Exception
    {
        public DataShouldNotContainsMarketingColumnException()
        {
        }
    }
}
