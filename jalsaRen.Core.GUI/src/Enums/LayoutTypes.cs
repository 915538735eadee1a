namespace jalsaRen.Core.GUI.Enums
{
	/// <summary>
	/// Layout type of <see cref="JalsarenCtrlBase"/> control.
	/// </summary>
	public enum LayoutTypes
	{
		/// <summary>
		/// Control's layout is completely based on HTML tables.
		/// </summary>
		Classic,

		/// <summary>
		/// Layout of control is complete made with <see cref="JalsarenCtrlBase"/>'s layout system and <see cref="DevExpress.XtraLayout.LayoutControl"/>.
		/// </summary>
		Modern
	}
}
