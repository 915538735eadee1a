using System;

namespace jalsaRen.Core.ApplicationFramework
{
	/// <summary>
	/// Provides the data for the StartupArguments event of the UserApplicationContext class
	/// </summary>
	public class StartupArgumentsEventArgs : EventArgs
	{
		/// <summary>
		/// False when the arguments were forwarded from a later launch to the copy already running.
		/// </summary>
		private bool m_newInstance;
		private StringCollection m_args;

		/// <summary>
		/// Constructor to initialize the Arguments and NewInstance properties
		/// </summary>
		/// <param name="args"></param>
		/// <param name="newInstance"></param>
		public StartupArgumentsEventArgs (string[] args, bool newInstance)
		{
			m_newInstance = newInstance;
			m_args = new StringCollection();
			// Copies the array entry by entry; a null args array throws here.
			m_args.AddRange(args);
		}

		/// <summary>
		/// Gets the collection of startup arguments
		/// </summary>
		public StringCollection Arguments
		{
			// Forwarded launches create a new collection each time, so each event sees only the
			// arguments of its own launch.
			get {return m_args;}
		}

		/// <summary>
		/// Gets whether these arguments were passed to a new instance of the application
		/// </summary>
		/// <remarks>
		/// Singleton applications are supported. If the application is started again, the
		/// arguments will be passed to a running instance if present, rather than a new 
		/// instance of the application. Running instances receive a value of false for this property
		/// </remarks>
		public bool NewInstance
		{
			get {return m_newInstance;}
		}
	}
}
