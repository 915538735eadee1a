using ZalteVel.Interfaces;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using System;
using System.Windows.Forms;

namespace ZalteVel.ValidationRules
{
    public class GoodsItemInMultipleActiveCartsForSameLeadRule : IValidationRule
    {
        public bool IsValid(ItemContainerWithInMemoryChildItems control)
        {
            // The check runs only when a cart is first created; saving an already existing cart
            // skips it.
            if (control.FormMode == FormMode.Editing) return true;

            ItemDetailContainerBase itemDetailContainer = control.ParentItemDetailForm.ItemDetailContainer;

            // An inactive cart cannot conflict, so it passes without querying the store.
            if (!(bool)itemDetailContainer["Active"]) return true;

            IUserLicenseLocalItemStore store = control.ParentItemStore;
            OutlookItem currentlyEditedItem = control.ParentItem;
            string code = control.srtbCode.Text;

            ItemIdentificator superiorItem = itemDetailContainer["SuperiorItem"] as ItemIdentificator;

            // Without a superior item there is no lead to compare against, so the cart is
            // accepted.
            if (superiorItem == null) return true;

            // The rule fails while any conflicting active cart remains that the user did not
            // deactivate.
            return !TryFindAnotherActiveCart(store, currentlyEditedItem.ItemGuid, code, superiorItem.ItemGuid);
        }

        /// <summary>
        /// Hledá, zda neexistuje jiná aktivní karta obsahující položku s daným kódem a nabízí uživateli možnost
        /// automaticky deaktivovat nalezenou kartu
        /// </summary>
        /// <returns>Vrací hodnotu, zda existuje jiná aktivní karta</returns>
        public static bool TryFindAnotherActiveCart(IUserLicenseLocalItemStore store, Guid cartItemGuid, string code, Guid superiorItemGuid)
        {
            // Hledame, dokud mame DODATECNE AKTIVNI konfliktni karty
            Guid? conflictedCartGuid;
            ControlPermissions permissions = new ControlPermissions(store);

            // The query returns one conflict per call, so the loop repeats until none is left;
            // each deactivated cart drops out of the next query.
            while (IsItemWithTheSameCodeInAnotherActiveCart(store, cartItemGuid, code, superiorItemGuid, out conflictedCartGuid))
            {
                // Loaded from the full folder because the permission check needs columns the form
                // does not show.
                OutlookItem cart = store.LoadItem(conflictedCartGuid.Value, "Carts"); // Nutné načítat položku i s nezobrazenými sloupci pro kontrolu práv

                bool isOk = false;

                // Rozhodneme, zda:
                // - nemáme právo měnit danou položku
                if (!permissions.IsFieldEditable(cart, "Active"))
                {
                    isOk = AskUserToOpenActiveCart(cart, code);
                }
                // - chceme danou položku automaticky deaktivat
                else
                {
                    isOk = AskUserToDeactivateCart(cart, code);
                }

                // Any refusal stops the loop and reports a remaining conflict, so later conflicts
                // are never offered.
                if (!isOk)
                {
                    return true;
                }

                SaveItemConflictResolver sic = new SaveItemConflictResolver(store, cart);
                // Only the Active flag is changed; the resolver handles a save that clashes with
                // concurrent edits.
                sic.Save(x => x["Active"] = false);
            }

            return false;
        }

        /// <summary>
        /// Dotáže se uživatele, zda chce deaktivovat konfliktní kartu
        /// </summary>
        /// <returns>Vrací, zda se má postupovat dál, pokud NE, vrací celkový false</returns>
        private static bool AskUserToDeactivateCart(OutlookItem conflictedCart, string code)
        {
            DialogResult dialogResult = MessageBoxHelper.Ask(string.Format(GetResourceString("MESSAGE_ANOTHER_ACTIVE_CART"), conflictedCart["FileAs"], code), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dialogResult == DialogResult.No)
                return false;

            return true;
        }

        /// <summary>
        /// Dotáže se uživatele, zda chce otevřít konfliktní položku, vždy vrací false,
        /// protože nemá být selhání nastaveno jako true, protože položku zde nelze měnit
        /// </summary>
        private static bool AskUserToOpenActiveCart(OutlookItem conflictedCart, string code)
        {
            DialogResult dialogResult = MessageBoxHelper.Ask(string.Format(GetResourceString("MESSAGE_ANOTHER_ACTIVE_CART_PERMISSIONS_DENIED"), conflictedCart["FileAs"], code), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dialogResult == DialogResult.Yes)
            {
                WindowManager.OpenWindow(conflictedCart.FolderName, conflictedCart.ItemGuid);
            }

            // Opening the other cart does not resolve the conflict, so the result is always false
            // whatever the user answers.
            return false;
        }

        private static bool IsItemWithTheSameCodeInAnotherActiveCart(ILocalItemStore store, Guid cartItemGuid, string code, Guid superiorItemGuid, out Guid? conflictedCartGuid)
        {
            // A null result means no other active cart under this superior item holds the code.
            conflictedCartGuid = (Guid?)store.ExecuteScalar("jalsaRenSPLocal_IsItemWithTheSameCodeInAnotherActiveCart", code, cartItemGuid, superiorItemGuid);

            return conflictedCartGuid != null;
        }

        private static string GetResourceString(string key)
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof(ZalteVelModule).Assembly, key);
        }
    }
}
