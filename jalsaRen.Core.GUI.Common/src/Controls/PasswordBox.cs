/*
 * Extends a DevExpress button editor into a masked password field with a hold-to-reveal button, an
 * optional generate button and a validation check against a minimum length and the current
 * password. The editor's repository item is replaced with PasswordButtonRepositoryItemButtonEdit,
 * whose buttons are built in OnCreateControl; until then ShowPasswordButton is null.
 * OnEditValueChanging decides when the reveal button appears for typed input. Programmatic Text
 * assignments skip that logic through suppressShowPasswordButtonChanges. A generated password that
 * is currently revealed is the only case in which copying is allowed from the context menu or with
 * Ctrl+C.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Common.Controls
{
    public class PasswordBox : ButtonEdit
    {
        /// <summary>
        /// Value indicating whether is this instance of control used for creating new password.
        /// </summary>
        /// <remarks>
        /// <para><see langword="true"/> - New password is generated (or inserted manually) into control.</para>
        /// <para><see langword="false"/> - Old password (e.g. when password is changed) exists in control.</para>
        /// </remarks>
        [Category("jalsaRen")]
        [Description("Value indicating whether is this instance of control used for creating new password.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool ShowGenerateNewPasswordButton { get; set; } = true;

        /// <summary>
        /// The minimum password length.
        /// </summary>
        [Category("jalsaRen")]
        [Description("The minimum password length.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(5)]
        public int MinPasswordLength { get; set; } = 5;

        /// <summary>
        /// Set once the built-in Copy menu item has been swapped for the custom one, so the swap
        /// runs only on the first menu display.
        /// </summary>
        private bool contextMenuInitialized;
        /// <summary>
        /// True only while the Text setter runs, so OnEditValueChanging leaves reveal-button
        /// visibility alone for programmatic assignments.
        /// </summary>
        private bool suppressShowPasswordButtonChanges;
        /// <summary>
        /// Cleared on every edit value change and set only after a generated password is written,
        /// so any later edit turns copying off again.
        /// </summary>
        private bool isPasswordGenerated;

        /// <summary>
        /// Hooked here rather than in OnCreateControl so the copy handling is in place for every
        /// menu display.
        /// </summary>
        public PasswordBox()
        {
            Properties.BeforeShowMenu += OnBeforeShowContextMenu;
        }

        /// <summary>
        /// Gets or sets a value depending on user's interaction with a control.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The try/finally resets the flag even if the base setter throws, so later typing
                // still updates the reveal button.
                suppressShowPasswordButtonChanges = true;
                try
                {
                    base.Text = value;
                }
                finally
                {
                    suppressShowPasswordButtonChanges = false;
                }
            }
        }

        /// <summary>
        /// Valid only because CreateRepositoryItem always creates this subclass.
        /// </summary>
        private PasswordButtonRepositoryItemButtonEdit PasswordProperties => (PasswordButtonRepositoryItemButtonEdit)Properties;

        /// <summary>
        /// Validates whether the entered password respects rules.
        /// </summary>
        /// <returns><see langword="true"/> if current control value is valid; otherwise, <see langword="false"/>.</returns>
        public bool Validate(
            string currentPassword,
            out string validationFailedMessage)
        {
            // The length check runs first, so a short password that also equals currentPassword
            // reports only the length message; with MinPasswordLength 5, "abc" fails here and 5 is
            // formatted into the message.
            if (Text.Length < MinPasswordLength)
            {
                validationFailedMessage = string.Format(
                    StaticCachedResourceStringManager.GetSharedResourceString("WarnPasswordInsufficientLength"),
                    MinPasswordLength);
                return false;
            }

            // Ordinal string equality, so a case difference from currentPassword passes.
            if (Text == currentPassword)
            {
                validationFailedMessage = StaticCachedResourceStringManager.GetSharedResourceString(
                    "WarnNewPasswordCannotBeTheSameAsOldPassword");
                return false;
            }

            validationFailedMessage = null;
            return true;
        }
        
        /// <summary>
        /// Creates the repository item to use any new item editor.
        /// </summary>
        protected sealed override void CreateRepositoryItem()
        {
            // Substitutes the custom repository item so the buttons and default masking come from
            // that class; SetOwnerEdit is reached through its internal wrapper.
            fProperties = new PasswordButtonRepositoryItemButtonEdit();
            ((PasswordButtonRepositoryItemButtonEdit)fProperties).SetOwnerEdit(this);
        }

        /// <summary>Raises the CreateControl event. </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Rebuilds the button collection, so ShowGeneratePasswordButton exists only when the
            // property is true and is subscribed only then.
            PasswordProperties.CreateDefaultButtons(this.ShowGenerateNewPasswordButton);

            if (ShowGenerateNewPasswordButton)
            {
                PasswordProperties.ShowGeneratePasswordButton.Click += this.OnGeneratePasswordButtonClick;
            }
            
            // Pressing the reveal button unmasks the text, and the MouseUp handler below masks it
            // again, so the password shows only while the button is held.
            this.Properties.ButtonPressed += (sender, e) =>
            {
                if (e.Button != PasswordProperties.ShowPasswordButton)
                {
                    return;
                }

                Properties.UseSystemPasswordChar = false;
            };

            this.Properties.MouseUp += (sender, e) =>
            {
                if (!this.Properties.UseSystemPasswordChar)
                {
                    this.Properties.UseSystemPasswordChar = true;
                }
            };
        }

        /// <summary>Raises the EditValueChanging event. </summary>
        /// <param name="e">ChangingEventArgs</param>
        protected override void OnEditValueChanging(ChangingEventArgs e)
        {
            base.OnEditValueChanging(e);

            // Reset before the early returns so that every value change, including the generate
            // handler's own Text assignment, clears the flag; the generate handler therefore sets
            // it to true afterwards.
            isPasswordGenerated = false;

            // Null before OnCreateControl has built the buttons.
            if (PasswordProperties.ShowPasswordButton == null)
            {
                return;
            }

            if (suppressShowPasswordButtonChanges)
            {
                return;
            }

            var newValueLength = ((string) e.NewValue)?.Length ?? 0;
            if (newValueLength == 0)
            {
                PasswordProperties.ShowPasswordButton.Visible = false;
            }
            else
            {
                var oldValueLength = ((string) e.OldValue)?.Length ?? 0;

                // The button is shown only when text appears in an empty box or grows to exactly
                // one character. Typing the first character (0 to 1) or pasting "abc" into an
                // empty box (0 to 3) shows it. Typing on (1 to 2), deleting (3 to 2) or replacing
                // five characters with one (5 to 1) returns early and keeps the current
                // visibility.
                if ((oldValueLength != 0 && newValueLength != 1) || oldValueLength > newValueLength)
                {
                    return;
                }

                PasswordProperties.ShowPasswordButton.Visible = newValueLength > 0;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            PasswordProperties.ShowPasswordButton.Visible = false;
        }

        private void OnGeneratePasswordButtonClick(object sender, EventArgs e)
        {
            // The length is at least 14: it is 14 with the default minimum of 5 and 20 with a
            // minimum of 20.
            Text = PasswordGenerator.GeneratePassword(Math.Max(14, MinPasswordLength));
            // Set explicitly because the Text setter suppressed the visibility logic.
            PasswordProperties.ShowPasswordButton.Visible = true;
            isPasswordGenerated = true;
        }

        private void OnBeforeShowContextMenu(object sender, BeforeShowMenuEventArgs e)
        {
            var defaultCopyMenuItem = ((DXSubMenuItem) e.Menu).Items.FirstOrDefault(x => (StringId) x.Tag == StringId.TextEditMenuCopy);
            
            // Replaces the built-in Copy item at its original index, with its images, by an item
            // that calls OnCopyMenuItemClick.
            if (!contextMenuInitialized)
            {
                var copyItemIndex = ((DXSubMenuItem) e.Menu).Items.IndexOf(defaultCopyMenuItem);
                var dxMenuItemTextEdit = new DXMenuItemTextEdit(
                    StringId.TextEditMenuCopy,
                    OnCopyMenuItemClick,
                    defaultCopyMenuItem.ImageOptions.Image,
                    defaultCopyMenuItem.ImageOptions.SvgImage);

                ((DXSubMenuItem) e.Menu).Items.Remove(defaultCopyMenuItem);
                ((DXSubMenuItem) e.Menu).Items.Insert(copyItemIndex, defaultCopyMenuItem = dxMenuItemTextEdit);
                contextMenuInitialized = true;
            }

            // Re-evaluated on every menu display, because the reveal button's visibility and the
            // generated flag change between displays.
            defaultCopyMenuItem.Enabled = isPasswordGenerated && PasswordProperties.ShowPasswordButton.Visible;
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // In every other case the keys fall through to the base editor's default handling.
            if (e.Control && isPasswordGenerated && PasswordProperties.ShowPasswordButton.Visible)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        CopySelectedText();
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        break;
                    // Ctrl+X is swallowed without any action, so a revealed generated password can
                    // be copied but not cut.
                    case Keys.X:
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        break;
                }
            }

            base.OnKeyDown(e);
        }

        private void OnCopyMenuItemClick(object sender, EventArgs e)
        {
            this.CopySelectedText();
        }

        private void CopySelectedText()
        {
            // With no selection the whole password is copied; an empty box copies nothing.
            if (!string.IsNullOrEmpty(this.Text))
                Clipboard.SetText(SelectionLength == 0 ? this.Text : SelectedText);
        }
    }
}
