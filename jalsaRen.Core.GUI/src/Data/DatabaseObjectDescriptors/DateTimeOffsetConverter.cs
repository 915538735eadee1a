/*
 * An XPO value converter that writes DateTimeOffset values to storage as strings via
 * ToSqlDateTimeOffsetString and hands stored values back unchanged.
 */
using jalsaRen.Core.Extensions;
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    public class DateTimeOffsetConverter : DevExpress.Xpo.Metadata.ValueConverter
    {
        public override object ConvertFromStorageType(object value)
        {
            return value;
        }

        public override object ConvertToStorageType(object value)
        {
            // Anything that is not a DateTimeOffset, including null, passes through as it is.
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).ToSqlDateTimeOffsetString();
            return value;
        }

        public override Type StorageType
        {
            get { return typeof(string); }
        }
    }
}
