// Stand-in for DevExpress XtraEditors scroll bars, navigator and format rules (not the real library): plain WinForms written from what this project calls.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public interface IScrollBar { int Value { get; set; } int Minimum { get; } int Maximum { get; } bool IsVertical { get; } }

    public class HScrollBar : System.Windows.Forms.HScrollBar, IScrollBar
    {
        ViewInfo.ScrollBarViewInfo viewInfo;
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        /// <summary>
        /// ScrollBarMode and LookAndFeel are only stored in this stub and change nothing, since the
        /// bar is the plain WinForms control; DevExpress scroll bars draw themselves by look and
        /// feel and scroll mode.
        /// </summary>
        public ScrollUIMode ScrollBarMode { get; set; }
        public bool IsVertical => false;
        public ViewInfo.ScrollBarViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateScrollBarViewInfo());
        protected virtual ViewInfo.ScrollBarViewInfo CreateScrollBarViewInfo() => new ViewInfo.ScrollBarViewInfo(this);
    }
    public class VScrollBar : System.Windows.Forms.VScrollBar, IScrollBar
    {
        ViewInfo.ScrollBarViewInfo viewInfo;
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public ScrollUIMode ScrollBarMode { get; set; }
        public bool IsVertical => true;
        public ViewInfo.ScrollBarViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateScrollBarViewInfo());
        protected virtual ViewInfo.ScrollBarViewInfo CreateScrollBarViewInfo() => new ViewInfo.ScrollBarViewInfo(this);
    }
    public enum ScrollUIMode { Default, Desktop, Touch, Fluent }

    public enum NavigatorButtonType { Custom, First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }

    public class NavigatorButtonClickEventArgs : HandledEventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButtonType button) { ButtonType = button; }
        public NavigatorButtonType ButtonType { get; }
        /// <summary>
        /// Each read builds a new NavigatorButton from ButtonType alone, so its Hint, Tag and
        /// Enabled are defaults and changes to it reach no button in the navigator; in DevExpress,
        /// Button is the button that was clicked.
        /// </summary>
        public NavigatorButton Button => new NavigatorButton(ButtonType);
    }
    public class NavigatorButton { public NavigatorButton(NavigatorButtonType type) { ButtonType = type; } public NavigatorButtonType ButtonType { get; } public bool Enabled { get; set; } = true; public bool Visible { get; set; } = true; public string Hint { get; set; } public object Tag { get; set; } }
    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    /// <summary>A row navigator bar: one plain button per navigator button.</summary>
    public class ControlNavigator : BaseControl, INavigatorOwner
    {
        readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Margin = Padding.Empty };
        NavigatorButtonsBase buttons;
        public ControlNavigator() { Controls.Add(panel); Height = 24; }
        public NavigatorButtonsBase Buttons => buttons ?? (buttons = CreateButtons());
        protected virtual NavigatorButtonsBase CreateButtons() => new ControlNavigatorButtons(this);
        public NavigatorButtons.INavigatableControl NavigatableControl { get; set; }
        public bool TextLocation { get; set; }
        public bool ShowToolTips { get; set; }
        public event NavigatorButtonClickEventHandler ButtonClick;
        protected bool RaiseButtonClick(NavigatorButtonType type) { var e = new NavigatorButtonClickEventArgs(type); ButtonClick?.Invoke(this, e); return e.Handled; }
        protected override void OnCreateControl() { base.OnCreateControl(); Refresh(); }

        /// <summary>Shows the visible buttons; a click raises ButtonClick, then runs the button unless handled.</summary>
        public override void Refresh()
        {
            panel.Controls.Clear();
            foreach (var b in Buttons.ButtonCollection.Where(x => x.Visible))
            {
                var helper = b;
                // Each navigator button here is a flat WinForms button labelled with a text symbol
                // from Symbol, unlike DevExpress, which draws skinned image buttons.
                var btn = new Button { Text = Symbol(b.ButtonType), Width = 24, Height = 20, Enabled = b.Enabled, Margin = Padding.Empty, FlatStyle = FlatStyle.Flat };
                if (!string.IsNullOrEmpty(b.Hint)) new ToolTip().SetToolTip(btn, b.Hint);
                btn.Click += (s, e) => { if (!RaiseButtonClick(helper.ButtonType)) helper.Click(); Refresh(); };
                panel.Controls.Add(btn);
            }
            base.Refresh();
        }
        static string Symbol(NavigatorButtonType t)
        {
            switch (t)
            {
                case NavigatorButtonType.First: return "|<"; case NavigatorButtonType.PrevPage: return "<<"; case NavigatorButtonType.Prev: return "<";
                case NavigatorButtonType.Next: return ">"; case NavigatorButtonType.NextPage: return ">>"; case NavigatorButtonType.Last: return ">|";
                case NavigatorButtonType.Append: return "+"; case NavigatorButtonType.Remove: return "-"; case NavigatorButtonType.Edit: return "e";
                case NavigatorButtonType.EndEdit: return "ok"; case NavigatorButtonType.CancelEdit: return "x"; default: return "...";
            }
        }
    }

    /// <summary>Base of the conditional-format rules: IsFit tells whether a value (of a row) meets the rule.</summary>
    public abstract class FormatConditionRuleBase
    {
        public string PredefinedName { get; set; }
        public virtual void Assign(FormatConditionRuleBase rule) { if (rule != null) PredefinedName = rule.PredefinedName; }
        public virtual bool IsFit(object value, Func<string, object> row) => false;
    }

    public enum FormatCondition { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }
    public enum FormatConditionValueType { Automatic, Number, Percent }

    /// <summary>A rule that gives matching cells or rows an appearance.</summary>
    public abstract class FormatConditionRuleAppearanceBase : FormatConditionRuleBase
    {
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
        public override void Assign(FormatConditionRuleBase rule) { base.Assign(rule); if (rule is FormatConditionRuleAppearanceBase a) Appearance.Assign(a.Appearance); }
    }

    public class FormatConditionRuleValue : FormatConditionRuleAppearanceBase
    {
        public FormatCondition Condition { get; set; }
        public string Expression { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public override bool IsFit(object value, Func<string, object> row)
        {
            int C(object v) => Data.Filtering.FilterValues.Compare(value, v);
            switch (Condition)
            {
                case FormatCondition.Equal: return C(Value1) == 0;
                case FormatCondition.NotEqual: return C(Value1) != 0;
                case FormatCondition.Less: return C(Value1) < 0;
                case FormatCondition.LessOrEqual: return C(Value1) <= 0;
                case FormatCondition.Greater: return C(Value1) > 0;
                case FormatCondition.GreaterOrEqual: return C(Value1) >= 0;
                case FormatCondition.Between: return C(Value1) >= 0 && C(Value2) <= 0;
                case FormatCondition.NotBetween: return C(Value1) < 0 || C(Value2) > 0;
                case FormatCondition.Expression: return row != null && (Data.Filtering.CriteriaOperator.TryParse(Expression)?.Fit(row) ?? false);
                default: return false;
            }
        }
    }

    public class FormatConditionRuleExpression : FormatConditionRuleAppearanceBase
    {
        public string Expression { get; set; }
        public override bool IsFit(object value, Func<string, object> row) => row != null && (Data.Filtering.CriteriaOperator.TryParse(Expression)?.Fit(row) ?? false);
    }

    public class FormatConditionRuleContains : FormatConditionRuleAppearanceBase
    {
        public System.Collections.IList Values { get; set; }
        public override bool IsFit(object value, Func<string, object> row) => Values != null && Values.Cast<object>().Any(v => Data.Filtering.FilterValues.Compare(value, v) == 0);
    }

    /// <summary>Base of the rules that scale a value between a minimum and a maximum.</summary>
    public abstract class FormatConditionRuleMinMaxBase : FormatConditionRuleBase
    {
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; }
        /// <summary>
        /// GetRatio never reads MinimumType or MaximumType and always takes Minimum and Maximum as
        /// plain numbers; in DevExpress, Automatic and Percent derive the bounds from the column's
        /// data.
        /// </summary>
        public FormatConditionValueType MinimumType { get; set; }
        public FormatConditionValueType MaximumType { get; set; }
        public override bool IsFit(object value, Func<string, object> row) => value != null && !(value is DBNull);
        /// <summary>Where the value lies between minimum and maximum, 0..1.</summary>
        public double GetRatio(object value)
        {
            if (!IsFit(value, null) || Maximum == Minimum) return 0;
            try { return Math.Max(0, Math.Min(1, (double)((Convert.ToDecimal(value) - Minimum) / (Maximum - Minimum)))); } catch (FormatException) { return 0; } catch (InvalidCastException) { return 0; }
        }
    }

    public class FormatConditionRuleDataBar : FormatConditionRuleMinMaxBase
    {
        public System.Drawing.Color AxisColor { get; set; }
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
    }

    public class FormatConditionRule2ColorScale : FormatConditionRuleMinMaxBase
    {
        public System.Drawing.Color MinimumColor { get; set; }
        public System.Drawing.Color MaximumColor { get; set; }
        /// <summary>The colour between MinimumColor and MaximumColor for the value.</summary>
        public System.Drawing.Color GetColor(object value)
        {
            double r = GetRatio(value);
            int Mix(int a, int b) => (int)Math.Round(a + (b - a) * r);
            return System.Drawing.Color.FromArgb(Mix(MinimumColor.A, MaximumColor.A), Mix(MinimumColor.R, MaximumColor.R), Mix(MinimumColor.G, MaximumColor.G), Mix(MinimumColor.B, MaximumColor.B));
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ScrollBarViewInfo
    {
        public ScrollBarViewInfo(IScrollBar scrollBar) { ScrollBar = scrollBar; }
        public IScrollBar ScrollBar { get; }
        public virtual int ButtonWidth => System.Windows.Forms.SystemInformation.VerticalScrollBarArrowHeight;
    }

    public class SkinScrollBarPainter : Utils.Drawing.ObjectPainter
    {
        public SkinScrollBarPainter(Skins.ISkinProvider provider) { Provider = provider; }
        public Skins.ISkinProvider Provider { get; }
        public virtual int ThumbMinWidth => 8;
    }

    public class MemoEditViewInfo : TextEditViewInfo
    {
        public MemoEditViewInfo(Repository.RepositoryItem item) : base(item) { }
        /// <summary>The height the text needs at the width.</summary>
        public int CalcHeight(Utils.Drawing.GraphicsCache cache, int width)
        {
            var f = Item?.Appearance.GetFont() ?? System.Windows.Forms.Control.DefaultFont;
            var text = (OwnerEdit as TextEdit)?.Text ?? DisplayText;
            return System.Windows.Forms.TextRenderer.MeasureText(text.Length == 0 ? " " : text, f, new System.Drawing.Size(Math.Max(1, width), int.MaxValue), System.Windows.Forms.TextFormatFlags.WordBreak | System.Windows.Forms.TextFormatFlags.TextBoxControl).Height + 4;
        }
    }
}
