/*
 * Loads icons embedded as Office.Windows.Controls.Icons.<name>.ico and caches them by name in a
 * static dictionary, so later calls return the same Icon instance.
 */
namespace Office.Windows.Controls
{
  using System.Collections.Generic;
  using System.Drawing;
  using System.IO;
  using System.Reflection;

  public class ResourceManager
  {
    #region Fields

    private static Dictionary<string, Icon> resources = new Dictionary<string, Icon>(10);

    #endregion

    #region Methods

    public static Icon GetIcon(string name)
    {
      if (!resources.ContainsKey(name))
      {
        Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(
          string.Format("Office.Windows.Controls.Icons.{0}.ico", name));

        // The icon is cached only after it is built, so a failed load leaves nothing in the cache.
        Icon icon = new Icon(s);

        resources.Add(name, icon);

        return icon;
      }

      return resources[name];
    }

    #endregion
  }
}
