/*
 * Code-behind for a notification panel whose DataContext is a WindowNotificationModel. The hide
 * button raises AnimationStarted, clears the model's Visible flag and calls the model's hide
 * handler. When the storyboard finishes, it raises AnimationCompleted and then RecordHidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using jalsaRen.Core.GUI.WPF.Forms.Models;

namespace jalsaRen.Core.GUI.WPF.Forms.Views
{
	/// <summary>
	/// Interaction logic for WindowNotificationView.xaml
	/// </summary>
	public partial class WindowNotificationView : UserControl
	{
		public WindowNotificationView()
		{
			InitializeComponent();
		}

		public event EventHandler RecordHidden;

		public event EventHandler AnimationStarted;

		public event EventHandler AnimationCompleted;

		/// <summary>
		/// A hard cast, so a DataContext of any other type throws InvalidCastException.
		/// </summary>
		private WindowNotificationModel WindowNotificationModel
		{
			get { return (WindowNotificationModel)DataContext; }
		}

		private void OnHideInfoPanelButtonClick(object sender, RoutedEventArgs e)
		{
			AnimationStarted?.Invoke(sender, e);
			((WindowNotificationModel)DataContext).Visible = false;
			WindowNotificationModel.OnHideInfoPanelButtonClick();
		}

		private void OnStoryboardCompleted(object sender, System.EventArgs e)
		{
			AnimationCompleted?.Invoke(sender, e);
			// Sender is this view, while AnimationCompleted forwards the storyboard's sender.
			RecordHidden?.Invoke(this, e);
		}
	}
}
