using System;

namespace jalsaRen.Core.ApplicationFramework
{
	/// <summary>
	/// Provides the data for the DynamicMenuItemPopulate event of the UserMenuItem class
	/// </summary>
	public class DynamicMenuItemPopulateEventArgs : EventArgs
	{
		/// <summary>
		/// Starts as null; a null value after population is read as "no items" and never makes the
		/// menu fail.
		/// </summary>
		private System.Collections.ICollection			m_dynamicMenuItems;

		/// <summary>
		/// Default constructor
		/// </summary>
		public DynamicMenuItemPopulateEventArgs()
		{
		}

		/// <summary>
		/// Gets or Sets the dynamic menu items collection for Custom ChildItem type menu items
		/// </summary>
		/// <remarks>
		/// This collection should be a collection of DynamicMenuItem derived objects
		/// </remarks>
		public System.Collections.ICollection DynamicMenuItems
		{
			// Each entry is cast to DynamicMenuItem when the menu is built, so any other type
			// raises an InvalidCastException at popup time.
			get {return m_dynamicMenuItems;}
			set {m_dynamicMenuItems = value;}
		}
	}
}
