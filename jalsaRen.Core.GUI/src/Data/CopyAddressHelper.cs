using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Modules;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Data
{
    /// <summary>
    /// Helper class which provides capability to check the possibility of copying one address to another, and perform such copy if possible.
    /// </summary>
    public class CopyAddressHelper: CopyAddressHelperBase
    {
        /// <summary>
        /// The chosen implementation depends on the constructor: it writes to a stored item or to
        /// the address controls on a form.
        /// </summary>
        private readonly ICopyAddressHelperService copyAddressHelper;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyAddressHelper"/> class.
        /// </summary>
        /// <param name="itemStore">Item store of the address source item. 
        /// Used to check if user has permissions to work with the item.</param>
        /// <param name="copyFromItem">Source address item.</param>
        /// <param name="copyToItem">Target address item.</param>
        /// <param name="copyToAddressPrefix">Prefix of the target address (for example <see cref="AddressPrefix.Home"/> or <see cref="AddressPrefix.Office"/>. Can either be corresponding constant value, or any other custom prefix.</param>
        /// <param name="folderName">Name of the source address folder. Used to get proper module resource strings for displaying.</param>
        /// <remarks>
        /// <token type="howto" for="CodeSnippets">The whole process of copying one address to another consists of two steps.
        /// First, one need to check if copying is possible using <see cref="M:jalsaRen.Core.GUI.Data.CopyAddressHelper.CanCopy"/> method. 
        /// Then, if copying is possible, <see cref="M:jalsaRen.Core.GUI.Data.CopyAddressHelper.Copy"/> method can be called to copy address.
        /// </token>
        /// </remarks>
        /// <example>
        /// <code>
        /// CopyAddressHelper helper = new CopyAddressHelper(itemStore, copyFrom, copyTo, AddressPrefix.Office, "Contacts");
        /// 
        /// if (helper.CanCopy())
        ///     helper.Copy(); // Prompt user to copy address and copies it, if user presses Yes
        /// </code>
        /// </example>
        public CopyAddressHelper(IUserLicenseLocalItemStore itemStore, IIndexableDataItem copyFromItem, OutlookItem copyToItem, string copyToAddressPrefix, string folderName)
        {
            //Converting the Prefix of the source item to full prefix
            var copyFromAddressPrefix = GetSourceAddressPrefix(itemStore, copyFromItem.FolderName);
            // The source prefix is derived from the source folder, while the target prefix is
            // passed in by the caller.
            copyAddressHelper = new CopyAddressFromOutlookItemService(itemStore, copyFromItem, copyToItem, copyFromAddressPrefix, copyToAddressPrefix, folderName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyAddressHelper"/> class.
        /// </summary>
        /// <param name="itemStore">Item store of the address source item. 
        /// Used to check if user has permissions to work with the item.</param>
        /// <param name="copyFromItem">Source address item.</param>
        /// <param name="addressControlsWrapper">Contains target address controls.</param>
        /// <param name="folderName">Name of the source address folder. Used to get proper module resource strings for displaying.</param>
        /// <remarks>
        /// <token type="howto" for="CodeSnippets">The whole process of copying one address to another consists of two steps.
        /// First, one need to check if copying is possible using <see cref="M:jalsaRen.Core.GUI.Data.CopyAddressHelper.CanCopy"/> method. 
        /// Then, if copying is possible, <see cref="M:jalsaRen.Core.GUI.Data.CopyAddressHelper.Copy"/> method can be called to copy address.
        /// </token>
        /// </remarks>
        /// <example>
        /// <code>
        /// AddressControlsWrapper address = new AddressControlsWrapper(txtBillingAddress, txtShippingAddress, ceBillingAddress, ceShippingAddress);
        /// CopyAddressHelper helper = new CopyAddressHelper(itemStore, activeCompany, address, "Contacts");
        /// 
        /// if (helper.CanCopy())
        ///     helper.Copy(); // Prompt user to copy address and copies it, if user presses Yes
        /// </code>
        /// </example>
        public CopyAddressHelper(ILocalItemStore itemStore, IIndexableDataItem copyFromItem, AddressControlsWrapper addressControlsWrapper, string folderName)
        {
            var copyFromAddressPrefix = GetSourceAddressPrefix(itemStore, copyFromItem.FolderName);
            copyAddressHelper = new CopyAddressFromAddressControlService(itemStore, copyFromItem, copyFromAddressPrefix, addressControlsWrapper, folderName);
        }

        /// <summary>
        /// Checks if copying of the address to another item is possible.
        /// </summary>
        /// <returns><token type="caution"><c>true</c> if address copying is possible; <c>false</c> otherwise.</token></returns>
        /// <remarks>
        /// <token type="howto">For address copying sufficient conditions are: source address is not empty, user has proper permissions to modify
        /// target item, and copying result wont be exactly the same address as it is right now.</token>
        /// <token type="warning">In order to get this method working correctly, each used combination of address prefix and address item
        /// should present in prefix-to-dataitem mapping table (<see cref="AddressPrefix"/> class and protected field AddressPrefixMappings in <see cref="CardEntryForm"/> class)
        /// and column prefix-to-fieldname mapping table (<see cref="AddressPrefix"/> class and protected field ColumnPrefixMappings in <see cref="CardEntryForm"/> class).</token>
        /// </remarks>
        public bool CanCopy()
        {
            // Callers are expected to check this before Copy, which asks the user and can still
            // end without copying.
            return copyAddressHelper.CanCopy();
        }

        /// <summary>
        /// Copies one address to another.
        /// </summary>
        /// <token type="caution">If another address is not empty, user is prompted to overwrite it.</token>
        /// <remarks>
        /// <para>If <see cref="CopyAddressHelper.CanCopy"/> method returned true, address copying do not always succeed, because of prompting.</para>
        /// <token type="howto">
        /// If target is OutlookItem, it is also saving automatically.
        /// </token>
        /// </remarks>
        public void Copy()
        {
            copyAddressHelper.Copy();
        }

        /// <summary>
        /// The caption resource key is built from the global address source setting plus one, so
        /// the first enum value maps to "Address1".
        /// </summary>
        public static string GetAddressTypeCaption(ILocalItemStore itemStore)
        {
            AddressType contactsAddressSource = new GlobalSettingsManager(itemStore, null).ContactsAddressSource;

            return ModuleManager.GetModuleResourceString("Companies", "Address" + ((int) contactsAddressSource + 1));
        }
    }

    class CopyAddressFromOutlookItemService: ICopyAddressHelperService
    {
        private readonly ILocalItemStore itemStore;
        private readonly PermissionsManager permissionsManager;
        private readonly IIndexableDataItem copyFromItem;
        private readonly OutlookItem copyToItem;
        private readonly string copyFromAddressPrefix;
        private readonly string copyToAddressPrefix;
        private readonly string folderName;

        public CopyAddressFromOutlookItemService(IUserLicenseLocalItemStore itemStore, IIndexableDataItem copyFromItem, OutlookItem copyToItem, string copyFromAddressPrefix, string copyToAddressPrefix, string folderName)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (copyFromItem == null) throw new ArgumentNullException("copyFromItem");
            if (copyToItem == null) throw new ArgumentNullException("copyToItem");
            if (String.IsNullOrEmpty(copyFromAddressPrefix)) throw new ArgumentNullException("copyFromAddressPrefix");
            if (String.IsNullOrEmpty(copyToAddressPrefix)) throw new ArgumentNullException("copyToAddressPrefix");
            if (String.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");

            this.itemStore = itemStore;
            this.permissionsManager = PermissionsManager.Create(itemStore);
            this.copyFromItem = copyFromItem;
            this.copyToItem = copyToItem;
            this.copyFromAddressPrefix = copyFromAddressPrefix;
            this.copyToAddressPrefix = copyToAddressPrefix;
            this.folderName = folderName;
        }

        /// <summary>
        /// Checks run cheapest first: an empty source, then the permission request, then the
        /// field-by-field comparison.
        /// </summary>
        public bool CanCopy()
        {
            // Copy prevented if source address is empty.
            if (AddressControlsWrapper.IsAddressEmpty(copyFromAddressPrefix, this.copyFromItem))
                return false;

            // Copy prevented if user has no permissions to modify target item.
            if (!this.permissionsManager.RequestModulePermission(ModulePermission.Edit, this.copyToItem))
                return false;

            // Copy prevented if compare returns true, which means that copy operation will not change target address,
            // because it is already the same.
            if (AddressControlsWrapper.CompareAddresses(copyFromAddressPrefix, copyToAddressPrefix, this.copyFromItem, copyToItem))
                return false;

            // All conditions are fine, address copying is possible.
            return true;
        }

        public void Copy()
        {
            // The Outlook target is always asked about, even if its address is empty, and nothing
            // is written when the user declines.
            if (!PromptUserToOverwriteAddress())
                return;

            // Copying address, and saving result, if target was OutlookItem.
            AddressControlsWrapper.CopyAddress(copyFromAddressPrefix, copyToAddressPrefix, copyFromItem, copyToItem);

            // The target is saved right away and other views are notified, so a copy cannot be
            // undone by closing a form.
            itemStore.SaveItem(copyToItem);
            DataStorage.NotifyAboutDataUpdate();
        }

        private bool PromptUserToOverwriteAddress()
        {
            object copyToItemName = copyToItem["FileAs"];
            object copyFromItemName = copyFromItem["FileAs"];
            string addressCaption = CopyAddressHelper.GetAddressTypeCaption(itemStore).ToLower();
            string copyToAddress = AddressControlsWrapper.GetFullAddress(copyToAddressPrefix, copyToItem);
            string copyFromAddress = AddressControlsWrapper.GetFullAddress(copyFromAddressPrefix, copyFromItem);

            string msg = string.Format(ModuleManager.GetModuleResourceString(folderName, "DIFFERENT_ADDRESSES"), copyToItemName, copyFromItemName, copyToAddress, copyFromAddress, addressCaption);
            // Capitalises the first character because the address caption and names inserted by
            // the resource may start in lower case; an empty resource string would throw here.
            msg = msg[0].ToString().ToUpperInvariant() + msg.Substring(1);

            // The result must be Yes; any other button, including closing the box, counts as
            // declining.
            return MessageBoxHelper.Ask(msg, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }
    }

    class CopyAddressFromAddressControlService: ICopyAddressHelperService
    {
        private readonly ILocalItemStore itemStore;
        private readonly IIndexableDataItem copyFromItem;
        private readonly string copyFromAddressPrefix;
        private readonly AddressControlsWrapper addressControlsWrapper;
        private readonly string folderName;

        public CopyAddressFromAddressControlService(ILocalItemStore itemStore, IIndexableDataItem copyFromItem, string copyFromAddressPrefix, AddressControlsWrapper addressControlsWrapper, string folderName)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (copyFromItem == null)   throw new ArgumentNullException("copyFromItem");
            if (String.IsNullOrEmpty(copyFromAddressPrefix)) throw new ArgumentNullException("copyFromAddressPrefix");
            if (addressControlsWrapper == null) throw new ArgumentNullException("addressControlsWrapper");
            if (String.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");

            this.itemStore = itemStore;
            this.copyFromItem = copyFromItem;
            this.copyFromAddressPrefix = copyFromAddressPrefix;
            this.addressControlsWrapper = addressControlsWrapper;
            this.folderName = folderName;
        }

        public bool CanCopy()
        {
            // Copy prevented if source address is empty.
            if (AddressControlsWrapper.IsAddressEmpty(copyFromAddressPrefix, copyFromItem))
                return false;

            // Copy prevented if compare returns true, which means that copy operation will not change target address,
            // because it is already the same.
            if (AddressControlsWrapper.CompareAddresses(addressControlsWrapper, copyFromAddressPrefix, copyFromItem))
                return false;

            // All conditions are fine, address copying is possible.
            return true;
        }

        public void Copy()
        {
            // The user is only asked when the target controls already hold an address; empty
            // controls are filled without a prompt.
            if (addressControlsWrapper.IsFilled && !PromptUserToOverwriteAddress())
                return;

            // Copying address to controls.
            addressControlsWrapper.CopyAddressFrom(copyFromItem, copyFromAddressPrefix, true);
        }

        private bool PromptUserToOverwriteAddress()
        {
            // An empty full address picks the plain copy prompt, anything else picks the update
            // prompt; both take the source name as {0} and the caption as {1}.
            string promptMsg = string.IsNullOrEmpty(addressControlsWrapper.GetFullAddress())
                                   ? "PromptCopyAddressFromCompany"
                                   : "PromptUpdateContactAddressByCompanyAddress";
            object copyFromItemName = copyFromItem["FileAs"];
            string addressCaption = CopyAddressHelper.GetAddressTypeCaption(itemStore).ToLower();

            return MessageBoxHelper.Ask(string.Format(ModuleManager.GetModuleResourceString(this.folderName, promptMsg), copyFromItemName, addressCaption), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }
    }
}
