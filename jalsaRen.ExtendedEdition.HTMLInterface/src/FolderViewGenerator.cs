/*
 * Builds the HTML page for a folder view from a template embedded in the assembly. GenerateHTML
 * needs ModuleManager to be set first, applies the user's culture setting to the application, then
 * loads the template through LoadHTML and fills in the title and folder name.
 */
using System;

namespace jalsaRen.ExtendedEdition.HTMLInterface
{
	using System;
	using System.IO;
	using System.Text;
	using System.Collections.Specialized;
	using System.Reflection;
	using System.Globalization;
	using System.Windows.Forms;
	using System.Resources;

	using jalsaRen.Core;
	using jalsaRen.Core.Interfaces;

	public class FolderViewGenerator : MarshalByRefObject, IHTMLInterface, IDisposable 
	{
		private const int DEFAULT_COLUMN_WIDTH = 150;
        private IModuleManager _ModuleManager;
        public IModuleManager ModuleManager
        {
            get
            {
                return _ModuleManager;
            }
            set
            {
                _ModuleManager = value;
            }
        }

        /// <summary>
        /// Splits on '&amp;' and keeps only pairs whose '=' comes after the first character; the
        /// key ends at the first '=', so "a=1&amp;b=x=y" gives a→1 and b→x=y, while "=v" is
        /// dropped. A null string yields an empty dictionary.
        /// </summary>
        private StringDictionary ParseParameters(string parameters)
        {
            StringDictionary result = new StringDictionary();
            if(parameters != null)
            {
                // parse parameters
                string[] pairs = parameters.Split('&');
                foreach(string p in pairs)
                {
                    if(p.IndexOf("=") > 0)
                    {
                        result.Add(p.Substring(0, p.IndexOf("=")),
                            p.Substring(p.IndexOf("=") + 1));
                    }
                }
            }

            return result;
        }

		#region IHTMLInterface Members

		public string GenerateHTML(string FolderName, string parameters)
		{
            if (ModuleManager == null)
            {
                throw new InvalidOperationException(
                    "Module manager is not set.");
            }

            // With no stored culture, the application takes the thread's current culture.
            string culture = RegistrySettings.GetStringUserSetting("Culture", null);
            if (culture != null)
                Application.CurrentCulture = CultureInfo.CreateSpecificCulture(culture);
            else
                Application.CurrentCulture = CultureInfo.CurrentCulture;


			String content = LoadHTML("folderView.htm");
			// String.Replace substitutes every occurrence of each placeholder in the template.
			content = content.Replace("$TITLE$", "jalsaRen - " + 
                ModuleManager.GetModuleResourceString(FolderName, "FOLDER_OUTLOOK_CAPTION") );
			content = content.Replace("$FOLDERNAME$", FolderName);

			return content;
		}

        private string GetHyperlink(string FolderName, string itemID)
        {
            return "jalsaren://" + FolderName + "/" + itemID;
        }
		
		private string UrlDecode(string text)
		{
			// Plus signs become spaces before any escapes are decoded. Each %XX hex pair then
			// becomes one byte decoded with Encoding.Default, so "a%20b" becomes "a b".
			text = text.Replace('+', ' ');
			int pos = 0;
			while( (pos = text.IndexOf('%', pos))>=0 )
			{
				string value = text.Substring(pos + 1, 2);
				byte x = (byte)(int.Parse(value, NumberStyles.AllowHexSpecifier));
				text = text.Replace("%" +value, 
					Encoding.Default.GetString(new byte[]{x}));
				pos++;
			}
			return text;
		}

		public static string LoadHTML(string fileName)
		{
			// The resource name is the assembly's html namespace prefix plus the file name. A
			// missing resource returns null.
			Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream("jalsaRen.ExtendedEdition.HTMLInterface.html." + fileName);
			if(stm == null)
				return null;
			byte[] data = new byte[stm.Length];
			stm.Read(data, 0, (int)stm.Length);
			return Encoding.Default.GetString(data);
		}

		#endregion

		public void Dispose()
		{
		}
	}
}
