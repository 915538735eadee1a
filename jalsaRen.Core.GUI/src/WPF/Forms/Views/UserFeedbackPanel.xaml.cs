using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.GUI.WPF.Forms.Views;

/// <summary>
/// Interaction logic for UserFeedbackPanel.
/// </summary>
public partial class UserFeedbackPanel : INotifyPropertyChanged
{
	private bool isShown;

	public UserFeedbackPanel()
	{
		InitializeComponent();
		
		// directly bind to this instance
		DataContext = this;
	}

	public bool IsShown
	{
		get { return isShown; }
		private set
		{
			// Guard keeps AnimationStarted and the show/hide trigger from firing when the value
			// does not change.
			if (isShown == value)
				return;

			isShown = value;

			// AnimationStarted fires before PropertyChanged, so listeners hear of it before the
			// binding starts the storyboard.
			AnimationStarted?.Invoke(this, System.EventArgs.Empty);
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsShown)));
		}
	}

	public event EventHandler AnimationStarted;
	public event EventHandler AnimationCompleted;

	public event PropertyChangedEventHandler PropertyChanged;

	internal void Show() => IsShown = true;

	internal void Hide() => IsShown = false;

	/// <summary>
	/// We need to get the ItemDetailWindow so we can get the user ID and
	/// parent our dialog to it for theming (ex dark mode) reasons.
	/// </summary>
	private ItemDetailWindow GetItemDetailWindow()
	{
		// find the ItemDetailWindow parent
		var itemDetailWindow = (FrameworkElement)this;
		// Walks logical parents, not visual ones; the loop ends when a parent is not a
		// FrameworkElement, then throws.
		while ((itemDetailWindow.Parent as FrameworkElement) is { } parent)
		{
			itemDetailWindow = parent;
			if (itemDetailWindow is ItemDetailWindow { } idw)
				return idw;
		}

		throw new InvalidOperationException("Could not get ItemDetailWindow from visual tree");
	}

	/// <summary>
	/// Get user's email address to attach to the feedback so we can contact the user
	/// directly if we need to.
	/// </summary>
	private string GetEmailAddress()
	{ 
		var outlookEmailAccount = OutlookApplicationManager.Instance.GetPrimaryEmailAccountName().Trim();

		// Only a rough shape check: the name must hold "@" and "." and no space to be used as an
		// address.
		if (outlookEmailAccount.Contains("@") && outlookEmailAccount.Contains(".") &&
		    !outlookEmailAccount.Contains(" "))
			return outlookEmailAccount;

		// otherwise, fallback on user's jalsaRen email address (which requires jalsaRenOne mail service so is not always present)
		var itemStore = GetItemDetailWindow().ItemStore;
		var user = itemStore.LoadItem(itemStore.UserGuid, "Users");
		return UsersHelper.GetMailFromUser(user);
	}

	private void OnScoreButtonClick(object sender, RoutedEventArgs e)
	{
		// Clearing the request flag first means a later failure in this method still keeps the
		// panel from being requested again.
		ApplicationSettings.UserFeedbackRequestShow = false;
		IsShown = false;

		var detailWindow = GetItemDetailWindow();
		var user = detailWindow.ItemStore.UserGuid;
		// The score comes from the clicked button's text, so every button content must be an
		// integer from 0 to 10.
		var score = Convert.ToInt32(((Button)e.Source).Content);
		var email = GetEmailAddress();

		var dialog = new FeedbackFormCefDialog(user, score, email);
		// was originally a modal dialog, converting to modeless because feedback wasn't being received
		dialog.Show(detailWindow);
	}

	private void OnHideInfoPanelButtonClick(object sender, RoutedEventArgs e)
	{
		ApplicationSettings.UserFeedbackRequestShow = false;

		// postpone the check, next check on today + 21, unless the user provides feedback via the app first
		ApplicationSettings.PostponeUserFeedbackRequestNextCheck(21);

		IsShown = false;
	}

	private void OnStoryboardCompleted(object sender, System.EventArgs e)
	{
		// Raised for both the show and the hide storyboard; the sender tells them apart.
		AnimationCompleted?.Invoke(sender, e);
	}
}
