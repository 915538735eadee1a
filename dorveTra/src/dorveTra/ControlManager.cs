/*
 * Embeds a ControlContainer as a child of a native task window and lays it out as a bar directly
 * below a sibling window, shrinking that sibling to make room. ShowBarControl reparents and sizes
 * the container and, when a sibling is given, hooks the sibling's size changes so the layout is
 * redone. It then attaches the nested control and shows the container. Dispose releases the
 * container and the sibling hook.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using jalsaRen.Core;

namespace dorveTra
{
	class ControlManager : DisposableObject
	{
		ControlContainer _barControlContainer;
		SubclassedWindow _subclassedParentSiblingWindow;
		bool _changingSize;
		IntPtr _taskWindow;
		IntPtr _parentSiblingWindow;
		ControlDockingStyle _dockingStyle;

		public ControlManager(IntPtr taskWindow, IntPtr parentSiblingWindow, ControlDockingStyle dockingStyle)
		{
			_parentSiblingWindow = parentSiblingWindow;
			_taskWindow = taskWindow;
			_dockingStyle = dockingStyle;
		}

		public IntPtr TaskWindow
		{
			get { return _taskWindow; }
		}

		public IntPtr ParentSiblingWindow
		{
			get { return _parentSiblingWindow; }
		}

		public ControlDockingStyle DockingStyle
		{
			get { return _dockingStyle; }
		}

		public void ShowBarControl(Control nestedControl)
		{
			// create a new control container and paste it inside the task window
			_barControlContainer = new ControlContainer();
			SafeNativeMethods.SetParent(_barControlContainer.Handle, _taskWindow);
			ResizeBarControl();

			if(_parentSiblingWindow != IntPtr.Zero)
			{
				// we also keep an eye on the window that is our parent's sibling so that we can
				// properly resize it to make room for our bar control.
				_subclassedParentSiblingWindow = new SubclassedWindow();
				_subclassedParentSiblingWindow.AssignHandle(_parentSiblingWindow);
				_subclassedParentSiblingWindow.SizeChanged += new EventHandler(subclassedParentSiblingWindow_SizeChanged);
			}

			// finally, attach the representative Windows.Forms.Control inside the control container
			_barControlContainer.AttachControl(nestedControl);

			if(_barControlContainer.Visible == false)
				_barControlContainer.Show();
		}

		void ResizeBarControl()
		{
			// SetWindowPos on the sibling raises its SizeChanged, which calls back into this
			// method; the flag makes that nested call return at once.
			if(_changingSize)
				return;

			_changingSize = true;
			Rectangle taskWindowRectangle = GetWindowRectange(_taskWindow);
			Rectangle parentSiblingRectangle = taskWindowRectangle;

			// With no sibling, the task window's own rectangle is used, so the bar is laid out
			// against the task window alone.
			if(ParentSiblingWindow != IntPtr.Zero)
				parentSiblingRectangle = GetWindowRectange(_parentSiblingWindow);

			// The bar is a child of the task window, so the sibling's screen top-left corner is
			// converted to task-window client coordinates before positioning.
			SafeNativeMethods.POINT point = new SafeNativeMethods.POINT(parentSiblingRectangle.Left, parentSiblingRectangle.Top);
			SafeNativeMethods.ScreenToClient(_taskWindow, ref point);

			// Example: task height 600, sibling top at client Y 100 and a bar 40 high give a
			// sibling height of 460, which places the bar at Y 560.
			int height = taskWindowRectangle.Height - point.Y - _barControlContainer.Height;

			if(OfficeUtils.IsOffice2003)
			{
				height = height - 16;
			}

			if(_parentSiblingWindow != IntPtr.Zero)
			{
				SafeNativeMethods.SetWindowPos(_parentSiblingWindow, IntPtr.Zero, 
					0, 0, parentSiblingRectangle.Width, height, 
					(uint)WindowPositionFlags.SWP_NOMOVE | (uint)WindowPositionFlags.SWP_NOZORDER);
			}

			_barControlContainer.Left = point.X;
			_barControlContainer.Top = point.Y + height;
			_barControlContainer.Width = parentSiblingRectangle.Width;
			_changingSize = false;
		}

		private static Rectangle GetWindowRectange(IntPtr windowHandle)
		{
			SafeNativeMethods.RECT rect;
			
			SafeNativeMethods.GetWindowRect(windowHandle, out rect);
			return (Rectangle)rect;
		}

		private void subclassedParentSiblingWindow_SizeChanged(object sender, EventArgs e)
		{
			ResizeBarControl();
			if(_barControlContainer.Visible == false)
				_barControlContainer.Show();
		}

		/// <summary>
		/// Only the first call does any work. The subclass hook releases the sibling handle
		/// assigned in ShowBarControl.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(!_disposed)
			{
				if(disposing)
				{
					if(_barControlContainer != null)
					{
						_barControlContainer.Dispose();
					}

					if(_subclassedParentSiblingWindow != null)
					{
						_subclassedParentSiblingWindow.ReleaseHandle();
					}
				}
				_disposed = true;
			}
		}
	}
}
