/*
 * Reads the culture names in ApplicationSettings.LANGUAGES, either as a table of names and display
 * names or to test whether a single name is listed.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Data;

namespace jalsaRen.Core
{
  public static class Languages
  {
    public static DataTable LoadLanguages()
    {
      DataTable table = new DataTable("Languages");
      table.Columns.Add("CultureName");
      table.Columns.Add("LanguageName");

      foreach (string cultureName in ApplicationSettings.LANGUAGES)
      {
        // Throws for a culture name the runtime does not recognise, so one bad entry stops the
        // whole table from loading.
        CultureInfo info = new CultureInfo(cultureName);

        DataRow row = table.NewRow();
        row["CultureName"] = info.Name;
        row["LanguageName"] = info.DisplayName;
        table.Rows.Add(row);
      }
      return table;
    }

    public static bool IsLanguageInstalled(string cultureName)
    {
      bool installed = false;

      for (int i = 0; i < ApplicationSettings.LANGUAGES.Length; i++)
      {
        // The match is case-sensitive and ordinal, so de-DE does not match de-de, and a null name
        // never matches.
        if (ApplicationSettings.LANGUAGES[i].Equals(cultureName))
        {
          installed = true;
        }
      }

      return installed;
    }
  }
}
