using System.Drawing.Printing;

namespace EvteRio.Windows.iGridLib.Printing
{
    /// <summary>
    /// Print document that forwards its begin, end and page events to the print manager before the
    /// base class raises them to outside handlers.
    /// </summary>
    public sealed class iGPrintDocument : PrintDocument
    {
        private iGPrintManager fPrintManager;

        internal iGPrintDocument(iGPrintManager printManager)
        {
            fPrintManager = printManager;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            fPrintManager.PrintDocumentOnBeginPrint(e);
            base.OnBeginPrint(e);
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            fPrintManager.PrintDocumentOnEndPrint(e);
            base.OnEndPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            fPrintManager.PrintDocumentOnPrintPage(e);
            // We will use the HasMorePages just to know whether to stop it.
            // We need to turn it off to allow the EndPrint event to be fired.
            // We cannot use the IPrintManager.PrintingStopped because
            // that is only a temp stop that might need to be resumed at some point.

            // Therefore restoring the state of this property is being taken care of here.
            bool hasMorePagesState = e.HasMorePages;
            base.OnPrintPage(e);
            // A page handler may turn HasMorePages back on, but once the manager has cleared it
            // printing must stop, so only that decision is reapplied.
            if (!hasMorePagesState) e.HasMorePages = false;
        }
    }
}
