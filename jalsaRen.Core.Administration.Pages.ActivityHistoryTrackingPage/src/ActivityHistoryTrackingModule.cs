namespace jalsaRen.Core.Administration.Pages.ActivityHistoryTrackingPage {
	#region Using directives

	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.Utils.Menu;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using jalsaRen.Core;
	using jalsaRen.Core.Administration;
	using jalsaRen.Core.Administration.AdministrationPage;
	using jalsaRen.Core.Modules;
	using jalsaRen.Core.Extensions;
	#endregion

	/// <summary>
	/// The ActivityHistoryTracking administration module.
	/// </summary>
	public class ActivityHistoryTrackingModule : AdministrationModule {
		#region Public members

		/// <summary>
		/// Gets a value which determines whether this module
		/// needs a parent folder that it needs to be displayed in.
		/// </summary>
		public override PageTypes PageType {
			// Returning Page rather than a folder type means this module is shown as a page of its
			// own and needs no parent folder.
			get { return PageTypes.ActivityHistoryTracking; }
		}

		/// <summary>
		/// Gets the name of the icon used for this module.
		/// </summary>
		public override string ModuleIconName {
			// Icon name looked up when the module is listed; it must match an icon resource
			// registered under this exact name.
			get { return "Administration_ActivityHistoryTracking"; }
		}

		#endregion
	}
}
