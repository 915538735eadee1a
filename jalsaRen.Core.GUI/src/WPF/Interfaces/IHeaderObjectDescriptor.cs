/*
 * A header item with an editable caption and enabled flag that raises property-change
 * notifications.
 */
using System.ComponentModel;

namespace jalsaRen.Core.GUI.WPF.Interfaces
{
	public interface IHeaderObjectDescriptor : INotifyPropertyChanged
    {
		string Caption { get; set; }
		bool Enabled { get; set; }
	}
}
