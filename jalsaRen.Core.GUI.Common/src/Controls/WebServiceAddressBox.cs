using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Common.Controls
{
	public class WebServiceAddressBox : ComboBoxEdit
	{
		public class WebServiceAddressBoxRepositoryItem : RepositoryItemComboBox
		{
			private Image image;

			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public EditorButtonCollection Buttons => base.Buttons;

			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			internal Image Image
			{
				get
				{
					return image;
				}
				set
				{
					if (value != image)
					{
						image = value;
						// Raises a properties change so the editor lays out and repaints with the
						// new icon.
						OnPropertiesChanged();
					}
				}
			}
			/// <summary>
			/// Lets CreateRepositoryItem bind this item to its editor; the view info reads
			/// OwnerEdit for its ErrorText and client size.
			/// </summary>
			internal new void SetOwnerEdit(BaseEdit edit)
			{
				base.SetOwnerEdit(edit);
			}
			/// <summary>
			/// Left empty so no drop-down button exists by default; ShowComboBoxDownButton adds one
			/// when set.
			/// </summary>
			public override void CreateDefaultButton()
			{
			}
			public override BaseEditViewInfo CreateViewInfo()
			{
				return new WebServiceAddressBoxViewInfo(this);
			}
			public override BaseEditPainter CreatePainter()
			{
				return new WebServiceAddressBoxPainter();
			}
		}

		internal class WebServiceAddressBoxViewInfo : ButtonEditViewInfo
		{
			/// <summary>
			/// Gap in pixels between the icon and the text; best fit also counts it once on the
			/// icon's far side.
			/// </summary>
			private int iconSeparatorWidth = 3;

			internal Rectangle IconRectangle { get; private set; }

			internal Image Image => (base.Item as WebServiceAddressBoxRepositoryItem)?.Image;

			public WebServiceAddressBoxViewInfo(RepositoryItem item)
				: base(item)
			{
				IconRectangle = Rectangle.Empty;
			}

			/// <summary>
			/// Copies IconRectangle too, so a copied view info keeps the icon position.
			/// </summary>
			protected override void Assign(BaseControlViewInfo info)
			{
				base.Assign(info);
				WebServiceAddressBoxViewInfo webServiceAddressBoxViewInfo = info as WebServiceAddressBoxViewInfo;
				if (webServiceAddressBoxViewInfo != null)
				{
					IconRectangle = webServiceAddressBoxViewInfo.IconRectangle;
				}
			}
			public override Size CalcBestFit(Graphics g)
			{
				Size result = base.CalcBestFit(g);
				// A 16-pixel-wide icon adds 3 * 2 + 16 = 22 pixels to the base width.
				result.Width += iconSeparatorWidth * 2 + GetImageSize().Width;
				return result;
			}
			public override void Offset(int x, int y)
			{
				base.Offset(x, y);
				if (!IconRectangle.IsEmpty)
				{
					Rectangle iconRectangle = IconRectangle;
					iconRectangle.Offset(x, y);
					IconRectangle = iconRectangle;
				}
			}
			protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds)
			{
				// While an error text is set, no room is reserved for the status icon; the painter
				// likewise skips the icon when error icon text exists.
				if (!string.IsNullOrEmpty((((WebServiceAddressBoxRepositoryItem)base.Owner).OwnerEdit as BaseEdit).ErrorText))
				{
					return base.CalcMaskBoxRect(content, ref contextImageBounds);
				}
				Rectangle rectangle = base.CalcMaskBoxRect(content, ref contextImageBounds);
				// Shifts the text area right by the icon width plus the separator: a 16-pixel icon
				// moves X by 19 and shrinks Width by 19.
				rectangle.Width -= GetImageSize().Width + iconSeparatorWidth;
				rectangle.Location = new Point(rectangle.Location.X + GetImageSize().Width + iconSeparatorWidth, rectangle.Location.Y);
				return rectangle;
			}
			protected override void CalcContentRect(Rectangle bounds)
			{
				base.CalcContentRect(bounds);
				IconRectangle = CalcIconRect(base.ContentRect);
			}
			/// <summary>
			/// Size comes from the image, X is the separator width, and Y centres it in the owner's
			/// client area: a client height of 24 and an icon height of 16 give Y = 4.
			/// </summary>
			private Rectangle CalcIconRect(Rectangle content)
			{
				Rectangle rect = ((WebServiceAddressBoxRepositoryItem)base.Owner).OwnerEdit.ClientRectangle;
				Rectangle imageRect = base.fMaskBoxRect;
				imageRect.Size = GetImageSize();
				imageRect.Location = new Point(iconSeparatorWidth, (rect.Height - imageRect.Height) / 2);
				return imageRect;
			}
			protected override int CalcMinHeightCore(Graphics g)
			{
				// The result is the larger of the icon height (plus focus-rectangle margins when
				// those are drawn) and the base minimum; with no image it is the base minimum.
				int result = 0;
				if (Image != null)
				{
					result = GetImageSize().Height;
					if (AllowDrawFocusRect)
					{
						result += (base.FocusRectThin + 1) * 2;
					}
				}
				int baseMinHeight = base.CalcMinHeightCore(g);
				if (result <= baseMinHeight)
				{
					return baseMinHeight;
				}
				return result;
			}
			private Size GetImageSize()
			{
				// A zero size when there is no image, so every width and offset adjustment adds
				// nothing.
				return Image?.Size ?? new Size(0, 0);
			}
		}

		internal class WebServiceAddressBoxPainter : ButtonEditPainter
		{
			protected override void DrawContent(ControlGraphicsInfoArgs info)
			{
				base.DrawContent(info);
				if (string.IsNullOrEmpty((info.ViewInfo as WebServiceAddressBoxViewInfo)?.ErrorIconText))
				{
					DrawIcon(info);
				}
			}

			private void DrawIcon(ControlGraphicsInfoArgs info)
			{
				WebServiceAddressBoxViewInfo webServiceAddressBoxViewInfo = info.ViewInfo as WebServiceAddressBoxViewInfo;
				if (webServiceAddressBoxViewInfo.Image != null)
				{
					info.Cache.Paint.DrawImage(info.Cache.Graphics, webServiceAddressBoxViewInfo.Image, webServiceAddressBoxViewInfo.IconRectangle);
				}
				else
				{
					// With no image, the icon area is filled white.
					info.Graphics.FillRectangle(info.Cache.GetSolidBrush(Color.White), webServiceAddressBoxViewInfo.IconRectangle);
				}
			}
		}

		/// <summary>
		/// Null means unknown: the text is empty, was just edited, or has not been checked yet.
		/// </summary>
		private bool? isConnectionSecured;

		private bool showComboBoxDownButton;

		/// <summary>
		/// Set only inside OnSuppressConnectionCheck, so Text assignments made by the wrapped
		/// action start no check.
		/// </summary>
		private bool suppressConnectionCheck;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new WebServiceAddressBoxRepositoryItem Properties => base.Properties as WebServiceAddressBoxRepositoryItem;

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Runs after base.Text, whose text-change handling has already reset the status to
				// null.
				if (!suppressConnectionCheck)
				{
					CheckConnectionSecurity();
				}
			}
		}

		[Category("jalsaRen")]
		[Description("Gets or sets a value indicating whether ComboBox button will be shown.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(false)]
		public bool ShowComboBoxDownButton
		{
			get
			{
				return showComboBoxDownButton;
			}
			set
			{
				showComboBoxDownButton = value;
				// Rebuilds the button list: it clears all buttons, then adds a combo button only
				// when the value is true; auto-complete follows the same flag.
				Properties.Buttons.Clear();
				Properties.AutoComplete = value;
				if (value)
				{
					Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
				}
			}
		}

		public bool? IsConnectionSecured
		{
			get
			{
				return isConnectionSecured;
			}
			private set
			{
				isConnectionSecured = value;
				if (!value.HasValue)
				{
					Properties.Image = null;
					base.ToolTip = null;
					return;
				}
				string text = (value.Value ? "SecuredConnection" : "UnsecuredConnection");
				ToolTip = this.GetResourceString(text);
				// Fonts under 10 points get the smaller icon; the same key names both the tooltip
				// resource string and the icon.
				IconSizes size = ((base.Font.SizeInPoints < 10f) ? IconSizes.Size12 : IconSizes.Size16);
				Properties.Image = ResourceManager.Instance.GetIconAsBitmap(text, size);
			}
		}

		public WebServiceAddressBox()
		{
		}

		protected override void CreateRepositoryItem()
		{
			fProperties = new WebServiceAddressBoxRepositoryItem();
			((WebServiceAddressBoxRepositoryItem)fProperties).SetOwnerEdit(this);
		}
		protected override void ScrollValue(int delta, bool cycle)
		{
			// Scrolling the value through the items happens only while the drop-down button is
			// shown.
			if (ShowComboBoxDownButton)
			{
				base.ScrollValue(delta, cycle);
			}
		}
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// Any edit invalidates the status until the next check.
			IsConnectionSecured = null;
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Base key handling may change Text; suppression keeps that from starting a check on
			// each keystroke, and Enter ('\r') triggers one explicitly.
			OnSuppressConnectionCheck(delegate
			{
				base.OnKeyPress(e);
			});
			if (e.KeyChar == '\r')
			{
				CheckConnectionSecurity();
			}
		}
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			CheckConnectionSecurity();
		}
		public void CheckConnectionSecurity()
		{
			if (string.IsNullOrEmpty(Text))
			{
				IsConnectionSecured = null;
			}
			else if (Text.StartsWith("https://"))
			{
				CheckCertificateAsync();
			}
			else
			{
				IsConnectionSecured = false;
			}
		}

		private void CheckCertificateAsync()
		{
			// The handle must exist before the worker thread marshals its result back through
			// SafeInvoke.
			this.EnsureCreateHandle();
			// The text is captured on the UI thread; the worker checks this value, and the later
			// comparison uses it to detect edits.
			string url = Text;
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					bool isConnected = new SignInHelper(this).CheckConnection(url);
					// Results are dropped if the control is disposed, disposing or detached.
					if (!base.IsDisposed && !base.Disposing && base.Parent != null)
					{
						this.SafeInvoke((MethodInvoker)delegate
						{
							// Discards the result if the text changed while the check ran.
							if (Text == url)
							{
								IsConnectionSecured = isConnected;
							}
						});
					}
				}
				catch (Exception ex)
				{
					// Failures are logged, and the status keeps whatever value it had.
					Logger.LogError("Unable to check WS connection", ex);
				}
			});
		}
		public void OnSuppressConnectionCheck(Action action)
		{
			// The flag is reset in finally, so an exception thrown by the action does not leave
			// checks disabled.
			suppressConnectionCheck = true;
			try
			{
				action();
			}
			finally
			{
				suppressConnectionCheck = false;
			}
		}
	}
}
