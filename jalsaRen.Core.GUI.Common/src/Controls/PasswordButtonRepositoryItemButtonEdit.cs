/*
 * Repository item behind PasswordBox: it masks input by default, hides its button collection from
 * the designer and suppresses the base default button. CreateDefaultButtons then rebuilds the
 * collection with a hidden reveal button and, optionally, a generate button.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Extensions;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Common.Controls
{
    internal class PasswordButtonRepositoryItemButtonEdit : RepositoryItemButtonEdit
    {
        public PasswordButtonRepositoryItemButtonEdit()
        {
            UseSystemPasswordChar = true;
        }

        public EditorButton ShowGeneratePasswordButton { get; private set; }
        public EditorButton ShowPasswordButton { get; private set; }

        /// <summary>
        /// Hidden from the designer and not serialized, because CreateDefaultButtons clears and
        /// refills the collection at runtime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override EditorButtonCollection Buttons => base.Buttons;

        /// <summary>
        /// Re-exposes the base SetOwnerEdit as internal so PasswordBox.CreateRepositoryItem can
        /// bind itself as owner.
        /// </summary>
        internal new void SetOwnerEdit(BaseEdit edit)
        {
            base.SetOwnerEdit(edit);
        }

        /// <summary>
        /// Left empty so the base class adds no default button before CreateDefaultButtons runs.
        /// </summary>
        public override void CreateDefaultButton()
        {
        }

        internal void CreateDefaultButtons(bool showGenerateNewPassword)
        {
            Buttons.Clear();


            var showPasswordButtonImageOptions = new EditorButtonImageOptions
            {
                Image = 
                    ResourceManager.Instance.GetIconAsBitmap( "ShowPassword", IconSizes.Size12 )
            };

            // Starts hidden; PasswordBox shows it as text is entered or generated.
            ShowPasswordButton = new EditorButton(showPasswordButtonImageOptions)
            {
                ToolTip = this.GetResourceString("ShowPasswordToolTip"),
                Visible = false
            };
            Buttons.Add(ShowPasswordButton);
            
            // When generation is off, ShowGeneratePasswordButton is not assigned by this call.
            if (!showGenerateNewPassword)
            {
                return;
            }
            
            var generateButtonImageOptions  = new EditorButtonImageOptions
            {
                Image = 
                    ResourceManager.Instance.GetIconAsBitmap( "GeneratePassword", IconSizes.Size12 )
            };

            ShowGeneratePasswordButton = new EditorButton(generateButtonImageOptions)
            {
                ToolTip = this.GetResourceString("GenerateNewPasswordToolTip")
            };
            Buttons.Add(ShowGeneratePasswordButton);
        }
    }
}
