/*
 * Enumerates the three resource sources a caller can pick: GUI, Shared or Form.
 */
using System.Windows;
using System.Windows.Markup;

namespace jalsaRen.Core.GUI.WPF.Extensions
{
	public enum ResourcesSource
	{
		GUI,
		Shared,
		Form
	}
}
