/*
 * Opens two dialogs from the common GUI library and pumps messages once so they are shown and laid
 * out. It then checks captions and labels from the string table, that the named fields exist and
 * are visible, and that the properties return what the constructor or an edit put in. Controls are
 * reached by their designer names through a recursive Find, whose [0] throws if a name is missing.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Dialogs;
using Xunit;

namespace jalsaRen.Core.GUI.Common.Tests
{
    /// <summary>
    /// jalsaRen.Core.GUI.Common's dialogs open under Xvfb with their texts from the assembly's string table and hold their values.
    /// </summary>
    public class DialogTests
    {
        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        [Fact]
        public void PasswordDialogOpensAndHoldsThePasswords()
        {
            using (var dialog = new PasswordDialog("http://127.0.0.1:1/jalsaRenWS.asmx", "admin", "old-secret"))
            {
                dialog.Show();
                // DoEvents handles the pending show and layout messages before the visibility
                // checks.
                Application.DoEvents();

                Assert.True(dialog.Visible);
                Assert.Equal("Create new password", dialog.Text);
                Assert.Equal("New password:", Find<LabelControl>(dialog, "lblNewPassword").Text);
                Assert.True(Find<Control>(dialog, "txtCurrentPassword").Visible);
                Assert.True(Find<Control>(dialog, "txtPassword").Visible);

                // The current password given to the constructor comes back unchanged, and
                // RememberPassword starts out true.
                Assert.Equal("old-secret", dialog.CurrentPassword);
                Assert.True(dialog.RememberPassword);
                Find<TextEdit>(dialog, "txtPassword").Text = "N3w-secret!";
                // Password follows the text of txtPassword right away, with no message pumping in
                // between.
                Assert.Equal("N3w-secret!", dialog.Password);
            }
        }

        [Fact]
        public void EmailCampaignDialogShowsTheAddressAndAllowsOkOnlyWithAPassword()
        {
            using (var dialog = new RegisterEmailCampaignDialog("news@example.com"))
            {
                dialog.Show();
                Application.DoEvents();

                Assert.Equal("Email campaign account", dialog.Text);
                Assert.Equal("Email address:", Find<LabelControl>(dialog, "lblEmailAddress").Text);
                Assert.True(Find<TextBox>(dialog, "tbEmailAddress").Visible);
                Assert.Equal("news@example.com", Find<TextBox>(dialog, "tbEmailAddress").Text);

                var ok = Find<Control>(dialog, "btnOk");
                // OK starts disabled with an empty password box; setting the box's Text is enough
                // to enable it.
                Assert.False(ok.Enabled);
                Find<TextBox>(dialog, "tbPassword").Text = "secret";
                Assert.True(ok.Enabled);
            }
        }
    }
}
