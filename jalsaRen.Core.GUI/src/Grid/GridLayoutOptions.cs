namespace jalsaRen.Core.GUI.Grid
{
	/// <summary>
	/// Values are hexadecimal. AllOptions is 0, and ColumnsWidth (0x11) has the same bits as
	/// ColumnsAllOptions plus ColumnsOrder. Grouping and Filtering both carry the DataAllOptions
	/// bit 0x100.
	/// </summary>
	public enum GridLayoutOptions
	{
		/// <summary> Save and restore all options. </summary>
		AllOptions = 0x00000,
		/// <summary> Save and restore all Columns options (Filtering, Grouping, VisibleIndex, Appearance and Layout). </summary>
		ColumnsAllOptions = 0x00001,
		/// <summary> Save and restore Columns Appearance options excluding filtering and grouping options. </summary>
		ColumnsAppearance = 0x00002,
		/// <summary> Save and restore Columns Layout options excluding filtering and grouping options. </summary>
		ColumnsLayout = 0x00004,
		/// <summary> Save and restore Columns VisibleIndex options excluding filtering and grouping options. </summary>
		ColumnsVisibleIndex = 0x00008,
		/// <summary> Save and restore Columns Order options. </summary>
		ColumnsOrder = 0x00010,
		/// <summary> Save and restore Columns Width options. </summary>
		ColumnsWidth = 0x00011,
		/// <summary> Save and restore Data filtering options. </summary>
		DataAllOptions = 0x00100,
		/// <summary> Save and restore Data grouping options. </summary>
		Grouping = 0x00101,
		/// <summary> Save and restore Data filtering options. </summary>
		Filtering = 0x00102
	}
}
