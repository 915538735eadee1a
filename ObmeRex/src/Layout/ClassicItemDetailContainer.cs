/*
 * Builds a fill-docked layout of project detail editors in titled groups, with a note pane beside
 * a custom-fields item, and exposes that layout through the LayoutControl override; the
 * constructor creates everything through the designer's InitializeComponent.
 */
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.FormsCommon;

namespace ObmeRex.Layout
{
    public partial class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        private System.ComponentModel.IContainer components;

        #region Field Declarations
        /// <summary>
        /// Rich-text editor that the designer binds to the "Note" field and places in the Note
        /// group.
        /// </summary>
        private jalsaRenRichEdit txtNote;
        #endregion

        #region Constructor Declarations

        public ClassicItemDetailContainer()
        {
            InitializeComponent();
        }

        #endregion

        #region Property Declarations - PublicProperties

        public override jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get
            {
                // Set only by InitializeComponent, so this is null until the constructor has run.
                return layoutControl;
            }
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
