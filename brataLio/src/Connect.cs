/*
 * Connects calendar handling to the add-in base class. For every Outlook application it creates a
 * CalendarItemManager. For each opened inspector it creates a window wrapper, but only when the
 * inspector's current item is an appointment.
 */
using System;

using Microsoft.Win32;

using System.Runtime.InteropServices;

using jalsaRen.Core.Remoting;
using jalsaRen.Core.OutlookAccess;

using welmeVia;
using welmeVia.ChannelData;
using welmeVia.ItemManagers;
using welmeVia.Wrappers;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI;
using welmeVia.jalsaRenCustomUI;
using System.Xml.Serialization;

namespace brataLio
{
    [ProgId("brataLio.Connect")]
    [Guid("DAD129A1-561E-4c9e-A639-A94BA2839D13")]
    [ComVisible(true)]
    public class Connect : ConnectBase
    {
        protected override WindowWrapperBase CreateWindow(Inspector inspector, ItemManagerBase itemManager, OutlookFormManager formManager)
        {
            // The runtime type name of the COM item picks the wrapper, so mail, contacts and other
            // item types fall to the default branch and get no wrapper.
            string typeName = Microsoft.VisualBasic.Information.TypeName(inspector.CurrentItem);

            switch (typeName)
            {
                case "AppointmentItem":
                    return new Wrappers.CalendarWindowWrapper(inspector, itemManager, formManager);

                default:
                    return null;
            }
        }

        protected override void wnd_WindowUpdate(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// One CalendarItemManager serves the whole application, and the base hands it to each
        /// CalendarWindowWrapper created in CreateWindow.
        /// </summary>
        protected override ItemManagerBase CreateItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
        {
            return new ItemManagers.CalendarItemManager(outlookApplication, windowManager);
        }

        public override string GetCustomUI(string RibbonID)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
