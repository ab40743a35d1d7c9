using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace EvteRio.Windows.iGridLib.Printing
{
    /// <summary>
    /// Prints rows of text through its iGPrintDocument and shows them in a print preview.
    /// </summary>
    public class iGPrintManager
    {
        const float ZoomStep = 1.25f;

        private IList<string> fRows;
        private iGPrintDocument fDocument;
        private Font fFont;
        private int fRowIndex;

        /// <summary>
        /// Creates a manager that prints the given rows, one a line.
        /// </summary>
        public iGPrintManager(IList<string> rows)
        {
            fRows = rows;
            fDocument = new iGPrintDocument(this);
        }

        /// <summary>
        /// The document that prints the rows.
        /// </summary>
        public iGPrintDocument Document
        {
            get { return fDocument; }
        }

        /// <summary>
        /// Shows the document's pages in a modal preview window.
        /// </summary>
        public void PrintPreview()
        {
            iGPrintPreviewControl preview = new iGPrintPreviewControl();
            preview.Dock = DockStyle.Fill;
            preview.Zoom = 1;
            preview.Document = fDocument;
            preview.ZoomIn += delegate { preview.Zoom *= ZoomStep; };
            preview.ZoomOut += delegate { preview.Zoom /= ZoomStep; };
            // Mono leaves the focus, and so the wheel, with the hidden print progress dialog.
            PrintEventHandler focus = delegate { preview.BeginInvoke(new MethodInvoker(delegate { preview.Focus(); })); };
            fDocument.EndPrint += focus;
            using (Form form = new Form())
            {
                form.Controls.Add(preview);
                form.ShowDialog();
            }
            fDocument.EndPrint -= focus;
        }

        #region Print document events
        internal void PrintDocumentOnBeginPrint(PrintEventArgs e)
        {
            fRowIndex = 0;
            fFont = new Font(FontFamily.GenericSansSerif, 10);
        }

        internal void PrintDocumentOnPrintPage(PrintPageEventArgs e)
        {
            Rectangle bounds = e.MarginBounds;
            float height = fFont.GetHeight(e.Graphics);
            // At least one row a page, so that printing always ends.
            for (float y = bounds.Top; fRowIndex < fRows.Count && (y == bounds.Top || y + height <= bounds.Bottom); y += height)
            {
                // Mono misplaces printed text drawn away from the origin.
                GraphicsState state = e.Graphics.Save();
                e.Graphics.TranslateTransform(bounds.Left, y);
                e.Graphics.DrawString(fRows[fRowIndex++], fFont, Brushes.Black, 0, 0);
                e.Graphics.Restore(state);
            }
            e.HasMorePages = fRowIndex < fRows.Count;
        }

        internal void PrintDocumentOnEndPrint(PrintEventArgs e)
        {
            fFont.Dispose();
        }
        #endregion
    }
}
