using System;
using System.IO;
using System.Reflection;

namespace jalsaRen.Core.Helpers
{
	/// <summary>
	/// Provides functionality to resolve PIAS references
	/// </summary>
	public class PiasResolver : MarshalByRefObject
	{
        #region Constructor

		/// <summary>
		/// Registered once per AppDomain, before the type is first used. Only the names listed
		/// below are served. Every other request gets null, leaving it to other handlers or to the
		/// normal load failure.
		/// </summary>
		static PiasResolver()
		{
			// Handle resolve events by anyone
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(PiasAssemblyResolve);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Resolves reference to PIASs
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="args">Import info</param>
		/// <returns>Assembly</returns>
		private static Assembly PiasAssemblyResolve(Object sender, ResolveEventArgs args)
		{
			string piasPath = null;
            AssemblyName piasName = new AssemblyName(args.Name);

            switch (piasName.Name)
            {
                case "Microsoft.Office.Interop.Excel":
                case "Microsoft.Office.Interop.Outlook":
                case "Microsoft.Office.Interop.Word":
                case "Microsoft.Vbe.Interop":
                case "Microsoft.Vbe.Interop.Forms":
                case "office":
					// Office and VBA interop assemblies come from the 2007 subfolder. mshtml and
					// stdole come from the PIAs folder itself.
					piasPath = Path.Combine(ApplicationSettings.InstallPath, "PIAs", "2007");
                    break;
                case "Microsoft.mshtml":
                case "stdole":
					piasPath = Path.Combine(ApplicationSettings.InstallPath, "PIAs");
                    break;
            }

			// Check to see if this is a known Pias assembly request
            if (piasPath == null)
			{
				// Nope
				return null;
			}
			else
			{
				string fullPath = Path.Combine(piasPath, (piasName.Name + ".dll"));

				// Try to load PIAS
				try
				{
					// LoadFile loads by exact path. A failure is logged with that path and
					// rethrown to the code that requested the assembly.
					return Assembly.LoadFile(fullPath);
				}
				catch (Exception ex)
				{
					// Log error
					Logger.LogError("Unable to load assembly from '" + fullPath + "'", ex);
					throw;
				}
			}
		}

		#endregion
	}
}
