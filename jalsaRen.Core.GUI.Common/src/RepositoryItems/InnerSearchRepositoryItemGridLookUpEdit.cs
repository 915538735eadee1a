/*
 * Clearable grid look-up repository item that filters the popup by substring, lets the user type
 * in the edit box and creates InnerSearchGridLookUpEdit editors. For the default or GridView view
 * type, it uses the GridView from the DataGrid.Views namespace.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.GUI.Common.DataGrid.Views;
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
	public class InnerSearchRepositoryItemGridLookUpEdit : ClearableRepositoryItemGridLookUpEdit
	{
		public InnerSearchRepositoryItemGridLookUpEdit()
		{
			PopupFilterMode = PopupFilterMode.Contains;
			TextEditStyle = TextEditStyles.Standard;
		}

		protected override ColumnView CreateViewInstance()
		{
			if (ViewType != GridLookUpViewType.GridView && ViewType != GridLookUpViewType.Default)
			{
				return base.CreateViewInstance();
			}
			return new GridView();
		}

		public override BaseEdit CreateEditor()
		{
			return new InnerSearchGridLookUpEdit();
		}
	}
}
