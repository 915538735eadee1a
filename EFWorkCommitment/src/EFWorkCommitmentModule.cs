/*
 * Supplies metadata for a module named EFWorkCommitment, tied to the WorkCommitments folder and
 * its table definition file, while refusing form creation and every functionality request.
 */
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using System;
using System.Collections;
namespace EFWorkCommitment
{
    public class EFWorkCommitmentModule : FormModuleBase, IFormModule, IModule
    {
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => throw new NotImplementedException();

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => throw new NotImplementedException();

        /// <summary>
        /// The folder, module name and table definition file name are the only details supplied,
        /// all set in one object initializer.
        /// </summary>
        protected override ModuleInformation CreateModuleInformation()
        {
            return new()
            {
                Folder = "WorkCommitments",
                Name = "EFWorkCommitment",
                TableDefinitionFileName = "WorkCommitments.xml"
            };
        }

        /// <summary> This module is not actually real, so this method should not be called </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            throw new NotImplementedException("EFWorkCommitmentModule is not actually real module.");
        }

        /// <summary>
        /// Reports no support for any functionality name; the null-forgiving operator suppresses
        /// the nullable warning on returning null.
        /// </summary>
        public object GetSupportForFunctionality(string name, Hashtable parameters) => null!;

        /// <summary>
        /// Every functionality name is rejected without reading the parameters, so callers always
        /// get false.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters) => false;
    }
}
