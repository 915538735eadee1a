// Stand-in for DevExpress Data.Filtering (not the real library): plain .NET written from what this project calls.
// Filter criteria as a small tree: parsed from and written back to the criteria text ("[Name] = 'x' And [Age] > 3"),
// evaluated against rows, and turned into DataView.RowFilter text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }
    public enum GroupOperatorType { And, Or }
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
    public enum FunctionOperatorType { None, Custom, CustomNonDeterministic, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Contains, StartsWith, EndsWith, ToStr, IsSameDay, Today, Now, LocalDateTimeToday, Abs, Round }

    public abstract class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters) => string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseAll();
        public static CriteriaOperator TryParse(string criteria, params object[] parameters) { try { return Parse(criteria, parameters); } catch (FormatException) { return null; } }
        public static string ToString(CriteriaOperator criteria) => criteria?.ToString();
        public static bool ReferenceEqualsNull(CriteriaOperator c) => ReferenceEquals(c, null);
        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.Or, operands);
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) => GroupOperator.Combine(GroupOperatorType.And, operands.ToArray());
        public static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands) => GroupOperator.Combine(GroupOperatorType.Or, operands.ToArray());
        public static CriteriaOperator operator &(CriteriaOperator a, CriteriaOperator b) => GroupOperator.Combine(GroupOperatorType.And, a, b);
        public static CriteriaOperator operator |(CriteriaOperator a, CriteriaOperator b) => GroupOperator.Combine(GroupOperatorType.Or, a, b);
        public static CriteriaOperator operator !(CriteriaOperator a) => new UnaryOperator(UnaryOperatorType.Not, a);
        public static implicit operator CriteriaOperator(string s) => new OperandValue(s);

        public abstract override string ToString();
        public string LegacyToString() => ToString();
        /// <summary>
        /// Clone writes the criterion to text and parses it back, so any value written as quoted
        /// text (an enum, or any other object) comes back as a string, and OperandParameter or
        /// ConstantValue nodes come back as plain OperandValue nodes; the DevExpress Clone copies
        /// the operator tree node by node and keeps the node types and value types.
        /// </summary>
        public CriteriaOperator Clone() => Parse(ToString());
        /// <summary>
        /// Equality and the hash are taken from the written text, so nodes that print alike are
        /// equal here: OperandValue(1) and OperandValue(1L) both print as 1, and an
        /// OperandParameter matches an OperandValue that holds the same value; DevExpress compares
        /// the operator trees themselves.
        /// </summary>
        public override bool Equals(object obj) => obj is CriteriaOperator c && c.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();

        /// <summary>The value of this criterion for a row, whose fields are read by name.</summary>
        public abstract object Evaluate(Func<string, object> field);
        public bool Fit(Func<string, object> field) => Evaluate(field) is bool b && b;

        /// <summary>The criterion as DataView.RowFilter text.</summary>
        public abstract string ToRowFilter();

        internal static string Wrap(CriteriaOperator c) => c is GroupOperator || c is BinaryOperator || c is BetweenOperator || c is InOperator || c is UnaryOperator u && u.OperatorType != UnaryOperatorType.Minus ? "(" + c + ")" : c?.ToString() ?? "null";
        internal static string WrapRow(CriteriaOperator c) => c is OperandProperty || c is OperandValue ? c.ToRowFilter() : "(" + (c?.ToRowFilter() ?? "NULL") + ")";
    }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> items) : base(items) { }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override string ToString() => "[" + PropertyName + "]";
        public override object Evaluate(Func<string, object> field) => field(PropertyName);
        public override string ToRowFilter() => "[" + PropertyName + "]";
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() => Format(Value);
        internal static string Format(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "True" : "False";
                case DateTime d: return "#" + d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
                case Guid g: return "{" + g + "}";
                case Enum e: return "'" + e + "'";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture) + (v is decimal ? "m" : "");
                default: return "'" + v.ToString().Replace("'", "''") + "'";
            }
        }
        public override object Evaluate(Func<string, object> field) => Value;
        public override string ToRowFilter()
        {
            switch (Value)
            {
                case null: case DBNull _: return "NULL";
                case DateTime d: return "#" + d.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
                case Guid g: return "'" + g + "'";
                case bool b: return b ? "true" : "false";
                case IFormattable f when !(Value is Enum): return f.ToString(null, CultureInfo.InvariantCulture);
                default: return "'" + Value.ToString().Replace("'", "''") + "'";
            }
        }
    }

    public class OperandParameter : OperandValue
    {
        public OperandParameter() { }
        public OperandParameter(string name, object value = null) : base(value) { ParameterName = name; }
        public string ParameterName { get; set; }
    }

    public class ConstantValue : OperandValue { public ConstantValue() { } public ConstantValue(object value) : base(value) { } }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type) { LeftOperand = left; RightOperand = right; OperatorType = type; }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type = BinaryOperatorType.Equal) : this(new OperandProperty(propertyName), new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
        internal static readonly Dictionary<BinaryOperatorType, string> Symbols = new Dictionary<BinaryOperatorType, string>
        {
            { BinaryOperatorType.Equal, "=" }, { BinaryOperatorType.NotEqual, "<>" }, { BinaryOperatorType.Greater, ">" }, { BinaryOperatorType.Less, "<" },
            { BinaryOperatorType.LessOrEqual, "<=" }, { BinaryOperatorType.GreaterOrEqual, ">=" }, { BinaryOperatorType.Like, "Like" }, { BinaryOperatorType.BitwiseAnd, "&" },
            { BinaryOperatorType.BitwiseOr, "|" }, { BinaryOperatorType.BitwiseXor, "^" }, { BinaryOperatorType.Divide, "/" }, { BinaryOperatorType.Modulo, "%" },
            { BinaryOperatorType.Multiply, "*" }, { BinaryOperatorType.Plus, "+" }, { BinaryOperatorType.Minus, "-" },
        };
        public override string ToString() => Wrap(LeftOperand) + " " + Symbols[OperatorType] + " " + Wrap(RightOperand);
        public override object Evaluate(Func<string, object> field)
        {
            var l = LeftOperand?.Evaluate(field); var r = RightOperand?.Evaluate(field);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: return FilterValues.Compare(l, r) == 0;
                case BinaryOperatorType.NotEqual: return FilterValues.Compare(l, r) != 0;
                case BinaryOperatorType.Greater: return FilterValues.IsNull(l) || FilterValues.IsNull(r) ? (object)false : FilterValues.Compare(l, r) > 0;
                case BinaryOperatorType.Less: return FilterValues.IsNull(l) || FilterValues.IsNull(r) ? (object)false : FilterValues.Compare(l, r) < 0;
                case BinaryOperatorType.GreaterOrEqual: return FilterValues.IsNull(l) || FilterValues.IsNull(r) ? (object)false : FilterValues.Compare(l, r) >= 0;
                case BinaryOperatorType.LessOrEqual: return FilterValues.IsNull(l) || FilterValues.IsNull(r) ? (object)false : FilterValues.Compare(l, r) <= 0;
                case BinaryOperatorType.Like: return FilterValues.Like(l, r);
                default: return FilterValues.Arithmetic(OperatorType, l, r);
            }
        }
        public override string ToRowFilter() => WrapRow(LeftOperand) + " " + (OperatorType == BinaryOperatorType.Like ? "LIKE" : Symbols[OperatorType]) + " " + WrapRow(RightOperand);
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator() { }
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) { OperatorType = type; Operands.AddRange(operands.Where(o => !ReferenceEquals(o, null))); }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands) : this(type, operands.ToArray()) { }
        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        /// <summary>Joins the non-null operands; one operand is returned as it is, none gives null.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            var list = new List<CriteriaOperator>();
            foreach (var o in operands.Where(o => !ReferenceEquals(o, null)))
                if (o is GroupOperator g && g.OperatorType == type) list.AddRange(g.Operands); else list.Add(o);
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }
        public static CriteriaOperator And(params CriteriaOperator[] operands) => Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => Combine(GroupOperatorType.Or, operands);

        public override string ToString() => string.Join(" " + OperatorType + " ", Operands.Select(Wrap));
        public override object Evaluate(Func<string, object> field) =>
            OperatorType == GroupOperatorType.And ? Operands.All(o => o.Fit(field)) : Operands.Any(o => o.Fit(field));
        public override string ToRowFilter() => Operands.Count == 0 ? "" : string.Join(OperatorType == GroupOperatorType.And ? " AND " : " OR ", Operands.Select(o => "(" + o.ToRowFilter() + ")"));
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand) { OperatorType = type; Operand = operand; }
        public UnaryOperator(UnaryOperatorType type, string propertyName) : this(type, new OperandProperty(propertyName)) { }
        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }
        public new UnaryOperator Clone() => new UnaryOperator(OperatorType, Operand?.Clone());
        public override string ToString()
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.IsNull: return Wrap(Operand) + " Is Null";
                case UnaryOperatorType.Not: return Operand is UnaryOperator u && u.OperatorType == UnaryOperatorType.IsNull ? Wrap(u.Operand) + " Is Not Null" : "Not " + Wrap(Operand);
                case UnaryOperatorType.Minus: return "-" + Wrap(Operand);
                case UnaryOperatorType.BitwiseNot: return "~" + Wrap(Operand);
                default: return "+" + Wrap(Operand);
            }
        }
        public override object Evaluate(Func<string, object> field)
        {
            var v = Operand?.Evaluate(field);
            switch (OperatorType)
            {
                case UnaryOperatorType.IsNull: return FilterValues.IsNull(v);
                case UnaryOperatorType.Not: return !(v is bool b && b);
                case UnaryOperatorType.Minus: return FilterValues.Arithmetic(BinaryOperatorType.Minus, 0, v);
                // BitwiseNot and Plus both reach this default, so BitwiseNot returns its operand's
                // value unchanged here, while DevExpress evaluation applies the bitwise complement
                // for ~.
                default: return v;
            }
        }
        public override string ToRowFilter()
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.IsNull: return WrapRow(Operand) + " IS NULL";
                case UnaryOperatorType.Not: return Operand is UnaryOperator u && u.OperatorType == UnaryOperatorType.IsNull ? WrapRow(u.Operand) + " IS NOT NULL" : "NOT (" + Operand?.ToRowFilter() + ")";
                case UnaryOperatorType.Minus: return "-" + WrapRow(Operand);
                default: return WrapRow(Operand);
            }
        }
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator() { }
        public InOperator(CriteriaOperator left, params CriteriaOperator[] operands) { LeftOperand = left; Operands.AddRange(operands); }
        public InOperator(string propertyName, System.Collections.IEnumerable values) : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => (CriteriaOperator)new OperandValue(v)).ToArray()) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override string ToString() => Wrap(LeftOperand) + " In (" + string.Join(", ", Operands.Select(o => o.ToString())) + ")";
        public override object Evaluate(Func<string, object> field) { var l = LeftOperand?.Evaluate(field); return Operands.Any(o => FilterValues.Compare(l, o.Evaluate(field)) == 0); }
        public override string ToRowFilter() => WrapRow(LeftOperand) + " IN (" + string.Join(", ", Operands.Select(o => o.ToRowFilter())) + ")";
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }
        public BetweenOperator(CriteriaOperator test, CriteriaOperator begin, CriteriaOperator end) { TestExpression = test; BeginExpression = begin; EndExpression = end; }
        public BetweenOperator(string propertyName, object begin, object end) : this(new OperandProperty(propertyName), new OperandValue(begin), new OperandValue(end)) { }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
        public override string ToString() => Wrap(TestExpression) + " Between(" + BeginExpression + ", " + EndExpression + ")";
        public override object Evaluate(Func<string, object> field)
        {
            var v = TestExpression?.Evaluate(field);
            return !FilterValues.IsNull(v) && FilterValues.Compare(v, BeginExpression?.Evaluate(field)) >= 0 && FilterValues.Compare(v, EndExpression?.Evaluate(field)) <= 0;
        }
        public override string ToRowFilter() => WrapRow(TestExpression) + " >= " + WrapRow(BeginExpression) + " AND " + WrapRow(TestExpression) + " <= " + WrapRow(EndExpression);
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) { OperatorType = type; Operands.AddRange(operands); }
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands) : this(type, operands.ToArray()) { }
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands) : this(FunctionOperatorType.Custom, new[] { (CriteriaOperator)new OperandValue(customFunctionName) }.Concat(operands).ToArray()) { }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override string ToString() => OperatorType + "(" + string.Join(", ", Operands.Select(o => o.ToString())) + ")";
        public override object Evaluate(Func<string, object> field)
        {
            var a = Operands.Select(o => o.Evaluate(field)).ToList();
            string S(int i) => i < a.Count && !FilterValues.IsNull(a[i]) ? Convert.ToString(a[i], CultureInfo.CurrentCulture) : null;
            switch (OperatorType)
            {
                case FunctionOperatorType.Contains: return S(0) != null && S(1) != null && S(0).IndexOf(S(1), StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return S(0) != null && S(1) != null && S(0).StartsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith: return S(0) != null && S(1) != null && S(0).EndsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(S(0));
                case FunctionOperatorType.IsNull: return a.Count == 1 ? (object)FilterValues.IsNull(a[0]) : (FilterValues.IsNull(a[0]) ? a[1] : a[0]);
                case FunctionOperatorType.Iif: return a[0] is bool b && b ? a[1] : a.Count > 2 ? a[2] : null;
                case FunctionOperatorType.Trim: return S(0)?.Trim();
                case FunctionOperatorType.Len: return S(0)?.Length;
                case FunctionOperatorType.Upper: return S(0)?.ToUpper();
                case FunctionOperatorType.Lower: return S(0)?.ToLower();
                case FunctionOperatorType.Concat: return string.Concat(a.Select((x, i) => S(i)));
                case FunctionOperatorType.ToStr: return S(0);
                case FunctionOperatorType.Today: case FunctionOperatorType.LocalDateTimeToday: return DateTime.Today;
                case FunctionOperatorType.Now: return DateTime.Now;
                case FunctionOperatorType.IsSameDay: return a[0] is DateTime d1 && a[1] is DateTime d2 && d1.Date == d2.Date;
                // Substring, Abs, Round, Custom, CustomNonDeterministic and None all evaluate to
                // null in this stub, while the DevExpress evaluator computes Substring, Abs and
                // Round and calls registered custom functions.
                default: return null;
            }
        }
        public override string ToRowFilter()
        {
            string P(int i) => i < Operands.Count ? WrapRow(Operands[i]) : "NULL";
            string Pat(int i, string pre, string post) => Operands.Count > i && Operands[i] is OperandValue v ? "'" + pre + Convert.ToString(v.Value, CultureInfo.InvariantCulture).Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]") + post + "'" : "''";
            switch (OperatorType)
            {
                case FunctionOperatorType.Contains: return "CONVERT(" + P(0) + ", 'System.String') LIKE " + Pat(1, "%", "%");
                case FunctionOperatorType.StartsWith: return "CONVERT(" + P(0) + ", 'System.String') LIKE " + Pat(1, "", "%");
                case FunctionOperatorType.EndsWith: return "CONVERT(" + P(0) + ", 'System.String') LIKE " + Pat(1, "%", "");
                case FunctionOperatorType.IsNullOrEmpty: return "(" + P(0) + " IS NULL OR CONVERT(" + P(0) + ", 'System.String') = '')";
                case FunctionOperatorType.IsNull: return Operands.Count == 1 ? P(0) + " IS NULL" : "ISNULL(" + P(0) + ", " + P(1) + ")";
                case FunctionOperatorType.Iif: return "IIF(" + P(0) + ", " + P(1) + ", " + P(2) + ")";
                case FunctionOperatorType.Trim: return "TRIM(" + P(0) + ")";
                case FunctionOperatorType.Len: return "LEN(" + P(0) + ")";
                default: return "true";
            }
        }
    }

    /// <summary>Helpers for writing criteria in other query languages.</summary>
    public static class CriteriaToWhereClauseHelper
    {
        public static string GetDataSetWhere(CriteriaOperator criteria) => criteria?.ToRowFilter() ?? "";
    }

    /// <summary>Compares and combines criteria values the way the filters need.</summary>
    /// <summary>Compares filter values (numbers by value, text case-insensitively, null first).</summary>
    public static class FilterValues
    {
        public static bool IsNull(object v) => v == null || v is DBNull;
        static bool IsNumber(object v) => v is byte || v is sbyte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong || v is float || v is double || v is decimal;
        public static int Compare(object a, object b)
        {
            if (IsNull(a)) return IsNull(b) ? 0 : -1;
            if (IsNull(b)) return 1;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            if (a is Enum || b is Enum) return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase) == 0 ? 0 : Convert.ToInt64(a is string sa && b is Enum eb ? Enum.Parse(eb.GetType(), sa) : a).CompareTo(Convert.ToInt64(b is string sb && a is Enum ea ? Enum.Parse(ea.GetType(), sb) : b));
            if (a is Guid ga) return ga.CompareTo(b is Guid gb ? gb : Guid.TryParse(b.ToString(), out var p) ? p : Guid.Empty);
            if (b is Guid) return -Compare(b, a);
            if (a is DateTime da && !(b is DateTime)) return da.CompareTo(Convert.ToDateTime(b, CultureInfo.InvariantCulture));
            if (a is IComparable c && a.GetType() == b.GetType()) return c.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool Like(object value, object pattern)
        {
            if (IsNull(value) || IsNull(pattern)) return false;
            var rx = "^" + System.Text.RegularExpressions.Regex.Escape(pattern.ToString()).Replace("%", ".*").Replace("_", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(value.ToString(), rx, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
        }
        public static object Arithmetic(BinaryOperatorType op, object a, object b)
        {
            if (IsNull(a) || IsNull(b)) return null;
            if (op == BinaryOperatorType.Plus && (a is string || b is string)) return a.ToString() + b;
            decimal x = Convert.ToDecimal(a), y = Convert.ToDecimal(b);
            switch (op)
            {
                case BinaryOperatorType.Plus: return x + y;
                case BinaryOperatorType.Minus: return x - y;
                case BinaryOperatorType.Multiply: return x * y;
                case BinaryOperatorType.Divide: return y == 0 ? (object)null : x / y;
                case BinaryOperatorType.Modulo: return y == 0 ? (object)null : x % y;
                case BinaryOperatorType.BitwiseAnd: return (long)x & (long)y;
                case BinaryOperatorType.BitwiseOr: return (long)x | (long)y;
                default: return (long)x ^ (long)y;
            }
        }
    }

    /// <summary>Reads the criteria language: [Prop], 'text', numbers, #date#, {guid}, ?, operators, And/Or/Not, In, Between, Is [Not] Null, functions.</summary>
    internal class CriteriaParser
    {
        readonly string s; readonly object[] parameters; int pos, paramIndex;
        public CriteriaParser(string text, object[] parameters) { s = text; this.parameters = parameters ?? new object[0]; }

        public CriteriaOperator ParseAll() { var c = Or(); Skip(); if (pos < s.Length) throw new FormatException("Unexpected text at " + pos + ": " + s.Substring(pos)); return c; }
        void Skip() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }
        bool Word(string w)
        {
            Skip();
            if (string.Compare(s, pos, w, 0, w.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            int end = pos + w.Length;
            if (char.IsLetter(w[w.Length - 1]) && end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_')) return false;
            pos = end; return true;
        }
        bool Sym(string t) { Skip(); if (string.CompareOrdinal(s, pos, t, 0, t.Length) != 0) return false; pos += t.Length; return true; }
        void Expect(string t) { if (!Sym(t)) throw new FormatException("'" + t + "' expected at " + pos); }

        CriteriaOperator Or() { var l = And(); while (Word("Or") || Sym("||")) l = GroupOperator.Combine(GroupOperatorType.Or, l, And()); return l; }
        CriteriaOperator And() { var l = Not(); while (Word("And") || Sym("&&")) l = GroupOperator.Combine(GroupOperatorType.And, l, Not()); return l; }
        CriteriaOperator Not() => Word("Not") || Sym("!") && !Sym("=") ? new UnaryOperator(UnaryOperatorType.Not, Not()) : Compare();
        CriteriaOperator Compare()
        {
            var l = Additive();
            if (Word("Is")) { bool not = Word("Not"); if (!Word("Null")) throw new FormatException("Null expected"); var u = new UnaryOperator(UnaryOperatorType.IsNull, l); return not ? new UnaryOperator(UnaryOperatorType.Not, u) : (CriteriaOperator)u; }
            bool notIn = false; int save = pos;
            if (Word("Not")) { notIn = true; }
            if (Word("In")) { Expect("("); var items = new List<CriteriaOperator>(); if (!Sym(")")) { do items.Add(Additive()); while (Sym(",")); Expect(")"); } var i = new InOperator(l, items.ToArray()); return notIn ? new UnaryOperator(UnaryOperatorType.Not, i) : (CriteriaOperator)i; }
            if (Word("Between")) { Expect("("); var a = Additive(); Expect(","); var b = Additive(); Expect(")"); var bt = new BetweenOperator(l, a, b); return notIn ? new UnaryOperator(UnaryOperatorType.Not, bt) : (CriteriaOperator)bt; }
            if (Word("Like")) { var bo = new BinaryOperator(l, Additive(), BinaryOperatorType.Like); return notIn ? new UnaryOperator(UnaryOperatorType.Not, bo) : (CriteriaOperator)bo; }
            if (notIn) pos = save;
            foreach (var (t, op) in new[] { ("<>", BinaryOperatorType.NotEqual), ("!=", BinaryOperatorType.NotEqual), ("==", BinaryOperatorType.Equal), ("<=", BinaryOperatorType.LessOrEqual), (">=", BinaryOperatorType.GreaterOrEqual), ("=", BinaryOperatorType.Equal), ("<", BinaryOperatorType.Less), (">", BinaryOperatorType.Greater) })
                if (Sym(t)) return new BinaryOperator(l, Additive(), op);
            return l;
        }
        CriteriaOperator Additive()
        {
            var l = Multiplicative();
            while (true)
            {
                if (Sym("+")) l = new BinaryOperator(l, Multiplicative(), BinaryOperatorType.Plus);
                else if (Sym("-")) l = new BinaryOperator(l, Multiplicative(), BinaryOperatorType.Minus);
                else return l;
            }
        }
        CriteriaOperator Multiplicative()
        {
            var l = Primary();
            while (true)
            {
                if (Sym("*")) l = new BinaryOperator(l, Primary(), BinaryOperatorType.Multiply);
                else if (Sym("/")) l = new BinaryOperator(l, Primary(), BinaryOperatorType.Divide);
                else if (Sym("%")) l = new BinaryOperator(l, Primary(), BinaryOperatorType.Modulo);
                else return l;
            }
        }
        CriteriaOperator Primary()
        {
            Skip();
            if (pos >= s.Length) throw new FormatException("Unexpected end of criteria");
            char c = s[pos];
            if (Sym("(")) { var inner = Or(); Expect(")"); return inner; }
            if (c == '[') { int end = s.IndexOf(']', pos); if (end < 0) throw new FormatException("']' expected"); var name = s.Substring(pos + 1, end - pos - 1); pos = end + 1; return new OperandProperty(name); }
            if (c == '\'')
            {
                var sb = new StringBuilder(); pos++;
                while (true) { if (pos >= s.Length) throw new FormatException("Unclosed string"); if (s[pos] == '\'') { if (pos + 1 < s.Length && s[pos + 1] == '\'') { sb.Append('\''); pos += 2; continue; } pos++; break; } sb.Append(s[pos++]); }
                return new OperandValue(sb.ToString());
            }
            if (c == '#') { int end = s.IndexOf('#', pos + 1); var d = s.Substring(pos + 1, end - pos - 1); pos = end + 1; return new OperandValue(DateTime.Parse(d, CultureInfo.InvariantCulture)); }
            if (c == '{') { int end = s.IndexOf('}', pos); var g = s.Substring(pos + 1, end - pos - 1); pos = end + 1; return new OperandValue(Guid.Parse(g)); }
            if (c == '?') { pos++; return new OperandValue(paramIndex < parameters.Length ? parameters[paramIndex++] : null); }
            if (c == '-' && pos + 1 < s.Length && char.IsDigit(s[pos + 1]) || char.IsDigit(c)) return Number();
            if (c == '-') { pos++; return new UnaryOperator(UnaryOperatorType.Minus, Primary()); }
            if (char.IsLetter(c) || c == '_')
            {
                int start = pos; while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_' || s[pos] == '.')) pos++;
                var id = s.Substring(start, pos - start);
                if (id.Equals("true", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                if (id.Equals("false", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                if (id.Equals("null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                if (Sym("("))
                {
                    var args = new List<CriteriaOperator>();
                    if (!Sym(")")) { do args.Add(Or()); while (Sym(",")); Expect(")"); }
                    if (Enum.TryParse(id, true, out FunctionOperatorType ft)) return new FunctionOperator(ft, args.ToArray());
                    return new FunctionOperator(id, args.ToArray());
                }
                return new OperandProperty(id);
            }
            throw new FormatException("Unexpected '" + c + "' at " + pos);
        }
        CriteriaOperator Number()
        {
            int start = pos; if (s[pos] == '-') pos++;
            while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.')) pos++;
            var text = s.Substring(start, pos - start);
            if (pos < s.Length && (s[pos] == 'm' || s[pos] == 'M')) { pos++; return new OperandValue(decimal.Parse(text, CultureInfo.InvariantCulture)); }
            if (text.Contains(".")) return new OperandValue(double.Parse(text, CultureInfo.InvariantCulture));
            return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) && l >= int.MinValue && l <= int.MaxValue ? new OperandValue((int)l) : new OperandValue(l);
        }
    }
}
