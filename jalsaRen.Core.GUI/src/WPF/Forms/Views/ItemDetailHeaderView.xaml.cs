using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Core;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.WPF.Forms.Models;
using jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors;
using jalsaRen.Core.Json.ItemDetailHeader;
using jalsaRen.Core.Json.ItemDetailHeader.DataObjects;
using jalsaRen.Core.Modules;
using Module = jalsaRen.Core.Json.ItemDetailHeader.DataObjects.Module;

namespace jalsaRen.Core.GUI.WPF.Forms.Views
{
	/// <summary>
	/// Interaction logic for ItemDetailHeaderView.xaml
	/// </summary>
	public partial class ItemDetailHeaderView : UserControl, INotifyPropertyChanged
	{
		// Header visual elements properties
		private const double HEADER_INFO_LABEL_OPACITY = 0.79;
		private const int HEADER_INFO_FONT_SIZE = 13;

		// This value represents how many pixels need to be added to default vertical margin to make it look nice because of headers input control paddings
		private const int HEADER_INFO_VERTICAL_PADDING = 0;

		// Parent form and header definition variables
		private ItemDetailWindow parentForm;
		private Module itemDetailHeaderDefinition;
		private Style headerLabelStyle;
		private Style headerLabelSeparatorStyle;

		private readonly Dictionary<RowElement, HeaderElementTextBlock> headerElementsToLabelsCollection =
			new Dictionary<RowElement, HeaderElementTextBlock>();

		private string title;

		private RefreshHeaderElementValueCallback RefreshHeaderElementsValueDelegate;

		public ItemDetailHeaderView()
		{
			InitializeComponent();
		}

