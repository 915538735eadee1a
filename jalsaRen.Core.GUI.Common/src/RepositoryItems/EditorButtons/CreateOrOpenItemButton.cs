/*
 * Editor button with a create mode (Glyph kind) and an open mode (Ellipsis kind); each mode sets a
 * matching tooltip and stores its resource key in Tag.
 */
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons
{
    public class CreateOrOpenItemButton : EditorButton
	{
		private const string CREATE_ITEM_KEY = "CreateItem";
		private const string OPEN_ITEM_KEY = "OpenItem";
		/// <summary>
		/// Tooltip texts are looked up once and then shared by all instances through these static
		/// fields.
		/// </summary>
		private static string _openItemToolTipText;
		private static string _createItemToolTipText;

		public CreateOrOpenItemButton()
            : base(ButtonPredefines.Glyph)
		{
			UpdateButtonAppearance(Kind);
		}

	    public override ButtonPredefines Kind
        {
		    get { return base.Kind; }
            set
            {
                // Assigning the current kind again skips the update.
                if (base.Kind == value)
                    return;
                
				UpdateButtonAppearance(base.Kind = value);
			}
        }

		private void UpdateButtonAppearance(ButtonPredefines value)
		{
			switch (value)
			{
				case ButtonPredefines.Ellipsis:
					ToolTip = _openItemToolTipText ?? (_openItemToolTipText = StaticCachedResourceStringManager.GetSharedResourceString(OPEN_ITEM_KEY));
					Tag = OPEN_ITEM_KEY;
					break;
				case ButtonPredefines.Glyph:
					ToolTip = _createItemToolTipText ?? (_createItemToolTipText = StaticCachedResourceStringManager.GetSharedResourceString(CREATE_ITEM_KEY));
					Tag = CREATE_ITEM_KEY;
					break;
				default:
					// Kinds other than Ellipsis and Glyph throw NotSupportedException.
					throw new System.NotSupportedException();
			}
		}
    }
}
