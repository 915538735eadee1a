// Stand-in for the Excel interop assembly and the Excel host (not the real library): a plain in-memory Excel
// written from what this project calls. Workbooks open from and save to files (their bytes are kept as they
// are), and the application raises WorkbookBeforeSave.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlExclusive = 3, xlNoChange = 1, xlShared = 2 }

    public enum XlFileFormat { xlWorkbookNormal = -4143, xlOpenXMLWorkbook = 51, xlCSV = 6 }

    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);

    public interface AppEvents_Event
    {
        event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
    }

    [ComImport, Guid("000208D5-0000-0000-C000-000000000046")]
    public interface _Application
    {
        Application Application { get; }
        string Version { get; }
        string Name { get; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        bool Visible { get; set; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        void Quit();
    }

    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application, AppEvents_Event { }

    public class ApplicationClass : Application
    {
        public ApplicationClass() => Workbooks = new Workbooks(this);

        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;

        public Application Application => this;
        /// <summary>
        /// The version is fixed here, while Excel reports the installed version.
        /// </summary>
        public string Version => "16.0";
        public string Name => "Microsoft Excel";
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook => Workbooks.Active;
        public bool Visible { get; set; }
        /// <summary>
        /// The bars start empty in this stub, unlike Excel, which comes with its built-in command
        /// bars.
        /// </summary>
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();

        /// <summary>There is no protected view here.</summary>
        public object ActiveProtectedViewWindow => null;

        public void Quit()
        {
            // Quit closes every workbook without saving or asking, where Excel prompts for unsaved
            // ones.
            foreach (Workbook wb in Workbooks.Cast<Workbook>().ToList())
                wb.Close(false);
        }

        internal bool OnBeforeSave(Workbook wb, bool saveAsUI)
        {
            bool cancel = false;
            WorkbookBeforeSave?.Invoke(wb, saveAsUI, ref cancel);
            return !cancel;
        }

        internal void OnOpen(Workbook wb) => WorkbookOpen?.Invoke(wb);
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();
        private readonly ApplicationClass application;

        internal Workbooks(ApplicationClass application) => this.application = application;

        public int Count => workbooks.Count;
        public Workbook this[object index] => index is string name ? workbooks.FirstOrDefault(w => w.Name == name) : workbooks[Convert.ToInt32(index) - 1];
        internal Workbook Active { get; set; }

        public Workbook Add(object Template = null)
        {
            var wb = new WorkbookClass(application, null, Array.Empty<byte>());
            Opened(wb);
            return wb;
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            var wb = new WorkbookClass(application, Path.GetFullPath(Filename), File.ReadAllBytes(Filename));
            Opened(wb);
            application.OnOpen(wb);
            return wb;
        }

        private void Opened(Workbook wb)
        {
            workbooks.Add(wb);
            Active = wb;
        }

        internal void Closed(Workbook wb)
        {
            workbooks.Remove(wb);
            if (Active == wb)
                Active = workbooks.LastOrDefault();
        }

        public IEnumerator GetEnumerator() => workbooks.ToList().GetEnumerator();
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        Application Application { get; }
        string Name { get; }
        string FullName { get; }
        string Path { get; }
        bool Saved { get; set; }
        void Save();
        void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null, object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), CoClass(typeof(WorkbookClass))]
    public interface Workbook : _Workbook { }

    public class WorkbookClass : Workbook
    {
        private readonly ApplicationClass application;
        private byte[] content;
        private string fullName;

        public WorkbookClass() : this(new ApplicationClass(), null, Array.Empty<byte>()) { }

        internal WorkbookClass(ApplicationClass application, string fullName, byte[] content)
        {
            this.application = application;
            this.fullName = fullName;
            this.content = content;
            Saved = fullName != null;
        }

        public Application Application => application;
        /// <summary>
        /// Every new workbook is named Book1 here, where Excel numbers them Book1, Book2 and so on.
        /// </summary>
        public string Name => fullName == null ? "Book1" : System.IO.Path.GetFileName(fullName);
        public string FullName => fullName ?? Name;
        public string Path => fullName == null ? string.Empty : System.IO.Path.GetDirectoryName(fullName);
        public bool Saved { get; set; }

        /// <summary>Replaces the workbook's content (what the user edits in the host).</summary>
        public void SetContent(byte[] bytes)
        {
            content = bytes;
            Saved = false;
        }

        public void Save()
        {
            if (fullName == null)
                throw new InvalidOperationException("The workbook has no file name yet; use SaveAs.");
            if (!application.OnBeforeSave(this, false))
                return;
            File.WriteAllBytes(fullName, content);
            Saved = true;
        }

        /// <summary>
        /// FileFormat and the other options are ignored: the kept bytes are written as they are,
        /// where Excel converts the workbook to the chosen format.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null, object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            if (!application.OnBeforeSave(this, false))
                return;
            fullName = System.IO.Path.GetFullPath((string)Filename);
            File.WriteAllBytes(fullName, content);
            Saved = true;
        }

        /// <summary>
        /// With SaveChanges omitted an unsaved workbook closes without saving and without a prompt,
        /// where Excel asks the user.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save)
            {
                if (Filename is string name)
                    fullName = System.IO.Path.GetFullPath(name);
                Save();
            }
            application.Workbooks.Closed(this);
        }
    }
}
