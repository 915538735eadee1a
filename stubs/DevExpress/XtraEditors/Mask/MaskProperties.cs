// Stand-in for DevExpress XtraEditors.Mask (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, DateTimeOffset }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    /// <summary>The input mask of a text editor.</summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool UseMaskAsDisplayFormat { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public System.Globalization.CultureInfo Culture { get; set; }
        /// <summary>
        /// Copies only these four settings, so BeepOnError, IgnoreMaskBlank, PlaceHolder,
        /// SaveLiteral, ShowPlaceHolders and Culture keep their old values; DevExpress's Assign
        /// copies all mask settings.
        /// </summary>
        public void Assign(MaskProperties m) { if (m == null) return; MaskType = m.MaskType; EditMask = m.EditMask; UseMaskAsDisplayFormat = m.UseMaskAsDisplayFormat; AutoComplete = m.AutoComplete; }
    }

    /// <summary>Mask settings by name ("mask", "MaskManagerType", ...); they also set the plain MaskProperties.</summary>
    public class MaskSettings
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly MaskProperties mask;
        public MaskSettings(MaskProperties mask) { this.mask = mask; }
        public void Set(string name, object value)
        {
            values[name] = value;
            if (string.Equals(name, "mask", StringComparison.OrdinalIgnoreCase)) mask.EditMask = value as string ?? "";
            if (string.Equals(name, "MaskManagerType", StringComparison.OrdinalIgnoreCase) && value is Type t)
                mask.MaskType = t == typeof(Data.Mask.NumericMaskManager) ? MaskType.Numeric : t == typeof(Data.Mask.DateTimeMaskManager) ? MaskType.DateTime : t == typeof(Data.Mask.RegExpMaskManager) ? MaskType.RegEx : mask.MaskType;
        }
        public T Get<T>(string name) => values.TryGetValue(name, out var v) && v is T t ? t : default(T);
        public object Get(string name) => values.TryGetValue(name, out var v) ? v : null;
        public string MaskExpression { get => mask.EditMask; set => Set("mask", value); }
        public bool UseMaskAsDisplayFormat { get => mask.UseMaskAsDisplayFormat; set => mask.UseMaskAsDisplayFormat = value; }
    }
}

namespace DevExpress.Data.Mask
{
    public abstract class MaskManager { }
    public class NumericMaskManager : MaskManager { }
    public class DateTimeMaskManager : MaskManager { }
    /// <summary>A regular expression mask; the expression is parsed when the manager is made.</summary>
    public class RegExpMaskManager : MaskManager
    {
        public RegExpMaskManager(string expression) { Expression = new System.Text.RegularExpressions.Regex(expression ?? ""); }
        public System.Text.RegularExpressions.Regex Expression { get; }
    }
}
