/*
 * Reads a text template embedded in this assembly and returns its whole contents as one string.
 */
using System.Reflection;
using System.Resources;
using System.IO;

namespace jalsaRen.Core.OutlookSynchronization
{
    public class RelationsNoteBuilder
    {
        public static string LoadTemplate(string templateName)
        {
            // The manifest name is the templates prefix plus templateName, so "a.txt" is looked up
            // as "jalsaRen.Core.OutlookSynchronization.Templates.a.txt".
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream( "jalsaRen.Core.OutlookSynchronization.Templates." + templateName);

            // Create a resource reader for that stream, and read the resource
            StreamReader sr = new StreamReader(stream);

            string resource = sr.ReadToEnd();

            sr.Close();

            return resource;        
        }
    }
}
