/*
 * Copy-selection manager that makes clipboard data objects offer a custom format, FORMAT_NAME,
 * beside the rich edit's own. CreateDataObject returns the nested data object. Its constructor
 * registers an exporter for the format that accepts any object, and its available-format set adds
 * the name to whatever the base lists.
 */
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Model;

namespace jalsaRen.Core.GUI.RichEdit
{
    public class EWCopySelectionManager : CopySelectionManager
    {
        private static string FORMAT_NAME = "jalsaRen-CRM";

        public EWCopySelectionManager(InnerRichEditDocumentServer documentServer) : base(documentServer) { }
        
        protected override LazyDataObject CreateDataObject(DocumentModel documentModel, DevExpress.XtraRichEdit.DataFormatOptions dataFormatOptions)
        {
            return new EWLazyDataObject(documentModel, dataFormatOptions);
        }

        private class EWLazyDataObject : LazyDataObject
        {
            public EWLazyDataObject(DocumentModel documentModel,
                DevExpress.XtraRichEdit.DataFormatOptions dataFormatOptions) : base(documentModel, dataFormatOptions)
            {
                // The check keeps a second construction from adding the key again.
                if (ExportFormats.ContainsKey(FORMAT_NAME))
                    return;

                ExportFormats.Add(FORMAT_NAME, (obj) => true);
            }

            protected override System.Collections.Generic.HashSet<string> CreateAvailableFormats(DevExpress.XtraRichEdit.DataFormatOptions dataFormatOptions)
            {
                var hashSet = base.CreateAvailableFormats(dataFormatOptions);
                hashSet.Add(FORMAT_NAME);
                return hashSet;
            }
        }
    }
}
