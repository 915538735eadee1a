/*
 * A hyperlink label whose Text is replaced by the resource string named in Translate. The string
 * is read from the assembly given at construction, once when the control is created and again on
 * each SetCultureText call.
 */
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Resources;
using System.CodeDom;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace jalsaRen.Core.GUI.Common.Lang
{
    [ToolboxItem(true)]
    public class LangHyperLinkLabelControl : DevExpress.XtraEditors.HyperlinkLabelControl, ILangControl
    {

         /// <summary>
         /// The assembly of the code calling this constructor is the one searched for resource
         /// strings.
         /// </summary>
         public LangHyperLinkLabelControl() : this(Assembly.GetCallingAssembly())
        {
        }

        [Category("Appearance")]
        [Description("Resource string name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string Translate { get; set; }

        private readonly Assembly assembly;

        public LangHyperLinkLabelControl(Assembly assembly)
        {
            this.assembly = assembly;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SetCultureText();
        }

        /// <summary>
        /// Sets the correct text. Implements ILangControl interface.
        /// </summary>
        public void SetCultureText()
        {
            // A null or empty Translate leaves the current Text as it is.
            if (!string.IsNullOrEmpty(Translate))
            {
                Text = StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
            }
        }
    }

}
