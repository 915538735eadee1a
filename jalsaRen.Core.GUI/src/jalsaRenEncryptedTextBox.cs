using System.Drawing;

using System.Linq;


using System.Windows.Forms;




using jalsaRen.Core;

using jalsaRen.Core.Data;

using jalsaRen.Core.Data.Permissions;

using jalsaRen.Core.Modules;



namespace jalsaRen.Core.GUI

{
    using System.ComponentModel;

    /// <summary>

    /// Represents Plain text input object which doesn't open another editor for complex input.

    /// </summary>

    [ToolboxItem(true)]

    [ToolboxBitmap(typeof(jalsaRenEncryptedTextBox))]

    public class jalsaRenEncryptedTextBox : jalsaRenTextBox

    {

        #region [====== LoadItem ======]



        /// <summary>

        /// Loads fields from item value and initializes ControlValueChanged event handlers

        /// </summary>

        /// <param name="diItem">Item to load control's value from</param>

        /// <param name="isUpdating">Tells if the item is in updating mode</param>

        public override void LoadItem(OutlookItem diItem, bool isUpdating)

        {

            // A missing Field or item loads as null, which is shown as an empty string.
            object value = string.IsNullOrEmpty(Field) || diItem == null ? null : diItem[Field];

            SetControlValue(value);

            // Reset after SetControlValueFromString, which always sets isChanged to true.
            isChanged = false;

        }

        #endregion

        #region [====== SetControlValue ======]



        /// <summary>

        /// Sets control's value from value param

        /// </summary>

        /// <param name="value"></param>

        public override void SetControlValue(object value)

        {

            SetControlValueFromString(value != null ? value.ToString() : null);

        }



        /// <summary>

        /// Sets control's value from value param as string representation of value - it sets visual representation of value to the user.

        /// Converts value with ControlsValuesFormat;

        /// </summary>

        /// <param name="value"></param>

        public override void SetControlValueFromString(string value)

        {

            // A hidden field shows only the placeholder text and is never decrypted.
            if (Permission == ControlPermissionType.Disabled)

            {

                Text = ControlPermissions.DISABLED_CONTROL_TEXT;

                return;                

            }



            // The stored field holds the encrypted form; only the decrypted text is put in the
            // box.
            Text = value != null ? Security.Decrypt(value.ToString()) : "";



            this.isChanged = true;

        }



        #endregion

        #region [====== SaveIntoItem ======]



        /// <summary>

        /// Saves control value into (typically) OutlookItem

        /// </summary>

        /// <param name="diItem">Where to sets the control's property or field value</param>

        public override bool SaveIntoItem(OutlookItem diItem)

        {

            if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly)

            {

                return true;

            }



            if (string.IsNullOrEmpty(Field) == false && diItem != null)

            {

                // The text is encrypted on every save, so an empty box is also stored in encrypted
                // form rather than as null.
                diItem[Field] = Security.Encrypt(Text);

            }



            isChanged = false;

            return true;

        }



        #endregion

    }

}
