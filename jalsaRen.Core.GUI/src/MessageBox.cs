/*
 * Shows DevExpress message boxes that all carry the same fixed caption, differing in how the
 * message text is resolved. SystemMessageShow and Show(string) treat the text as a key into the
 * shared ResourceManager. Show with a dialog asks that dialog for its own form resource string.
 * The ShowUnlocalized overloads display the text unchanged.
 */
using System.Windows.Forms;

using DevExpress.XtraEditors;

using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Окно системных сообщений.
    /// </summary>
    public class MessageBox
    {
        public static DialogResult SystemMessageShow(jalsaRenDialog dlg, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XtraMessageBox.Show(dlg, ResourceManager.GetResourceString(text), "jalsaRen 3.0", buttons, icon);
        }

        public static DialogResult SystemMessageShow(jalsaRenDialog dlg, string text, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton)
        {
            return XtraMessageBox.Show(dlg, ResourceManager.GetResourceString(text), "jalsaRen 3.0", buttons, icon, defaultButton);
        }

        public static DialogResult Show(jalsaRenDialog dlg, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // When a dialog is given, the key is looked up through that dialog's own resources;
            // when it is null, the call falls back to SystemMessageShow, which uses the shared
            // resource lookup and a null owner.
            if (dlg != null)
            {
                return XtraMessageBox.Show(dlg, dlg.GetFormResourceString(text), "jalsaRen 3.0", buttons, icon);
            }
            return SystemMessageShow(dlg, text, buttons, icon);
        }

        public static DialogResult ShowText(OutlookDialog dlg, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // A null dialog shows the text exactly as given, with no owner window; a non-null
            // dialog sends it to SystemMessageShow, where it is looked up as a resource key.
            if (dlg == null)
            {
                return XtraMessageBox.Show(dlg, text, "jalsaRen 3.0", buttons, icon);
            }
            return SystemMessageShow(dlg, text, buttons, icon);
        }

        public static DialogResult Show(string type)
        {
            return XtraMessageBox.Show(ResourceManager.GetResourceString(type), "jalsaRen 3.0",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static DialogResult ShowUnlocalized(string type)
        {
            return XtraMessageBox.Show(type, "jalsaRen 3.0", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static DialogResult ShowUnlocalized(string type, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XtraMessageBox.Show(type, "jalsaRen 3.0", buttons, icon);
        }

        public static DialogResult ShowUnlocalized(Form form, string type, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XtraMessageBox.Show(form, type, "jalsaRen 3.0", buttons, icon);
        }
    }
}