		public string Title
		{
			get => title;
			private set
			{
				if (title == value)
				{
					return;
				}

				title = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void Initialze(ItemDetailWindow parentForm, ItemDetailContainerBase itemDetailContainer)
		{
			if (parentForm == null)
			{
				throw new ArgumentNullException(nameof(parentForm));
			}

			if (itemDetailContainer == null)
			{
				throw new ArgumentNullException(nameof(itemDetailContainer));
			}

			itemDetailHeaderDefinition =
				ItemDetailHeaderElementsService.GetItemDetailHeaderElements(itemDetailContainer.FolderName);

			var elements = itemDetailHeaderDefinition?.HeaderRows;

			// Data context is always necessary because headerButtons data context
			DataContext = new ItemDetailHeaderViewModel(parentForm, itemDetailContainer);

			// With no header rows only the view model is set and the title, detail rows, bindings
			// and picture are all skipped, so Refresh then does nothing.
			if (elements.IsEmpty())
			{
				return;
			}

			this.parentForm = parentForm;
			// The styles are read once here and reused for every label and separator created in
			// code below.
			headerLabelStyle = (Style)HeaderInformationStackPanel.FindResource("HeaderLabelStyle");
			headerLabelSeparatorStyle = (Style)HeaderInformationStackPanel.FindResource("HeaderLabelSeparatorStyle");

			// Order matters: the title and details fill headerElementsToLabelsCollection, which
			// the binding step then walks.
			CreateHeaderTitle(elements);
			CreateHeaderDetails(elements);
			CreateHeaderElementsContentBinding();
			SetHeaderPictureDataContext(parentForm.FolderName);
		}

		internal void Refresh()
		{
			// Null until a notificator is created, so calling this before Initialze or with no
			// rows is a no-op.
			RefreshHeaderElementsValueDelegate?.Invoke();
		}

		private void CreateHeaderElementsContentBinding()
		{
			foreach (var element in headerElementsToLabelsCollection)
			{
				var rowElement = element.Key;
				var headerElementTextBlock = element.Value;

				BindingStringValueChangedNotificator changedNotificator = null;
				// header title is the only section that requires to be changed on specific event (BindingStringValueChanged)
				if (headerElementTextBlock is HeaderTitleTextBlock)
				{
					// Only the title gets a default value, and only while the data item is not yet
					// created, so a new item shows its initial title instead of a blank.
					changedNotificator = CreateBindingStringValueChangedNotificator(rowElement,
						parentForm.DataItemCreated
							? null
							: ModuleManager.GetNewItemInitialTitle(parentForm.FolderName));
					Title = changedNotificator.Value;
					// Keeps Title in step with the notificator, so PropertyChanged is raised on
					// every later change, not only the first one.
					changedNotificator.PropertyChanged += (sender, e) => Title = changedNotificator.Value;
				}

				var contentBinding = new Binding(nameof(BindingStringValueChangedNotificator.Value))
				{
					Source = changedNotificator ?? CreateBindingStringValueChangedNotificator(rowElement),
					Converter = new RemoveNewLineConverter()
				};

				headerElementTextBlock.SetBinding(TextBlock.TextProperty, contentBinding);
			}
		}

		private void SetHeaderPictureDataContext(string folderName)
		{
			// Only the "Documents" folder gets the documents picture model; any other folder name,
			// null included, gets the general one.
			HeaderPicture.DataContext = folderName == "Documents"
				? new DocumentsProfilePictureViewModel(parentForm, itemDetailHeaderDefinition)
				: new ProfilePictureViewModel(parentForm, itemDetailHeaderDefinition);
		}

		private void CreateHeaderTitle(HeaderRow[] headerRows)
		{
			// Throws if headerRows is empty; Initialze only calls this when rows exist.
			var firstRow = headerRows.First();

			// first row always contains just and only one main header element - the title
			// we need to create this as separate element because it has different styles, has no separators
			// will be shown always - even if user deletes it's text and also this in stacked in vertical adjusted to item picture
			if (firstRow.RowElements.Length != 1)
			{
				throw new InvalidOperationException("First header row should contain only one information - the item name");
			}

			// Create title in same method to prevent 'for each' again
			var title = new HeaderTitleTextBlock
			{
				FontWeight = FontWeight.FromOpenTypeWeight(350),
				// Styles are in ResourceMap after building main header so need to be found and inicialized
				Style = headerLabelStyle
			};

			HeaderInformationStackPanel.Children.Add(title);
			// Single() also throws if the first row has no elements, which the length check above
			// already rules out.
			headerElementsToLabelsCollection.Add(firstRow.RowElements.Single(), title);
		}

		private void CreateHeaderDetails(HeaderRow[] headerRows)
		{
			// We skip first header row because it was used for title
			foreach (var row in headerRows.Skip(1))
			{
				var rowPanel = new StackPanel
				{
					Orientation = Orientation.Horizontal
				};

				// every row except the last one gets its margin set
				if (row != headerRows.Last())
				{
					rowPanel.Margin = new Thickness(0, 0, 0, 0);
				}

				// Flag to do not add special element in the row
				// because specialElements are ONLY from second element
				// should be shown like this: element1 | element2
				// And "|" is SeparatorElement
				var isFirstElement = true;

				// create each element
				foreach (var rowElement in row.RowElements)
				{
					if (!isFirstElement)
					{
						var seperator = new SeparatorElement
						{
							Visibility = Visibility.Collapsed,
							Style = headerLabelSeparatorStyle
						};

						rowPanel.Children.Add(seperator);
					}

					var headerElementHint = new HeaderElementTextBlock(HEADER_INFO_LABEL_OPACITY)
					{
						FontSize = HEADER_INFO_FONT_SIZE,
						Style = headerLabelStyle
					};

					rowPanel.Children.Add(headerElementHint);
					// Add throws if the same RowElement instance appears twice across rows,
					// including in the title row.
					headerElementsToLabelsCollection.Add(rowElement, headerElementHint);

					isFirstElement = false;
				}

				HeaderInformationStackPanel.Children.Add(rowPanel);
			}
		}

		private void OnHeaderButtonButtonClick(object sender, RoutedEventArgs e)
		{
			// Both checks throw instead of ignoring, so a template or data context mismatch shows
			// up at once.
			if (!(sender is SimpleButton button))
			{
				throw new InvalidOperationException("Header button is of unexpected type");
			}

			if (!(button.DataContext is HeaderButtonDescriptor buttonDescriptor))
			{
				throw new InvalidOperationException("Header button data context is of unexpected type");
			}

			buttonDescriptor.InvokeButtomClickAction();
		}

		private void OnHeaderButtonCheckedChanged(object sender, RoutedEventArgs e)
		{
			if (!(e.Source is SimpleButton simpleButton))
			{
				return;
			}

			if (!(simpleButton.DataContext is ContextMenuHeaderButtonDescriptor))
			{
				return;
			}

			if (simpleButton.IsChecked == true)
			{
				// The handler is added only when checking, and it removes itself on close, so
				// repeated toggles never stack handlers.
				simpleButton.ContextMenu.Closed += all;
			}

			simpleButton.ContextMenu.PlacementTarget = simpleButton;
			simpleButton.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			// The menu is opened or closed to match the toggle state, so unchecking the button
			// also closes its menu.
			simpleButton.ContextMenu.IsOpen = simpleButton.IsChecked == true;

			void all(object menuSender, RoutedEventArgs menuArgs)
			{
				simpleButton.ContextMenu.Closed -= all;

				// return if the mouse is still over the button
				if (simpleButton.IsMouseOver)
				{
					return;
				}

				// reset the togglebutton if the context menu closed
				if (simpleButton.IsChecked != true)
				{
					return;
				}

				simpleButton.IsChecked = false;
			}
		}

		private BindingStringValueChangedNotificator CreateBindingStringValueChangedNotificator(RowElement element, string defaultValue = null)
		{
			var notificator = new BindingStringValueChangedNotificator(element, parentForm, defaultValue);
			// Every notificator is added here, so Refresh reaches every header element, the title
			// included.
			RefreshHeaderElementsValueDelegate += notificator.Refresh;
			return notificator;
		}

		/// <summary>
		/// Replaces new line characters with spaces so that every header value stays on one line
		/// </summary>
		private class RemoveNewLineConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				if (value is string stringValue)
				{
					// Only Environment.NewLine is replaced, so a lone "\n" or "\r" in the value
					// stays as it is.
					return stringValue.Replace(Environment.NewLine, " ");
				}

				return value;
			}

			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}

