/*
 * Layout group that prints under its caption and replaces the inherited item-text options with a
 * TextToControlDistanceExposingOptionsItemTextGroup. Both constructors install that object right
 * after base construction. Hiding the group to customization lets LayoutItemsHelper handle it
 * before the base hides it.
 */
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Layout;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using System.Reflection;

namespace jalsaRen.Core.GUI.Lang
{
    /// <summary>
    /// Контейнер для контролов (CheckEdit, TextEdit и тд..)
    /// Должен использоватся для разделения контролов по смыслу (группируется по смыслу или по компоновке/дизайну)
    /// </summary>
    public class PrintableLangLayoutControlGroup : LangLayoutControlGroup, IPrintableGroupBox
    {
        public PrintableLangLayoutControlGroup()
            :base(Assembly.GetCallingAssembly())
        {
            CreateOptionsItemTextGroup();
        }

        public PrintableLangLayoutControlGroup(LayoutGroup parent)
            : base(parent)
        {
            CreateOptionsItemTextGroup();
        }

        #region IPrintableGroup members

        public virtual string PrintLabel => Text;

        #endregion

        #region LayoutGroup members

        public override void HideToCustomization()
        {
            LayoutItemsHelper.HideToCustomization(this);
            base.HideToCustomization();
        }

        #endregion

        private void CreateOptionsItemTextGroup()
        {
            var newOptionsItemText = new TextToControlDistanceExposingOptionsItemTextGroup(this);
            // LayoutGroup keeps these options in a private field named optionsItemTextCore, so the
            // field is overwritten by reflection instead of a property.
            ReflectionHelper.SetPrivateMemberOfClass(this, typeof(LayoutGroup), "optionsItemTextCore", newOptionsItemText);
            // Reading OptionsItemText back confirms the replacement took effect. A different
            // object makes construction fail with InvalidOperationException rather than go on with
            // the default options.
            if (OptionsItemText != newOptionsItemText)
            {
                throw new System.InvalidOperationException("OptionsItemText was not set to TextAlignLocalOptionsItemTextGroup");
            }
        }
    }
}
