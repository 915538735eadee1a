using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.ItemOperations;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Base
{
	/// <summary>
	/// Base for form modules; carries form information and decides which copy rules a module
	/// supplies.
	/// </summary>
	public class FormModuleBase
	{
		protected FormInformation fi = new FormInformation();

		/// <summary>
		/// Returns informations about form, which can be usualy localized to required langauge.
		/// </summary>
		public FormInformation Information
		{
			get { return fi; }
		}

		protected string LoadHTML(string resourceName)
		{
			// Looks the resource up in the assembly that called this method, not in the assembly
			// declaring the derived form.
			Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(resourceName);

			if(stream == null)
			{
				// A missing resource yields null rather than an exception; callers must check.
				return null;
			}

			byte[] buff = new byte[stream.Length];
			stream.Read(buff, 0, (int)stream.Length);
			// Bytes are decoded as ASCII, so any non-ASCII character in the resource comes back
			// altered.
			return System.Text.ASCIIEncoding.ASCII.GetString(buff);
		}

		public virtual CopyItemRules GetCopyItemRules()
		{
			// Modules that do not override the resource name get the shared empty rule set instead
			// of a load attempt.
			if (CopyItemRulesResourceName == null)
			{
				return CopyItemRules.Empty;
			}
			else
			{
				// Loads from the assembly of the concrete runtime type, so a derived module's own
				// embedded resource is found.
				return CopyItemRules.LoadCopyItemRulesFromAssembly(CopyItemRulesResourceName, this.GetType().Assembly);
			}
		}

		protected virtual string CopyItemRulesResourceName
		{
			get 
			{ 
				return null;
			}
		}
	}
}
