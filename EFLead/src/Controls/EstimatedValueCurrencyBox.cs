/*
 * Shows an estimated value that is the product of two other editors: a revenue currency box and a
 * probability numeric box. Both must be assigned before the control loads. Each edit in either box
 * triggers a recalculation, which writes into this control's inner numeric editor.
 */
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using EventArgs = System.EventArgs;


namespace EFLead.Controls
{
   public class EstimatedValueCurrencyBox : jalsaRenCurrencyBox
   {
      private jalsaRenCurrencyBox estimatedRevenueCurrencyBox;
      private jalsaRenNumericBox probabilityNumericBox;

      [Category("jalsaRen")]
      [Browsable(true)]
      [DefaultValue(null)]
      public jalsaRenCurrencyBox EstimatedRevenueCurrencyBox
      {
         get => estimatedRevenueCurrencyBox;
         set
         {
            // The handler is removed from the incoming box before it is added, so assigning the
            // same box twice does not attach it twice.
            if (value != null
             && !DesignMode)
            {
               value.EditValueChanged -= OnRelatedControlEditValueChanged;
               value.CurrencyValueChanged -= OnRelatedControlEditValueChanged;
            }

            estimatedRevenueCurrencyBox = value;
            estimatedRevenueCurrencyBox.EditValueChanged += OnRelatedControlEditValueChanged;
         }
      }

      [Category("jalsaRen")]
      [Browsable(true)]
      [DefaultValue(null)]
      public jalsaRenNumericBox ProbabilityNumericBox
      {
         get => probabilityNumericBox;
         set
         {
            if (value != null
             && !DesignMode)
            {
               value.EditValueChanged -= OnRelatedControlEditValueChanged;
            }

            probabilityNumericBox = value;
            probabilityNumericBox.EditValueChanged += OnRelatedControlEditValueChanged;
         }
      }


      /// <summary>
      /// Checking at load time makes missing wiring fail when the form opens rather than on the
      /// first edit.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         if (EstimatedRevenueCurrencyBox == null
          || ProbabilityNumericBox == null)
            throw new System.InvalidOperationException("Both of EstimatedRevenueCurrencyBox and ProbabilityNumericBox must be set");
      }

      private void RecalculateEstimatedValue()
      {
         // Example: a revenue of 1000 and a probability value of 0.25 give 250.
         nbCurrencyValue.EditValue = EstimatedRevenueCurrencyBox.NumericValue * ProbabilityNumericBox.NumericValue;
      }

      private void OnRelatedControlEditValueChanged(object sender, EventArgs e)
      {
         // Skips recalculation while the control is being edited in the designer.
         if (DesignMode)
            return;

         RecalculateEstimatedValue();
      }

   }
}
