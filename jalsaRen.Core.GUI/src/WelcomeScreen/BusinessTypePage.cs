/*
 * Welcome-screen page offering a choice between two business types; every change of the radio
 * selection is pushed straight into the owning welcome screen as its sample-data option, and
 * validation never blocks moving on.
 */
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	public partial class BusinessTypePage : WelcomeScreenPageBase
	{
		private readonly Dialogs.WelcomeScreen welcomeScreen;

		public BusinessTypePage(Dialogs.WelcomeScreen welcomeScreen)
			: base()
		{
			InitializeComponent();

			this.welcomeScreen = welcomeScreen;
		}

		public override string HeaderDescriptionTranslationKey => "BusinessTypeInfo";

		public override string HeaderTranslationKey => "BusinessTypeHeader";

		public override bool ValidatePage()
		{
			return true;
		}

		private void btnGroupBusinessType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var rg = sender as RadioGroup;
			// The index follows the item order set up in InitializeComponent: 0 for
			// ProjectOriented, 1 for SalesOriented.
			welcomeScreen.SampleDataOption = rg.SelectedIndex;
		}
	}
}
