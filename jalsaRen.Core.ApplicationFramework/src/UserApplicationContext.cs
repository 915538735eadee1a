using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Reflection;
using Microsoft.Win32;
using System.Threading;

using jalsaRen.Core.GUI;

namespace jalsaRen.Core.ApplicationFramework
{
	/// <summary>
	/// Provides application level context with support for single instance applications and a running form collection
	/// </summary>
	/// <remarks>
	/// Applications supporting single instance and multiple forms will need to derive from this class
	/// and perform the following actions:
	/// 1.)	Define a static void Main(string[] args) method for the application
	/// 2.)	Return the value of the Run method from the Main method
	/// 
	/// Applications only supporting single instance and a single form will simply need to return
	/// the value of the Run method from the Main method.
	/// 
	/// Applications only supporting multiple forms will need to perform the following actions:
	/// 1.)	Derive from this class, and pass args and the derived type to the Run method
	/// 2.)	Define a static void Main(string[] args) method for the application
	/// 3.)	Return the value of the Run method from the Main method
	/// 4.)	Create top level forms using new form.Show() when handling the Startup event
	/// 
	/// Applications only supporting multiple forms or single instance behavior will need to derive
	/// from this class as well and perform the steps outlined above.
	/// </remarks>
	public class UserApplicationContext : ApplicationContext
	{
		/// <summary>
		/// Keys into m_events; each event is stored under its own object instance.
		/// </summary>
		private static readonly object StartupArgumentsEvent = new object();
		private static readonly object StartupEvent = new object();
		private static readonly object ShutdownEvent = new object();

		/// <summary>
		/// Set by the most recently built context; Forms throws a NullReferenceException while this
		/// is still null.
		/// </summary>
		private static UserApplicationContext			m_current;
		private static System.Threading.Mutex			SingleInstance;
		/// <summary>
		/// Built from the entry assembly name and version, so different versions of the same
		/// application don't block each other.
		/// </summary>
		private static readonly string					UniqueIdentifier;
		private static readonly string					SingletonCommunicatorName;
		private static string							SingletonCommunicatorUrl;
		private static SingletonCommunicator			m_communicator;

		private EventHandlerList						m_events = new EventHandlerList();
		private FormCollection							m_forms = new FormCollection();

		/// <summary>
		/// Gets the Forms collection of the current active application context
		/// </summary>
		public static FormCollection Forms
		{
			get {return Current.RunningForms;}
		}

		/// <summary>
		/// Default constructor to setup the static instance of this class
		/// </summary>
		public UserApplicationContext()
		{
			m_current = this;
		}

		/// <summary>
		/// Gets the instance of the application context for the current application
		/// </summary>
		public static UserApplicationContext Current
		{
			get {return m_current;}
		}

		/// <summary>
		/// Gets the running form collection for this application context
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FormCollection RunningForms
		{
			get {return m_forms;}
		}

		/// <summary>
		/// Occurs when command arguments are passed to the application.
		/// </summary>
		/// <remarks>
		/// This may occur more than once for single instance applications
		/// </remarks>
		[Description("Occurs when command arguments are passed to the application. This may occur more than once for single instance applications")]
		[Category("Application")]
		public event StartupArgumentsEventHandler StartupArguments
		{
			add {m_events.AddHandler(StartupArgumentsEvent, value);}
			remove {m_events.RemoveHandler(StartupArgumentsEvent, value);}
		}

		/// <summary>
		/// Occurs after command arguments are parsed, and before the first form is displayed.
		/// </summary>
		[Description("Occurs after command arguments are parsed, and before the first form is displayed. This may occur more than once for single instance applications")]
		[Category("Application")]
		public event StartupEventHandler Startup
		{
			add {m_events.AddHandler(StartupEvent, value);}
			remove {m_events.RemoveHandler(StartupEvent, value);}
		}

