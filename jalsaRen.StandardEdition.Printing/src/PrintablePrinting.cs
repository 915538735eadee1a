using System.Windows.Forms;

using jalsaRen.Core;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Forms;

using DevExpress.XtraPrinting;

namespace jalsaRen.StandardEdition.Printing
{
    public static class PrintablePrinting
    {
        public static void ShowPreview(IPrintable printable)
        {
            // Each preview uses its own PrintingSystem, so previews do not share document state.
            PrintableComponentLink link = new PrintableComponentLink();
            link.PrintingSystem = new PrintingSystem();
            link.Component = printable;
            
            // change print settings before the document is generated, or its pages stay portrait
            link.Landscape = true;
            link.CreateDocument();

            link.ShowPreview();
        }
    }
}
