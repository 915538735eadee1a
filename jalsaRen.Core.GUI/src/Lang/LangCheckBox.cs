/*
 * A DevExpress check box that sets its caption from a resource string, looked up by the name in
 * Translate within an assembly fixed at construction. The lookup runs once when the control is
 * first created at runtime, and SetCultureText can be called again later to refresh the caption.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.GUI.Lang
{
	/// <summary>
	/// Check box with a caption translated from a resource string.
	/// </summary>
    [System.Drawing.ToolboxBitmap(typeof(LangCheckBox))]
	[System.ComponentModel.ToolboxItem(true)]
	public class LangCheckBox : DevExpress.XtraEditors.CheckEdit
	{
        #region Private fields
        /// <summary>
        /// Assembly whose resources LangResource searches; each constructor sets it once.
        /// </summary>
        private System.Reflection.Assembly assembly;
        private string m_translate;
        #endregion

        #region Public properties

        [Category("Appearance"), DefaultValue(""), Description("Resource string name."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Translate
        {
            get
            {
                return m_translate;
            }
            set
            {
                m_translate = value;
            }
        }
        #endregion

        public LangCheckBox()
        {
            // Captures the assembly of the code that called this constructor, such as the form's
            // assembly, rather than this library's.
            assembly = System.Reflection.Assembly.GetCallingAssembly();
		}

		protected LangCheckBox(System.Reflection.Assembly callingAssembly) 
		{  
			assembly = callingAssembly;
		}

        protected override void OnCreateControl()
		{
			base.OnCreateControl();
            // At design time the caption typed in the designer stays.
            if (!DesignMode)
            {
                try
                {
                    // If the resource is missing, the exception is swallowed and the caption keeps
                    // its current text.
                    this.SetCultureText();
                }
                catch (System.Resources.MissingManifestResourceException)
                {
                }
            }
        }

        public void SetCultureText()
        {
            // A null or empty name leaves Text untouched.
            if (Translate != null && Translate != String.Empty)
            {
                this.Text = LangResource.GetResourceString(this.assembly, Translate);
            }
        }
    }
}
