using System;
using jalsaRen.Core.GUI.Base;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Ties the currency of several currency boxes of one form together: choosing a currency in
    /// one box sets it in all the others. With a container given, changes made while the container
    /// loads its controls are left alone, so each box keeps the currency it was loaded with.
    /// </summary>
    public class jalsaRenCurrencyBoxFormSynchronizator
    {
        private readonly ItemDetailContainerBase container;
        private readonly jalsaRenCurrencyBox[] currencyBoxes;
        private bool synchronizing;

        public jalsaRenCurrencyBoxFormSynchronizator(params jalsaRenCurrencyBox[] currencyBoxes)
            : this(null, currencyBoxes)
        {
        }

        public jalsaRenCurrencyBoxFormSynchronizator(ItemDetailContainerBase container, params jalsaRenCurrencyBox[] currencyBoxes)
        {
            this.container = container;
            this.currencyBoxes = currencyBoxes;

            foreach (var currencyBox in currencyBoxes)
            {
                currencyBox.CurrencyValueChanged += CurrencyBox_CurrencyValueChanged;
            }
        }

        /// <summary>
        /// Sets the currency of every box.
        /// </summary>
        public void SetCurrency(Guid? currencyGuid)
        {
            SetCurrency(null, currencyGuid);
        }

        private void SetCurrency(jalsaRenCurrencyBox source, Guid? currencyGuid)
        {
            synchronizing = true;
            try
            {
                foreach (var currencyBox in currencyBoxes)
                {
                    if (currencyBox != source && currencyBox.SelectedCurrencyKey != currencyGuid)
                    {
                        currencyBox.SelectedCurrencyKey = currencyGuid;
                    }
                }
            }
            finally
            {
                synchronizing = false;
            }
        }

        private void CurrencyBox_CurrencyValueChanged(object sender, System.EventArgs e)
        {
            if (synchronizing || (container != null && container.IsLoadingControls))
            {
                return;
            }

            var source = (jalsaRenCurrencyBox)sender;
            SetCurrency(source, source.SelectedCurrencyKey);
        }
    }
}
