/*
 * A profile-picture view model whose picture button shows the "Open" image resource. When the
 * button's command runs, it asks the module manager to run "ShowOpenDocumentDialog" for the parent
 * window's folder, passing that window in a hashtable under "ParentOutlookForm".
 */
using System.Windows.Input;
using jalsaRen.Core.Modules;
using System.Collections;
using jalsaRen.Core.Json.ItemDetailHeader.DataObjects;
using Module = jalsaRen.Core.Json.ItemDetailHeader.DataObjects.Module;

namespace jalsaRen.Core.GUI.WPF.Forms.Models
{
    internal class DocumentsProfilePictureViewModel : ProfilePictureViewModel
    {
        public DocumentsProfilePictureViewModel(ItemDetailWindow parentForm, Module itemDetailHeaderDefinition) : base(parentForm, itemDetailHeaderDefinition)
        {
        }

        public override string PictureButtonImageResourceKey => "Open";

        /// <summary>
        /// The lambda reads the inherited parentForm each time the command executes, not once when
        /// the command is created.
        /// </summary>
        protected override ICommand CreateLoadImageCommand() => new Command(() =>
        {
            Hashtable hashtable = new Hashtable
            {
                { "ParentOutlookForm", parentForm }
            };

            ModuleManager.ExecuteFunctionality(parentForm.FolderName, "ShowOpenDocumentDialog", hashtable);
        });
    }
}
