/*
 * Opens a link string in the way its kind calls for. The one-argument Open passes the string to
 * the web page display utility and turns any failure into a logged warning and a message box. The
 * typed overload sends web, file and e-mail links to their own handlers. Other kinds, and e-mail
 * strings that already carry the mailto prefix, fall back to the one-argument form.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Grid.Helpers;

namespace jalsaRen.Core.GUI.Helpers
{
   public static class HyperlinkHelper
   {
      public const string MAILTO_SCHEME = "mailto:";
      public const string HTTP_SCHEME = "http://";

      public static void Open(string hyperlink)
      {
         // Null and empty strings are both rejected before any handler runs.
         if (string.IsNullOrEmpty(hyperlink))
         {
            throw new ArgumentNullException("hyperlink");
         }

         try
         {
            jalsaRen.Core.Utility.DisplayWebPage(hyperlink);
         }
         catch (Exception ex)
         {
            Logger.LogWarning("Could not open hyperlink '" + hyperlink + "'.", ex);
            MessageBoxHelper.Inform(ResourceManager.GetResourceString("UNABLE_TO_OPEN_THE_LINK"), MessageBoxButtons.OK);
         }
      }

      public static void Open(LinkTypes linkType, string hyperlink)
      {
         if (string.IsNullOrEmpty(hyperlink))
         {
            throw new ArgumentNullException("hyperlink");
         }

         switch (linkType)
         {
            case LinkTypes.Http:
               jalsaRen.Core.Utility.DisplayWebPage((!hyperlink.Contains("://") ? HTTP_SCHEME : string.Empty) + hyperlink);
               break;

            case LinkTypes.File:
               FileCommander.OpenFile(hyperlink, true);
               break;

            case LinkTypes.Email:
               // The prefix test lowers the case first, so "MAILTO:a@b" also goes through the
               // generic Open. A bare address is handed to the e-mail creation helper instead.
               if (!hyperlink.ToLower().StartsWith(MAILTO_SCHEME))
               {
                  OutlookItemHelper.CreateOutlookEmail(hyperlink, null, true);
                  break;
               }

               Open(hyperlink);
               break;

            default:
               Open(hyperlink);
               break;
         }
      }
   }
}
