/*
 * Holds one Outlook attachment COM object, exposing its file name and saving its contents to a
 * path. An explicit Dispose releases the COM reference. Finalization only drops the field, because
 * the release runs only when disposing is true.
 */
using System;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Wraps one attachment of an Outlook item; releases it on disposal.
    /// </summary>
    public class Attachment : DisposableObject
    {
        private Microsoft.Office.Interop.Outlook.Attachment attachment;

        public Attachment(Microsoft.Office.Interop.Outlook.Attachment attachment)
        {
            this.attachment = attachment ?? throw new ArgumentNullException(nameof(attachment));
        }

        ~Attachment()
        {
            this.Dispose(false);
        }

        public string FileName
        {
            get { return this.attachment.FileName; }
        }

        public void SaveAsFile(string path)
        {
            this.attachment.SaveAsFile(path);
        }

        protected override void Dispose(bool disposing)
        {
            if (!this.Disposed && disposing)
            {
                InteropUtils.ReleaseComObject(this.attachment);
            }

            this.attachment = null;
            base.Dispose(disposing);
        }
    }
}
