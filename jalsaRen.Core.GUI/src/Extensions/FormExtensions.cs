using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class FormExtensions
    {
        /// <summary>
        /// Extension method to help make windows and forms visible on top
        /// </summary>
        /// <param name="form"></param>
        public static void DisplayWindowToForeground(this Form form)
        {
            // Show has no effect on a window that is already visible, so a visible form is brought
            // forward through its handle instead.
            if (form.Visible) // if already shown set form in foreground top
            {
                APIWrapper.ShowWindow(form.Handle);
            }
            else
            {
                form.Show();
            }
        }

        public static void SetClassicStyle(this XtraForm form)
        {
            ClassicStyleController.SetClassicStyle(form.Appearance, form.LookAndFeel);
        }
    }
}
