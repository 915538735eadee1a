/*
 * Document visitor base giving each instance a StringBuilder, made at construction, for subclasses
 * to collect output.
 */
using DevExpress.XtraRichEdit.API.Native;
using System.Text;

namespace jalsaRen.Core.GUI.RichEdit
{
    public abstract class BufferedDocumentVisitor : DocumentVisitorBase
    {
        protected BufferedDocumentVisitor()
        {
            Buffer = new StringBuilder();
        }

        protected StringBuilder Buffer { get; }
    }
}