		/// <summary>
		/// Occurs immediately before the application is terminated.
		/// </summary>
		[Description("Occurs immediately before the application is terminated")]
		[Category("Application")]
		public event EventHandler Shutdown
		{
			add {m_events.AddHandler(ShutdownEvent, value);}
			remove {m_events.RemoveHandler(ShutdownEvent, value);}
		}

		static UserApplicationContext()
		{
			Assembly assembly = Assembly.GetEntryAssembly();

			// Used when there is no entry assembly, such as a host running inside the designer, so
			// every such host shares one identifier.
			string version = "0.0.0.0";
			string name = "";

			if(assembly != null)
			{
				AssemblyName assemblyName = assembly.GetName();

				if(assemblyName != null)
				{
					version = assemblyName.Version.ToString();
					name = assemblyName.Name;
				}
			}

			UniqueIdentifier = string.Format("Singleton-{0}-{1}", name, version);
			// Used both as the remoting object URI and as the registry value name that holds the
			// endpoint URL.
			SingletonCommunicatorName	  = UniqueIdentifier + ".rem";
		}

		private int FirstInstanceRun(string[] args)
		{
			// Startup is raised before the arguments, so handlers can make forms that later
			// argument handling can use.
			this.OnStartup(new StartupEventArgs(true));
			this.OnStartupArguments(new StartupArgumentsEventArgs(args, true));
	
			// Blocks until ExitThread is called, which happens when the last UserForm closes;
			// Shutdown fires after that.
			Application.Run(this);
			this.OnShutdown(EventArgs.Empty);
			return 0;
		}
	
		private int SecondInstanceRun(string[] args)
		{
			// A forwarded launch raises only StartupArguments with NewInstance false; Startup is
			// never raised a second time.
			this.OnStartupArguments(new StartupArgumentsEventArgs(args, false));
			return 0;
		}

