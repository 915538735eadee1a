/*
 * Attaches a managed panel to an Outlook inspector window and keeps it in step with the item shown
 * there. The constructor polls for the top-level window of class rctrl_renwnd32 with the inspector
 * caption, subclasses it, and routes its close, build, update and destroy events into this class.
 * Initialize must run next: it starts the refresh timer and sets the item descriptor that
 * FolderName and ItemId read. BuildControls docks a control supplied by the subclass with bottom
 * docking, loads initial values and drops the inspector, and Destroy tells the owner through
 * WrapperDestroy before disposing. Subclasses supply the item, the docked control, relation
 * linking and action handling.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Remoting;
using welmeVia.ItemManagers;
using welmeVia.Utils;
using OutlookInterop = Microsoft.Office.Interop.Outlook;

namespace welmeVia.Wrappers
{
	[ComVisible( false )]
	[Serializable]
	public abstract class WindowWrapperBase : DisposableObject, IItemParentControl
	{
		[NonSerialized()]
		protected const string JALSAREN_COMMANDBAR_NAME_OLD = "jalsaren_commandbar";
		protected const string JALSAREN_COMMANDBAR_NAME = "jalsaRen Task Bar";

		[field: NonSerialized()]
		public event EventHandler WindowUpdate;
		[field: NonSerialized()]
		public event EventHandler WrapperDestroy;

		/// <summary>
		/// This field and _itemDescriptor are the only instance fields without NonSerialized, so
		/// they are the only state carried when the object is serialized; the field target keeps
		/// the events out.
		/// </summary>
		protected bool _changed;
		/// <summary>
		/// Created in Initialize. It ticks every 100 ms on a pool thread and turns a pending
		/// SetShouldUpdateWindow request into one message to the Outlook window.
		/// </summary>
		[NonSerialized()]
		private System.Timers.Timer _refresher;
		[NonSerialized()]
		private bool _shouldUpdateWindow;
		[NonSerialized()]
		protected bool _isNew;
		[NonSerialized()]
		protected IRelationsControl _relationsControl;
		[NonSerialized()]
		private ControlManager _controlManager;
		[NonSerialized()]
		private SubclassedWindow _subclassedWindow;
		[NonSerialized()]
		private IntPtr _outlookWindow;
		
		[NonSerialized()]
		protected IFormManager _formManager;
		[NonSerialized()]
		protected ItemManagerBase _itemManager;
		[NonSerialized()]
		protected Inspector _inspector;

		/// <summary>
		/// Set by Initialize from the Outlook item. FolderName, ItemId and everything built on them
		/// throw a NullReferenceException if they are read before then.
		/// </summary>
		protected OutlookItemDescriptor _itemDescriptor;

		public WindowWrapperBase()
		{}

		public WindowWrapperBase(Inspector inspector, ItemManagerBase itemManager, IFormManager formManager)
		{
			jalsaRenTrace.WriteLine("WindowWrapperBase .ctr START");
			_inspector = inspector;
			_formManager = formManager;
			_itemManager = itemManager;
			// The window is searched for repeatedly because it may not exist yet. With the
			// post-increment test the search runs up to 52 times with 51 pauses of 200 ms, about
			// 10.2 seconds, before it gives up and throws.
			int count = 0;
			for(; ; )
			{
				// A zero parent makes FindWindowEx search the top-level windows, matched by class
				// name and the exact inspector caption.
				_outlookWindow = SafeNativeMethods.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "rctrl_renwnd32", inspector.Caption);
				if (_outlookWindow != IntPtr.Zero)
				{
					break;
				}
				if (count++ > 50)
				{
					break;
				}
				System.Threading.Thread.Sleep(200);
			}
			if(_outlookWindow == IntPtr.Zero)
			{
				throw new Exception("Cannot find task window handler");
			}
			_subclassedWindow = new SubclassedWindow();
			_subclassedWindow.AssignHandle(_outlookWindow);
			_subclassedWindow.Close += new EventHandler(this.subclassedTaskWindow_Close);
			_subclassedWindow.BuildControls += new EventHandler(this.subclassedTaskWindow_BuildControls);
			_subclassedWindow.UpdateWindow += new EventHandler(this.subclassedTaskWindow_UpdateWindow);
			_subclassedWindow.Destroy += new EventHandler(this.subclassedWindow_Destroy);
			jalsaRenTrace.WriteLine("WindowWrapperBase .ctr END");
		}

		/// <summary>
		/// Removes both the current and the older named command bar. For each name only the first
		/// matching bar is taken: its controls are deleted one by one and then the bar itself, each
		/// deletion in its own try so that one failure does not stop the rest.
		/// </summary>
		protected void RemoveOffice2003Toolbar(Inspector inspector)
		{
			if (inspector.CommandBars != null && inspector.CommandBars.Count > 0)
			{
				Microsoft.Office.Core.CommandBar commandBar = null;
				foreach (Microsoft.Office.Core.CommandBar cb in inspector.CommandBars)
				{
					if (cb.Name == JALSAREN_COMMANDBAR_NAME)
					{
						commandBar = cb;
						break;
					}
				}
				if (commandBar != null)
				{
					if (commandBar.Controls != null && commandBar.Controls.Count > 0)
					{
						foreach (Microsoft.Office.Core.CommandBarControl c in commandBar.Controls)
						{
							try
							{
								c.Delete( OfficeUtils.MissingValue );
							}
							catch {}
						}
					}
					try
					{
						commandBar.Delete();
					}
					catch {}
				}
				commandBar = null;
				foreach (Microsoft.Office.Core.CommandBar cb in inspector.CommandBars)
				{
					if (cb.Name == JALSAREN_COMMANDBAR_NAME_OLD)
					{
						commandBar = cb;
						break;
					}
				}
				if (commandBar != null)
				{
					if (commandBar.Controls != null && commandBar.Controls.Count > 0)
					{
						foreach (Microsoft.Office.Core.CommandBarControl c in commandBar.Controls)
						{
							try
							{
								c.Delete( OfficeUtils.MissingValue );
							}
							catch {}
						}
					}
					try
					{
						commandBar.Delete();
					}
					catch {}
				}
			}
		}

		private void refresher_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if( ShouldUpdateWindow )
			{
				InternalUpdateWindow();
			}
		}

		public void SetShouldUpdateWindow()
		{
			jalsaRenTrace.WriteLine("SetShouldUpdateWindow()");
			_shouldUpdateWindow = true;
		}

		/// <summary>
		/// Read-and-reset flag: the getter returns true once and clears it, so any number of
		/// SetShouldUpdateWindow calls between two timer ticks lead to a single
		/// InternalUpdateWindow.
		/// </summary>
		public bool ShouldUpdateWindow
		{
			get
			{
				if( _shouldUpdateWindow )
				{
					_shouldUpdateWindow = false;
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		private void subclassedTaskWindow_BuildControls(object sender, EventArgs e)
		{
			this.BuildControls();
		}

		private void subclassedTaskWindow_UpdateWindow(object sender, EventArgs e)
		{
			this.UpdateWindow();
		}

		private void subclassedTaskWindow_Close(object sender, EventArgs e)
		{
			this.Closing();
		}

		private void subclassedWindow_Destroy(object sender, EventArgs e)
		{
			this.Destroy();
		}

		/// <summary>
		/// Marking the wrapper new also flags the item as locally originated. A new wrapper reports
		/// DataItemCreated as false, which in turn makes CanAddRelation false.
		/// </summary>
		protected void SetIsNew(bool isNew)
		{
			_isNew = isNew;
	
			if(isNew)
			{
				SetSyncImport2eWayByItemOriginator();
			}
		}

		/// <summary>
		/// Nastavi u polozky priznak ItemLocalyOriginated
		/// </summary>
		private void SetSyncImport2eWayByItemOriginator()
		{
			Item.ItemLocalyOriginated = true;
		}

		private void BuildControls()
		{
			// The lock and the null check make the build happen once. If the AfxWndW child is not
			// found, the method returns with _controlManager still null, so a later call can try
			// again.
			lock (this)
			{
				if (_controlManager != null)
				{
					return;
				}
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					jalsaRenTrace.WriteLine("BuildControls() START");
					IntPtr targetWindow = SafeNativeMethods.FindWindowEx(_outlookWindow, IntPtr.Zero, "AfxWndW", "");
					if (targetWindow == IntPtr.Zero)
					{
						ErrorForm.DumpException( null, "Failed to get parent window of task window", null );
						return;
					}
					// The subclass control is created first and then docked, with Bottom style,
					// into the AfxWndW child inside the Outlook window.
					Control control = GetDockedControl();
					_controlManager = new ControlManager(_outlookWindow, targetWindow, ControlDockingStyle.Bottom);
					_controlManager.ShowBarControl(control);

					if( OfficeUtils.IsOffice2003 )
					{
						AddOffice2003Toolbar( _inspector );
						LoadOffice2003ToolbarPosition();
					}

					// LoadInitialValues and the Office 2003 toolbar calls are the last users of
					// the inspector here. It is disposed right after, so overrides must not keep
					// it for later use.
					LoadInitialValues(_inspector);
					
					if( _inspector != null )
					{
						_inspector.Dispose();
						_inspector = null;
					}
					jalsaRenTrace.WriteLine("BuildControls() END");
				}
				catch( Exception exc )
				{
					ErrorForm.DumpException( null, "Failed build controls", exc );
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		public virtual bool IsNew 
		{
			get
			{
				return _isNew;
			}
		}

		private void UpdateWindow()
		{
            jalsaRenTrace.WriteLine("WindowWrapperBase::UpdateWindow()");
			this.FireWindowUpdateEvent();
		}


		/// <summary>
		/// SendMessage waits until the Outlook window has handled message 0x8002, so when this is
		/// called from the timer, the pool thread blocks for that time.
		/// </summary>
		private void InternalUpdateWindow()
		{
			jalsaRenTrace.WriteLine("InternalUpdateWindow()");
			SafeNativeMethods.SendMessage(_outlookWindow, 0x8002, IntPtr.Zero, IntPtr.Zero);
		}

		public void InternalBuildControls()
		{
            jalsaRenTrace.WriteLine("InternalBuildControls()");
			SafeNativeMethods.SendMessage(_outlookWindow, 0x8001, IntPtr.Zero, IntPtr.Zero);
		}

		public event EventHandler ItemChanged;

		protected void FireItemChangedEvent()
		{
			if( ItemChanged != null )
			{
				ItemChanged( this,	System.EventArgs.Empty );
			}
		}

		private void FireWindowUpdateEvent()
		{
			if (this.WindowUpdate != null)
			{
				this.WindowUpdate(this, System.EventArgs.Empty);
			}
		}

		public bool CanAddRelation
		{
			get
			{
				// DataItemCreated is tested first, so for a new item neither the permission check
				// in ItemEditable nor the eWay lookup runs.
				return DataItemCreated && ItemEditable 
				 && jalsaRenCoreUtils.Instance.ExistsItemIneWay(FolderName, ItemId);
			}
		}

		public void Update()
		{
			InternalUpdateWindow();
		}

		public string FolderName
		{	
			get
			{
				return _itemDescriptor.FolderName;
			}
		}

		public string ItemId
		{	
			get
			{
				return _itemDescriptor.ItemId;
			}
			set	{
				_itemDescriptor.ItemId = value;
			}
		}

		/// <summary>
		/// Zda je od doby otevreni nebo posledniho zavreni okna 
		/// modulu k polozce pripojen existujici objekt v jalsaRen.
		/// </summary>
		public bool DataItemCreated 
		{
			get
			{
				return !_isNew;
			}
		}

		/// <summary>
		/// Zda je polozka OutookItem editovatelna.
		/// </summary>
		public bool ItemEditable
		{
			get
			{
				// Each read builds a new PluginManager and loads the item again, which costs a
				// lookup on every call.
				IPermissionManager permissionManager = new PluginManager().PermissionManagerInterface;
		
				OutlookItem dataItem = jalsaRenCoreUtils.Instance.LoadItem( FolderName, ItemId);
				// When the item is not stored yet, a placeholder stands in, with the folder as
				// parent and the permission manager's user as owner, so the permission check still
				// has an object to judge.
				if (dataItem == null)
				{
					dataItem = new OutlookItem(ItemId);
					dataItem.ParentID = FolderName;
					dataItem["OwnerGUID"] = permissionManager.UserItem.ItemID;
				}
				// Asks for ExistingPluginObj permission when an object is already linked, and
				// otherwise for NewPluginObj.
				bool ret = permissionManager.RequestModulePermission(
								DataItemCreated ? ModulePermission.ExistingPluginObj : ModulePermission.NewPluginObj, 
								dataItem);
				return ret;
			}
		}

		/// <summary>
		/// Zda je auto-synchronizacni (podle synchronization settings)
		/// </summary>
		public bool Synchronized
		{
			get 
			{
				return jalsaRenCoreUtils.Instance.ExistsItemIneWay(FolderName, ItemId); 
			}
		}

		/// <summary>
		/// Zda je polozka OutlookItem typu TaskItem lokalne, odpovedne, originalni (true) nebo principalni (false)
		/// </summary>
		public bool ItemLocalyOriginated
		{
			get { return Item.ItemLocalyOriginated; }
		}

		public jalsaRen.Core.GUI.Interfaces.IRelationsControl RelationsControl
		{
			get { return _relationsControl; }
			set { _relationsControl = value; }
		}

		#region Methodes

		/// <summary>
		/// Must run before FolderName, ItemId or the timer are used. The Outlook item is fetched
		/// only for a wrapper that is not new, and because IsNew is virtual, a subclass can decide
		/// that.
		/// </summary>
		public virtual void Initialize(object item)
		{
			_refresher = new System.Timers.Timer();
			_refresher.Interval = 100;
			_refresher.Elapsed += new ElapsedEventHandler(this.refresher_Elapsed);
			_refresher.Start();

			_itemDescriptor = OutlookItemDescriptor.FromMSOutlookItem(item, null);
				
			if( _itemDescriptor == null )
			{
				throw new ArgumentException( "Inspector has no CurrentItem of type TaskItem", "inspector" );
			}

			if( IsNew == false )
			{
				GetOutlookItem();
			}
		}

		public abstract void OnLinkWithChange(object sender, RelationChangedEventArgs args);

		public abstract bool OnLinkWithNew(object sender, LinkEventArgs args);

		public abstract bool OnLinkWithExisting(object sender, LinkEventArgs args);

		protected abstract void OnLinkWithFinished(object sender, LinkEventArgs args);

		protected abstract void LinkWithNew(object sender, LinkEventArgs args);

		protected abstract void LinkWithExisting(object sender, LinkEventArgs args);

		public abstract object ExecuteAction( jalsaRenActions action, Hashtable parameters );

        protected abstract Control GetDockedControl();

        protected abstract void LoadInitialValues( Inspector inspector );

		protected virtual void AddOffice2003Toolbar( Inspector inspector )
		{}

		protected virtual void LoadOffice2003ToolbarPosition()
		{}

		protected virtual void SaveOffice2003ToolbarPosition()
		{}

		public abstract void OnItemCreated();

		/// <summary>
		/// Refreshes the Outlook item as the window closes and, on Office 2003, saves the toolbar
		/// position; the base toolbar hooks are empty.
		/// </summary>
		public virtual void Closing()
		{
			GetOutlookItem();

			if( OfficeUtils.IsOffice2003 )
			{
				SaveOffice2003ToolbarPosition();
			}
		}

		/// <summary>
		/// Metoda se provola pri zavreni instance (okna)
		///	nahrazuje destruktor, prevadi event na owner-instanci (item managera)
		/// </summary>
		public virtual void Destroy()
		{
			// The owner is told before disposal, so its handlers still see the timer, the control
			// manager and the window handle in place.
			if (this.WrapperDestroy != null)
			{
				this.WrapperDestroy(this, System.EventArgs.Empty);
			}
			Dispose();
		}

		/// <summary>
		/// The control manager and the timer are freed only on the disposing path. The subclass
		/// handle and the inspector are released on both paths, and _disposed makes repeat calls do
		/// nothing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( !_disposed )
			{
				if( disposing )
				{
					if (_controlManager != null)
					{
						_controlManager.Dispose();
						_controlManager = null;
					}			
					if( _refresher != null )
					{
						_refresher.Dispose();
						_refresher = null;
					}
				}

				if (_subclassedWindow != null)
				{
					_subclassedWindow.ReleaseHandle();
				}

				if( _inspector != null )
				{
					_inspector.Dispose();
					_inspector = null;
				}
				
				_disposed = true;
			}
		}

		#region Abstract methodes

		public abstract bool IsItemWindow(object item);

		/// <summary>
		/// Vrati OutlookItem jako TaskItem (navratova hodnota je dynamic)
		/// </summary>
		protected abstract jalsaRen.Core.OutlookAccess.ItemBase Item { get; }

		/// <summary>
		/// Vrati OutlookItem jako TaskItem (navratova hodnota je dynamic) bez uceleni objektu
		/// </summary>
		protected abstract jalsaRen.Core.OutlookAccess.ItemBase ItemUnrefreshed { get; }
		
		protected abstract void GetOutlookItem();

		protected abstract void GetOutlookItem(bool searchInspectors);

		#endregion Abstract methodes

		#endregion Methodes
	}
}
