using System;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;

namespace jalsaRen.Core.GUI.Common.Forms
{
    /// <summary>
    /// Form border painter without default caption and symbols.
    /// </summary>
    /// <seealso cref="DevExpress.Skins.XtraForm.FormPainter" />
    public class NoBorderFormPainter : FormPainter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoBorderFormPainter" /> class.
        /// </summary>
        /// <param name="owner">The owner. (painted form)</param>
        /// <param name="provider">The provider. (skin)</param>
        /// <exception cref="ArgumentNullException">owner</exception>
        public NoBorderFormPainter(Control owner, ISkinProvider provider)
          : base(owner, provider)
        {
        }

        protected override bool IsDrawCaption => false;

        /// <summary>
        /// Zero margins remove the frame entirely, so the client area fills the whole form.
        /// </summary>
        public override SkinPaddingEdges Margins => new SkinPaddingEdges(0);
    }
}
