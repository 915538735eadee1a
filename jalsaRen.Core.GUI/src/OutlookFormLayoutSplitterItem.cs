/*
 * A layout splitter item that accepts only a jalsaRenOutlookFormLayoutControl as owner and, when
 * attached to a loaded detail form, joins that form's persist state under its Name. The Owner
 * setter decides whether to initialize or unsubscribe, and RegistryName supplies the Name as the
 * key.
 */
using System;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI
{
	public class OutlookFormLayoutSplitterItem : jalsaRenSplitterItem
	{
		public OutlookFormLayoutSplitterItem()
		{
		}

		public OutlookFormLayoutSplitterItem(LayoutControlGroup parent)
			: base(parent)
		{
		}

		public override ILayoutControl Owner
		{
			get { return base.Owner; }
			set
			{
				base.Owner = value;

				if (value != null)
				{
					var layoutControl = value as jalsaRenOutlookFormLayoutControl;
					if (layoutControl == null)
					{
						throw new InvalidOperationException("Owner has to be jalsaRenOutlookFormLayoutControl");
					}

					IDataItemDetailForm parentItemDetailForm = layoutControl.GetParentItemDetailForm();

					// A null detail form or one not yet loaded skips persist-state handling, so
					// the splitter stays unregistered until its Owner is set again.
					if (parentItemDetailForm == null || !parentItemDetailForm.FormLoaded)
					{
						// we are in designer -> or during loading of form
						return;
					}

					// Initialization needs both ready persistent controls and a non-empty Name,
					// because RegistryName throws without a Name; an already initialized item
					// whose Name became empty is unsubscribed instead.
					if (!PersistStateInitialized)
					{
						if (parentItemDetailForm.PersistState.IsPersistentControlsInitialized && !string.IsNullOrEmpty(Name))
						{
							InitPersistState(parentItemDetailForm.PersistState);
						}
					}
					else if (string.IsNullOrEmpty(Name))
					{
						// Unsubscribe Events
						UnsubscribePersistStateEvents(parentItemDetailForm.PersistState);
					}
				}
			}
		}

		public override string RegistryName
		{
			get
			{
				if (string.IsNullOrEmpty(Name))
				{
					throw new InvalidOperationException("Name not initialized");
				}

				return Name;
			}
		}
	}
}
