// Stand-in for DevExpress Utils key shortcuts (not the real library): plain .NET written from what this project calls.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut() : this(Keys.None) { }
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public bool IsExist => Key != Keys.None;
        public override string ToString() => IsExist ? new KeysConverter().ConvertToString(Key) : "";
    }

    public class FormatInfo
    {
        public FormatInfo() { }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public System.IFormatProvider Format { get; set; }
        public bool IsEmpty => FormatType == FormatType.None && string.IsNullOrEmpty(FormatString);

        /// <summary>The value written through the format string, e.g. "{0:d}" or "n2".</summary>
        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is System.DBNull) return "";
            if (string.IsNullOrEmpty(FormatString) || FormatType == FormatType.None && !(val is System.IFormattable)) return val.ToString();
            try
            {
                if (FormatString.Contains("{")) return string.Format(Format ?? System.Globalization.CultureInfo.CurrentCulture, FormatString, val);
                return val is System.IFormattable f ? f.ToString(FormatString, Format ?? System.Globalization.CultureInfo.CurrentCulture) : val.ToString();
            }
            catch (System.FormatException) { return val.ToString(); }
        }
        public void Assign(FormatInfo info) { if (info == null) return; FormatType = info.FormatType; FormatString = info.FormatString; Format = info.Format; }
        public void Reset() { FormatType = FormatType.None; FormatString = ""; Format = null; }
    }
}
