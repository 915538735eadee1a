using System.Drawing;
using System.Resources;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Modules.Args;

namespace jalsaRen.Core.Modules
{
	/// <summary>
	/// ContextMenuItem
	/// </summary>
	public class ContextMenuItem
	{
		public delegate void ItemEventHandler(object sender, ItemEventArgs e);

		/// <summary>
		/// Handlers are raised only through OnClick; with no subscriber a click does nothing.
		/// </summary>
		public event ItemEventHandler Click;

		/// <summary>
		/// Description
		/// </summary>
		public string DisplayText { get; set; }

		/// <summary>
		/// MenuIcon
		/// </summary>
		public Icon MenuIcon { get; set; }

		/// <summary>
		/// Creates new ContextMenuItem
		/// </summary>
		/// <param name="displayText">Description of Context menu item</param>
		public ContextMenuItem(string displayText )
		{
			DisplayText = displayText;
		}		

		/// <summary>
		/// Raises Click
		/// </summary>
		public void OnClick(ItemEventArgs e)
		{
			// Null check keeps a click with no subscribers from throwing.
			if (Click != null)
			{
				Click(this, e);
			}
		}
	}
}
