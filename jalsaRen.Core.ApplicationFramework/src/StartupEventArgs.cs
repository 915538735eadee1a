using System;

namespace jalsaRen.Core.ApplicationFramework
{
	/// <summary>
	/// Provides the data for the Startup event of the UserApplicationContext class
	/// </summary>
	public class StartupEventArgs : EventArgs
	{
		/// <summary>
		/// True only for the Startup raised once by the first copy.
		/// </summary>
		private bool m_newInstance;

		/// <summary>
		/// Constructor to initialize the NewInstance property
		/// </summary>
		/// <param name="newInstance"></param>
		public StartupEventArgs (bool newInstance)
		{
			m_newInstance = newInstance;
		}

		/// <summary>
		/// Gets whether this event is occuring on behalf of a new instance of the application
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