		/// <summary>
		/// Raises the StartupArguments event
		/// </summary>
		protected virtual void OnStartupArguments(StartupArgumentsEventArgs e)
		{
			StartupArgumentsEventHandler handler = (StartupArgumentsEventHandler)m_events[StartupArgumentsEvent];
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Raises the Startup event
		/// </summary>
		protected virtual void OnStartup(StartupEventArgs e)
		{
			StartupEventHandler handler = (StartupEventHandler)m_events[StartupEvent];
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Raises the Shutdown event
		/// </summary>
		protected virtual void OnShutdown(EventArgs e)
		{
			EventHandler handler = (EventHandler)m_events[ShutdownEvent];
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Returns 0 on every path, including failures, which are only reported through a message
		/// box.
		/// </summary>
		public static int Run(string[] args, Type userApplicationType)
		{
			try
			{
				Logger.LogEntry("UserApplicationContext Run\r\n", Enums.LogEntryType.leDebug);
				SingleInstance = new Mutex(
					false,		// Do not take initial ownership
					UniqueIdentifier	// Mutex name
					);

				//Determines if this is a secondary instance
				if(!SingleInstance.WaitOne(1, true))
				{
					//Read the URL for the rendevous port
					using(RegistryKey key = Application.UserAppDataRegistry)
					{
						// Written by the first copy; if it is missing, the Connect call below
						// fails and the error shows up as a stack trace dialog.
						SingletonCommunicatorUrl = (string)key.GetValue(SingletonCommunicatorName);
					}

					//Create the communication channel to the existing instance
					SingletonCommunicator communicator = (SingletonCommunicator)RemotingServices.Connect(
						typeof(SingletonCommunicator),	// Type of the obj proxy
						SingletonCommunicatorUrl				// URL of the rendezvous port
						);

					//Pass control to the existing instance
					communicator.ProcessRun(args, userApplicationType);
				}
				else
				{
					//Create the singleton communication object
					SingletonCommunicator communicator = new SingletonCommunicator();
					m_communicator = communicator;
					// Published before the channel exists, so the URI is ready as soon as the
					// channel starts listening.
					RemotingServices.Marshal(communicator, SingletonCommunicatorName);

					//Create the rendezvous
					//Setup the rendezvous port
					System.Collections.IDictionary props = new System.Collections.Hashtable(4);

					// Bound to loopback and refusing remote requests, so only local processes can
					// forward arguments.
					props["bindTo"] = ApplicationSettings.LoopbackAddress;
					// Port 0 lets the system pick a free port; the real URL is read back from the
					// channel and stored in the registry.
					props["port"] = 0;
					// Low filter level limits deserialization to basic types; the string array and
					// Type arguments fit within that.
					props["typeFilterLevel"] = "Low";
					props["rejectRemoteRequests"] = true;

					BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
					serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

					TcpChannel chan = new TcpChannel(props, null, serverProvider);
					ChannelServices.RegisterChannel(chan,false);

					//Determine locked URL
					SingletonCommunicatorUrl = chan.GetUrlsForUri(SingletonCommunicatorName)[0];

					//Store URL in the registry
					using(RegistryKey key = Application.UserAppDataRegistry)
					{
						key.SetValue(SingletonCommunicatorName, SingletonCommunicatorUrl);
					}
					// Runs the message loop, so this call only returns when the application exits.
					return ProcessRun(args, userApplicationType);
				}
				return 0;
			}
			catch (Exception ex)
			{
                jalsaRen.Core.GUI.MessageBox.ShowUnlocalized(ex.StackTrace, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return 0;
			}
		}

		/// <summary>
		/// Reached directly in the first copy, and through the marshalled communicator on the UI
		/// thread for forwarded launches.
		/// </summary>
		internal static int ProcessRun(string[] args, Type userApplicationType)
		{
			//Get the singleton communication object of this instance
			SingletonCommunicator communicator = m_communicator;


			// Control is null only on the first call; its presence shows the application is
			// already running.
			if(communicator.Control == null)
			{
				//Create the cross-thread invocation host control
				communicator.Control = new SingletonCommunicatorControl();

				//Need to create handle
				IntPtr handle = communicator.Control.Handle;

				//Create the new application instance
				UserApplicationContext app = (UserApplicationContext)Activator.CreateInstance(userApplicationType, true);
				communicator.Control.App = app;

				//Process startup arguments
				communicator.Control.App.FirstInstanceRun(args);
			}
			else
			{
				communicator.Control.App.SecondInstanceRun(args);
			}
			return 0;
		}
	
		private class SingletonCommunicator : System.MarshalByRefObject
		{
			private SingletonCommunicatorControl control;

			/// <summary>
			/// Returns null so the published object lives as long as the application.
			/// </summary>
			public override object InitializeLifetimeService()
			{
				return null;
			}

			public SingletonCommunicatorControl Control
			{
				get {return control;}
				set {control = value;}
			}

			public int ProcessRun(string[] args, Type userApplicationType)
			{
				// Remoting calls come in on a pool thread, so the work is posted to the UI thread
				// that created the control.
				if(control.InvokeRequired)
				{
					//We want switch to the invoking thread so it can call the (Static) ProcessRun again and determine there is a control
					control.BeginInvoke(new ProcessMainCallback(UserApplicationContext.ProcessRun), new object[] {args, userApplicationType});
				}
				else
				{
					return UserApplicationContext.ProcessRun(args, userApplicationType);
				}
				return 0;
			}
		}			

		/// <summary>
		/// Hidden control whose only job is to carry the UI thread's window handle for BeginInvoke.
		/// </summary>
		private class SingletonCommunicatorControl : System.Windows.Forms.Control
		{
			private UserApplicationContext app;

			public SingletonCommunicatorControl()
			{
				//Make sure we aren't visible!  We just use this
				//for cross-thread invocation of "Second Instance" behavior
				this.Visible = false;
			}

			internal UserApplicationContext App
			{
				get {return app;}
				set {app = value;}
			}
		}

		private delegate int ProcessMainCallback(string[] args, Type userApplicationType);
	}
}
