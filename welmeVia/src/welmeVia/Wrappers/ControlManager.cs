/*
 * Declares Controls2Disable, which holds three lists of native window handles, each created empty,
 * and ControlDockingStyle, whose Bottom value WindowWrapperBase passes when it docks its panel.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using welmeVia.Utils;

namespace welmeVia.Wrappers
{
	[ComVisible( false )]
	public class Controls2Disable
	{
		public System.Collections.Generic.List<IntPtr> list2SetDisableStyle = new System.Collections.Generic.List<IntPtr>();
		public System.Collections.Generic.List<IntPtr> list2SendDisabledStyle = new System.Collections.Generic.List<IntPtr>();
		public System.Collections.Generic.List<IntPtr> list2Disable = new System.Collections.Generic.List<IntPtr>();
	}
}

namespace welmeVia
{
	enum ControlDockingStyle
	{
		Right,
		Bottom
	}
}
