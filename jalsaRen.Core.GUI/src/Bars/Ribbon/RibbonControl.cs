/*
 * A ribbon control that sets its application icon and chooses its ribbon style from the current
 * Office skin version. It does this at construction and again after EndInit, so any values set
 * during initialisation are replaced. Its bar manager creates
 * SynchronizationContextSettingPopupMenu instances for popup menus.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Utils;
using jalsaRen.Core.Enums;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Bars.Ribbon
{
	public class RibbonControl : DevExpress.XtraBars.Ribbon.RibbonControl
	{
		public RibbonControl()
		{
			AutoSetRibbonStyle();
		}

		public override void EndInit()
		{
			base.EndInit();
			AutoSetRibbonStyle();
		}

		/// <summary>
		/// Hidden from the designer, with a protected internal setter, so outside code cannot
		/// choose the style.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new RibbonControlStyle RibbonStyle
		{
			get { return base.RibbonStyle; }
			protected internal set
			{
				base.RibbonStyle = value;
			}
		}


		private void AutoSetRibbonStyle()
		{
			ApplicationIcon = ResourceManager.Instance.GetIconAsBitmap("RibbonApplicationIcon", IconSizes.Size32);

			switch (OfficeUtils.CurrentOfficeSkinVersion)
			{
				case OfficeSkinVersion.Office2003:
					RibbonStyle = RibbonControlStyle.Default;
					break;
				case OfficeSkinVersion.Office2007:
					RibbonStyle = RibbonControlStyle.Office2007;
					break;
				case OfficeSkinVersion.Office2010:
					RibbonStyle = RibbonControlStyle.Office2010;
					break;
				// The Office 2013 and 2016 skins share the Office2013 ribbon style.
				case OfficeSkinVersion.Office2013:
				case OfficeSkinVersion.Office2016:
					RibbonStyle = RibbonControlStyle.Office2013;
					break;
				case OfficeSkinVersion.Office2019:
					RibbonStyle = RibbonControlStyle.Office2019;
					break;
				default:
					// Any other skin version throws here, including during construction.
					throw new ArgumentOutOfRangeException("LookAndFeel.CurrentStyle", string.Format("There is no defined ribbon style corresponding with the look&feel style '{0}'.", OfficeUtils.CurrentOfficeSkinVersion));
			}
		}

		protected override RibbonBarManager CreateBarManager()
		{
			return new WindowsFormsSynchronizationContextRibbonBarManager(this);
		}

		private class WindowsFormsSynchronizationContextRibbonBarManager : RibbonBarManager
		{
			public WindowsFormsSynchronizationContextRibbonBarManager(DevExpress.XtraBars.Ribbon.RibbonControl ribbon)
				: base(ribbon)
			{
			}

			protected override DXPopupXtraMenu CreateDXPopupXtraMenu(DXPopupMenu menu)
			{
				return new SynchronizationContextSettingPopupMenu(this, menu);
			}
		}
	}
}