		private class HeaderTitleTextBlock : HeaderElementTextBlock
		{
			internal HeaderTitleTextBlock()
			{
				VerticalAlignment = VerticalAlignment.Center;
				FontSize = 26;
			}

			/// <summary>
			/// The title sits directly in the vertical panel and never has separators, so the
			/// separator check is skipped.
			/// </summary>
			protected override bool UpdateSurroundedElementsVisibility => false;
		}

		private class HeaderElementTextBlock : TextBlock
		{
			internal HeaderElementTextBlock(double opacity = HEADER_INFO_LABEL_OPACITY)
				: this()
			{
				Opacity = opacity;
				Padding = new Thickness(0);

				// We need to listen for the TextChanged event because when text is changed we need to manipulate with
				// visibility of surrounded separators
				var textPropertyDescriptor = DependencyPropertyDescriptor
					.FromProperty(TextProperty, typeof(TextBlock));
				textChangedHandler = (sender, args) => OnTextChanged();
				textPropertyDescriptor.AddValueChanged(this, textChangedHandler);

				// The descriptor holds the label strongly, so the listener is detached while unloaded
				Loaded += (sender, args) =>
				{
					textPropertyDescriptor.RemoveValueChanged(this, textChangedHandler);
					textPropertyDescriptor.AddValueChanged(this, textChangedHandler);
				};
				Unloaded += (sender, args) => textPropertyDescriptor.RemoveValueChanged(this, textChangedHandler);
			}

			private readonly EventHandler textChangedHandler;

			protected HeaderElementTextBlock()
			{
			}

			protected virtual bool UpdateSurroundedElementsVisibility => true;

			/// <summary>
			/// The surrounded separator visibility has to be adjusted after the panel data binding.
			/// The easiest and the only way that worked well is listening for the blank text changed event
			/// </summary>
			private void OnTextChanged()
			{
				if (!UpdateSurroundedElementsVisibility)
				{
					return;
				}

				// All separators in the row are updated, because one label's text can decide the
				// visibility of separators on both sides.
				var separatorElements = ((StackPanel)Parent).Children.OfType<SeparatorElement>();
				if (separatorElements.IsEmpty())
				{
					return;
				}
				foreach (var separatorElement in separatorElements)
				{
					separatorElement.UpdateVisibility();
				}
			}
		}

		private class SeparatorElement : Border
		{
			internal SeparatorElement()
			{
			}

			internal void UpdateVisibility()
			{
				var rowControls = ((StackPanel)Parent).Children.OfType<FrameworkElement>();
				GetSortedLabels(rowControls, out var leftSideLabels, out var rightSideLabels);

				var foundNonBlankText = false;

				// Walks left from the nearest element. Example: "A | (blank) | B" leaves the
				// second separator collapsed when the first is already visible.
				while (!leftSideLabels.IsEmpty())
				{
					var element = leftSideLabels.Pop();

					if (element is HeaderElementTextBlock headerElementTextBlock && !headerElementTextBlock.Text.IsNullOrEmptyOrDefault())
					{
						foundNonBlankText = true;
						break;
					}

					// A visible separator was found on the left before any non-blank text
					// -> that separator already separates the texts, this one is not needed
					if (element is SeparatorElement previousSeparatorElement && previousSeparatorElement.Visibility == Visibility.Visible)
					{
						break;
					}
				}

				if (!foundNonBlankText)
				{
					Visibility = Visibility.Collapsed;
					return;
				}

				// A separator with nothing to its right is shown as soon as there is text to its
				// left.
				if (rightSideLabels.IsEmpty())
				{
					Visibility = Visibility.Visible;
					return;
				}

				// Only the element right after the separator is checked, and in a row that is
				// always a label.
				if (rightSideLabels.Dequeue() is TextBlock textBlock && !textBlock.Text.IsNullOrEmptyOrDefault())
				{
					Visibility = Visibility.Visible;
					return;
				}

				Visibility = Visibility.Collapsed;
			}

			private void GetSortedLabels(IEnumerable<FrameworkElement> rowControls, out Stack<FrameworkElement> leftSideLabels, out Queue<FrameworkElement> rightSideLabels)
			{
				leftSideLabels = new Stack<FrameworkElement>();
				rightSideLabels = new Queue<FrameworkElement>();

				var elementsIsLeftSide = true;

				foreach (var element in rowControls)
				{
					// Elements before this separator are pushed onto a stack, so the nearest is
					// popped first; elements after it are queued, so the nearest comes out first.
					if (element == this)
					{
						elementsIsLeftSide = false;
						continue;
					}

					if (elementsIsLeftSide)
					{
						leftSideLabels.Push(element);
					}
					else
					{
						rightSideLabels.Enqueue(element);
					}
				}
			}
		}

		private delegate void RefreshHeaderElementValueCallback();
	}
}
