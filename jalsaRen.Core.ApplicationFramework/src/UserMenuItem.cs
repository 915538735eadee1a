using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace jalsaRen.Core.ApplicationFramework
{
	/// <summary>
	/// Provides a customized MenuItem which supports the ChildItem functionality
	/// </summary>
	public class UserMenuItem : MenuItem
	{
		/// <summary>
		/// Set only on items this class generated; ClearOldDynamicItems uses it to tell them from
		/// the static items.
		/// </summary>
		private DynamicMenuItem                         m_dynamicMenuItem;
		private DynamicMenuItemPopulateEventHandler         m_dynamicMenuItemPopulate;
		/// <summary>
		/// Used only when the position mode is Absolute; keeping -1 there makes the insertion fail.
		/// </summary>
		private int										m_absoluteDynamicMenuItemsPosition = -1;
		private MenuItem								m_relativeDynamicMenuItemsPosition = null;
		private 	DynamicMenuItemsPosition					m_position			= DynamicMenuItemsPosition.Last;
		private 	DynamicMenuItems				    	m_children			= DynamicMenuItems.None;
		private 	DynamicMenuItemsSeparator					m_separator			= DynamicMenuItemsSeparator.Before;


		#region Constructors
		/// <summary></summary>
		public UserMenuItem() : base() {}
		/// <summary></summary>
		public UserMenuItem(string text) : base(text) {}
		/// <summary></summary>
		public UserMenuItem(string text, EventHandler onClick) : base(text,onClick) {}
		/// <summary></summary>
		public UserMenuItem(string text, EventHandler onClick, Shortcut shortcut) : base(text, onClick, shortcut) {}
		/// <summary></summary>
		public UserMenuItem(string text, MenuItem[] items) : base(text,items) {}
		/// <summary></summary>
		public UserMenuItem(MenuMerge mergeType, int mergeOrder, Shortcut shortcut, string text, EventHandler onClick, EventHandler onPopup, EventHandler onSelect, MenuItem[] items) : base(mergeType, mergeOrder, shortcut, text, onClick, onPopup, onSelect, items) {}
		#endregion

		/// <summary>
		/// Fires when the item is to be populated with dynamic data
		/// </summary>
		public event DynamicMenuItemPopulateEventHandler DynamicMenuItemPopulate
		{
			add {m_dynamicMenuItemPopulate += value;}
			remove {m_dynamicMenuItemPopulate -= value;}
		}

		#region Public Properties

		/// <summary>
		/// Determines the absolute position of any dynamic menu items when DynamicMenuItemsPosition is set to Absolute
		/// </summary>
		[DefaultValue(-1),
			Description("Determines the absolute position of any dynamic menu items when DynamicMenuItemsPosition is set to Absolute"),
			Category("Dynamic Menus")]
		public int DynamicMenuItemsAbsolutePosition
		{
			get {return m_absoluteDynamicMenuItemsPosition;}
			set {m_absoluteDynamicMenuItemsPosition = value;}
		}

		/// <summary>
		/// Determines the menu item to place any dynamic menu items after when DynamicMenuItemsPosition is set to Relative
		/// </summary>
		[DefaultValue(null),
			Description("Determines the menu item to place any dynamic menu items after when DynamicMenuItemsPosition is set to Relative"),
			Category("Dynamic Menus")]
		public MenuItem DynamicMenuItemsRelativePosition
		{
			get {return m_relativeDynamicMenuItemsPosition;}
			set {m_relativeDynamicMenuItemsPosition = value;}
		}

		/// <summary>
		/// Determines how dynamic menu items will be positioned
		/// </summary>
		[DefaultValue(DynamicMenuItemsPosition.Last), 
			Description("Determines how dynamic menu items will be positioned"),
			Category("Dynamic Menus")]
		public DynamicMenuItemsPosition DynamicMenuItemsPosition
		{
			get {return m_position;}
			set {m_position = value;}
		}

		/// <summary>
		/// Determines what kind of dynamic menu items will be added
		/// </summary>
		[DefaultValue(DynamicMenuItems.None),
			Description("Determines what kind of dynamic menu items will be added"),
			Category("Dynamic Menus")]
		public DynamicMenuItems DynamicMenuItems
		{
			get {return m_children;}
			set {m_children = value;}
		}

		/// <summary>
		/// Determines where separators will be placed when dynamic menu items are added
		/// </summary>
		[DefaultValue(DynamicMenuItemsSeparator.Before),
			Description("Determines where separators will be placed when dynamic menu items are added"),
			Category("Dynamic Menus")]
		public DynamicMenuItemsSeparator DynamicMenuItemsSeparator
		{
			get {return m_separator;}
			set {m_separator = value;}
		}
		#endregion

		private MenuItem CreateDynamicItem(DynamicMenuItem data)
		{
			// Creates the item through the runtime type so subclasses get items of their own type;
			// this needs a public parameterless constructor.
			UserMenuItem item = (UserMenuItem)Activator.CreateInstance(this.GetType());

			item.m_dynamicMenuItem = data;
			// Values are taken once, so a change to an item's Checked or Enabled state shows only
			// at the next popup.
			item.Text = data.Text;
			item.Checked = data.Checked;
			item.Enabled = data.Enabled;

			return item;
		}

		private ICollection CreateDynamicItems()
		{
			DynamicMenuItemPopulateEventArgs e = new DynamicMenuItemPopulateEventArgs();

			//Dynamic Items - Only 1 option available
			if(m_children == DynamicMenuItems.FormsCollection)
			{
				this.FormsCollectionItems(e);
			}
			else if (m_children == DynamicMenuItems.MdiChildren)
			{
				this.MdiCollectionItems(e);
			}
			else if (m_children == DynamicMenuItems.Custom)
			{
				this.OnDynamicMenuItemPopulate(e);
			} 

			// A Custom handler that sets nothing, or the None mode, produces an empty list, and
			// population then stops early.
			if(e.DynamicMenuItems == null)
			{
				return new MenuItem[0];
			}
			else return e.DynamicMenuItems;
		}

		private void ClearOldDynamicItems()
		{
			// Copies into an array first because removing from MenuItems while enumerating it
			// would throw.
			MenuItem[] oldItems = new MenuItem[this.MenuItems.Count];

			this.MenuItems.CopyTo(oldItems, 0);
			foreach (MenuItem item in oldItems)
			{
				UserMenuItem userItem = item as UserMenuItem;
				// Static items and items of other menu types stay; only items created from
				// DynamicMenuItem data are removed.
				if(userItem != null && userItem.m_dynamicMenuItem != null)
					this.MenuItems.Remove(item);
			}
		}

		/// <summary>
		/// requireTopLevelValue selects top-level forms for the forms collection and non-top-level
		/// forms for MDI children; hidden forms are always skipped.
		/// </summary>
		private void CommonFormsLogic(DynamicMenuItemPopulateEventArgs e, ICollection realForms, Form activeForm, bool requireTopLevelValue)
		{
			IList items = new ArrayList();
			// Starts at 1 so the menu texts read "&1 Title" and so on, which gives keyboard
			// mnemonics 1 to 9.
			int index = 1;

			//Add a menu item for every open form  
			DynamicMenuItem newItem;

			foreach(Form openForm in realForms)
			{
				if(openForm.Visible && requireTopLevelValue == openForm.TopLevel)
				{
					// The number counts only the visible matching forms, so it can differ from the
					// form's place in the collection.
					newItem = new ActivateFormData(openForm, index,  openForm == activeForm);
					index++;

					items.Add(newItem);
				}
			}
			
			//Add a "More Windows" option if necessary
			if(items.Count > 9)
			{
				IList removeOne = new ArrayList();

				for (int i = 0 ; i < 9 ; i++)
				{
					removeOne.Add(items[i]);
				}
				// Receives the full list, so the picker also lists the nine windows already on the
				// menu.
				removeOne.Add(new MoreWindowsData(items));
				items = removeOne;
			}
			e.DynamicMenuItems = items;
		}

		private void FormsCollectionItems(DynamicMenuItemPopulateEventArgs e)
		{
			// Needs the item to be attached to a MainMenu on a form; otherwise GetMainMenu returns
			// null and this throws.
			CommonFormsLogic(e, UserApplicationContext.Forms, this.GetMainMenu().GetForm(), true);
		}

		private void MdiCollectionItems(DynamicMenuItemPopulateEventArgs e)
		{
			Form activeForm = this.GetMainMenu().GetForm().ActiveMdiChild;
			Form[] forms = this.GetMainMenu().GetForm().MdiChildren;

			CommonFormsLogic(e, forms, activeForm, false);
		}

		/// <summary>
		/// Raises the DynamicMenuItemPopulate event
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnDynamicMenuItemPopulate(DynamicMenuItemPopulateEventArgs e)
		{
			if (m_dynamicMenuItemPopulate != null)
			{
				m_dynamicMenuItemPopulate(this, e);
			}
		}

		/// <summary>
		/// See Microsoft documentation for this method
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPopup(EventArgs e)
		{
			// Clearing before populating stops items from piling up across repeated popups.
			this.ClearOldDynamicItems();
			this.PopulateDynamicItems();
			// Base popup handlers run after population, so they see the dynamic items already in
			// place.
			base.OnPopup (e);
		}

		/// <summary>
		/// See Microsoft documentation for this method
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			// The dynamic action runs before the Click handlers attached to the item.
			if (m_dynamicMenuItem != null)
			{
				m_dynamicMenuItem.PerformClick();
			}
			base.OnClick (e);
		}

		private  void PopulateDynamicItems()
		{
			//Get the items to add...
			ICollection itemsToAdd = this.CreateDynamicItems();

			//Nothing to do...
			if(itemsToAdd.Count == 0)
				return;

			//Where to place these items...
			int start = 0;
			// Positions count against MenuItems after the clear, so they refer to the static items
			// only.
			switch(m_position)
			{
				case DynamicMenuItemsPosition.Absolute:
					start = m_absoluteDynamicMenuItemsPosition;
					break;
				case DynamicMenuItemsPosition.First:
					start = 0;
					break;
				case DynamicMenuItemsPosition.Last:
					start = this.MenuItems.Count;
					break;
				case DynamicMenuItemsPosition.Relative:
					if(m_relativeDynamicMenuItemsPosition != null)
						start = this.MenuItems.IndexOf(m_relativeDynamicMenuItemsPosition) + 1;
					break;
			}

			//Add separator if necessary
				if(m_separator == DynamicMenuItemsSeparator.Before || m_separator == DynamicMenuItemsSeparator.Both)
				{
					// Each insert shifts later items, so start is advanced to keep the items in
					// order.
					this.MenuItems.Add(start, this.CreateDynamicItem(new SeparatorData()));
					start++;
				}

			//Add the real dynamic items...
			foreach (DynamicMenuItem realMenuItem in itemsToAdd)
			{
				this.MenuItems.Add(start, this.CreateDynamicItem(realMenuItem));
				start++;
			}

				if(m_separator == DynamicMenuItemsSeparator.After || m_separator == DynamicMenuItemsSeparator.Both)
				{
					this.MenuItems.Add(start, this.CreateDynamicItem(new SeparatorData()));
					start++;
				}
		}

		private class SeparatorData : DynamicMenuItem
		{
			public override string Text
			{
				// A menu item whose text is "-" is shown as a separator by Windows Forms.
				get {return @"-";}
			}

			public override void PerformClick()
			{
				//Do nothing for menu item separators...
			}
		}

		private class ActivateFormData : DynamicMenuItem
		{
			private int index;
			private Form form;
			private bool active;
			
			public override string Text
			{
				// With index 3 and title "Orders", the text is "&3 Orders"; from index 10 on, the
				// mnemonic no longer maps to a single key.
				get {return "&" + index + " " + form.Text;}
			}

			public override bool Checked
			{
				get {return active;}
			}

			/// <summary>
			/// Title without the number; MoreWindowsDialog binds its list to this property by name.
			/// </summary>
			public string ShortText
			{
				get {return form.Text;}
			}

			public ActivateFormData(Form form, int index, bool active)
			{
				this.index = index;
				this.active = active;
				this.form = form;
			}

			public override void PerformClick()
			{
				// Posted to the form's own thread, so activation happens after the menu or picker
				// has finished closing.
				form.BeginInvoke(new MethodInvoker(ActivateAndRestore));
			}

			private void ActivateAndRestore()
			{
				if (form.WindowState == FormWindowState.Minimized)
				{
					form.WindowState = FormWindowState.Normal;
				}
				form.Activate();
			}
		}

		private class MoreWindowsData : DynamicMenuItem
		{
			private IList forms;

			public MoreWindowsData(IList forms)
			{
				this.forms = forms;
			}

			public override string Text
			{
				get {return "&More Windows...";}
			}

			public override void PerformClick()
			{
				MoreWindowsDialog dialog = new MoreWindowsDialog();
				dialog.SetWindowList(forms);
				// Modal with no owner, so the dialog centres against whichever window is active.
				dialog.ShowDialog();
			}
		}
	}

	/// <summary>
	/// Determines where dynamic menu items will be placed
	/// </summary>
	/// <remarks>
	/// Dynamic menu items can be placed Absolutely (using the DynamicMenuItemsAbsolutePosition property),
	/// at the First position in the list, at the Last position in the list, or Relatively (using the 
	/// DynamicMenuItemsRelativePosition property).
	/// </remarks>
	public enum DynamicMenuItemsPosition
	{
		/// <summary>
		/// Places dynamic menu items in the position determined by the DynamicMenuItemsAbsolutePosition property
		/// </summary>
		Absolute = 0,
		/// <summary>
		/// Places dynamic menu items after the menu item determined by the DynamicMenuItemsRelativePosition property
		/// </summary>
		Relative = 1,
		/// <summary>
		/// Places the dynamic menu items as the first items in the children collection
		/// </summary>
		First = 2,
		/// <summary>
		/// Places the dynamic menu items as the last items in the children collection
		/// </summary>
		Last = 3
	}

	/// <summary>
	/// Determines what type of dynamic menu items will be added
	/// </summary>
	/// <remarks>
	/// Dynamic items can be added from the application's current collection of forms 
	/// (FormsCollection), the mdi children of the form owning the main menu (MdiChildren), or from the
	/// handlers of the DynamicMenuItemPopulate event (Custom).
	/// </remarks>
	public enum DynamicMenuItems
	{
		/// <summary>
		/// Populates the menu item with the children of the application form collection
		/// </summary>
		FormsCollection = 0,
		/// <summary>
		/// Populates the menu item with the mdi children of the form owning the main menu
		/// </summary>
		MdiChildren = 1,
		/// <summary>
		/// Populates the menu item with the dynamic menu items returned from the DynamicMenuItemPopulate event handler
		/// </summary>
		Custom = 2,
		/// <summary>
		/// No children will be added to the parent menu item
		/// </summary>
		None = 3
	}

	/// <summary>
	/// Determines where separators will be placed when dynamic menu items are added
	/// </summary>
	public enum DynamicMenuItemsSeparator
	{
		/// <summary>
		/// No separators.  No visual indication will be displayed between the static menu items and the dynamic menu items
		/// </summary>
		None = 0,
		/// <summary>
		/// 1 separator will be added before any dynamic menu items are added
		/// </summary>
		Before = 1,
		/// <summary>
		/// 1 separator will be added after all dynamic menu items are added
		/// </summary>
		After = 2,
		/// <summary>
		/// 2 separtors will be added...1 before any dynamic menu items have been added, and 1 after all
		/// dynamic menu items have been added
		/// </summary>
		Both = 3
	}

	//Delegate for the DynamicMenuItemPopulate event
	public delegate void DynamicMenuItemPopulateEventHandler(object sender, DynamicMenuItemPopulateEventArgs e);

	/// <summary>
	/// Raised once by the first copy and again for every later launch that forwards its arguments.
	/// </summary>
	public delegate void StartupArgumentsEventHandler(object sender, StartupArgumentsEventArgs e);

	public delegate void StartupEventHandler(object sender, StartupEventArgs e);
}
