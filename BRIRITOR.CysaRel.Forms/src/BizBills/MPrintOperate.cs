/*
 * Holds the print designer, preview and print callbacks plus flags for showing the print and
 * preview menus, both of which start as true.
 */
namespace BRIRITOR.CysaRel.Forms.BizBills
{
    public class MPrintOperate
    {
        public BillsPrintBase Owner { get; internal set; }

        public System.Action OpenPrintDesigner { get; set; }

        public System.Action OpenPrintPreview { get; set; }

        public System.Action OnPrint { get; set; }

        public bool ShowPrintMenu { get; set; }

        public bool ShowPreviewMenu { get; set; }

        public MPrintOperate()
        {
            this.ShowPreviewMenu = true;
            this.ShowPrintMenu = true;
        }
    }
}
