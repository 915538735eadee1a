/*
 * Serves form and module queries for the add-in. Of its members, only the resource string, table
 * definition and icon lookups return values. Each of these forwards to jalsaRenResources with
 * ParentID used as the module folder name.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using jalsaRen.Core;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Modules;
using jalsaRen.Core.GUI.Interfaces;
using System.Collections;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Xml;
using System.Collections.Generic;
using jalsaRen.Core.DataClasses;
using jalsaRen.Core.DataInterface;
using System.Runtime.InteropServices;

namespace dorveTra
{
    [ComVisible(false)]
    public class OutlookFormManager : IFormManager, IModuleManager
    {
        #region IFormManager Members

        public OutlookForm NewForm(string formName, Form parent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public OutlookForm NewFormByParent(string ParentID, string FormName, Form parent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public OutlookForm NewDefaultFormByParent(string ParentID, Form parent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CloseAll()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public OutlookForm[] Forms
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public FormAssembly GetAssembly(string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public OutlookForm OpenRecord(string ItemID, string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public OutlookForm LoadRecord(string ItemID, string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void PrintRecords(IList records)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetModuleResourceString(string ParentID, string resourceKey)
        {
            // resourceKey is looked up within the module resources belonging to ParentID.
            return jalsaRenResources.GetModuleResourceString(ParentID, resourceKey);
        }

        public TableDefinition GetTableDefinition(string ParentID)
        {
            // Returns the module's table definition from the single Resources instance held
            // statically by jalsaRenResources.
            return jalsaRenResources.GetModuleTableDefinition(ParentID);
        }

        public Icon GetIcon(string ParentID, FormIconType Type)
        {
            // Each call decodes the module's icon bytes into a new Icon through a MemoryStream, so
            // callers get a separate object per call.
            return jalsaRenResources.GetModuleIcon(ParentID, Type);
        }

        public FormInformation GetFormInformation(string ParentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
