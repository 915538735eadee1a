namespace jalsaRen.Core.ApplicationFramework
{
	/// <summary>
	/// Abstract base class for dynamic menu item functionality
	/// </summary>
	public abstract class DynamicMenuItem
	{
		/// <summary>
		/// Override this in the derived class to return the menu item's text
		/// </summary>
		public abstract string Text {get;}

		/// <summary>
		/// Override this in the derived class to perform the necessary actions when the item is clicked
		/// </summary>
		public abstract void PerformClick();

		/// <summary>
		/// Override this in the derived class to customize the menu item's checked state
		/// </summary>
		public virtual bool Checked
		{
			// Unchecked unless a derived item says otherwise; the menu copies this value onto its
			// item each time the menu is rebuilt.
			get {return false;}
		}

		/// <summary>
		/// Override this in the derived class to customize the menu item's enabled state
		/// </summary>
		public virtual bool Enabled
		{
			// Enabled by default, so items that only need a text and a click handler don't have to
			// override anything.
			get {return true;}
		}
	}
}
