/*
 * A hyperlink editor whose text comes from a resource string. The resource name in Translate is
 * looked up in the assembly fixed at construction, first when the control is created and again on
 * each SetCultureText call. When a style controller is set, the inner mask box also takes its
 * font.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.Resources;
using System.ComponentModel;
using System.Resources;
using System.Reflection;

namespace jalsaRen.Core.GUI.Common.Lang
{
    /// <summary>
    /// LangHyperLinkEdit
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(LangHyperLinkEdit))]
    public class LangHyperLinkEdit : HyperLinkEdit, ILangControl
    {
        /// <summary>
        /// The assembly of the code that calls this constructor becomes the resource source, so the
        /// control reads strings from the assembly that creates it.
        /// </summary>
        public LangHyperLinkEdit() : this(Assembly.GetCallingAssembly())
        {
        }

        [Category("Appearance")]
        [Description("Resource string name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string Translate { get; set; }

        private readonly Assembly assembly;

        public LangHyperLinkEdit(Assembly assembly)
        {
            this.assembly = assembly;
        }


        /// <summary>
        /// The base creation runs first, and then the resource text replaces whatever Text the
        /// control held.
        /// </summary>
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
            // A null or empty Translate leaves the current Text unchanged.
            if (string.IsNullOrEmpty(Translate))
            {
                return;
            }

            Text = StaticCachedResourceStringManager.GetResourceString(this.assembly, Translate);
        }

        protected override void UpdateMaskBoxProperties(bool always)
        {
            base.UpdateMaskBoxProperties(always);

            if (this.StyleController is null)
            {
                return;
            }

            // This is set after the base call, so it overrides whatever font the base update left
            // on the mask box.
            this.MaskBox.Font = this.StyleController.Appearance.Font;
        }
    }
}
