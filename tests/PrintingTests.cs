/*
 * Checks that the manager alone decides paging, that a print preview renders the same pages as a
 * direct print, and how the preview control treats an unmodified wheel message. Print renders
 * through a PreviewPrintController, so no printer is needed.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using EvteRio.Windows.iGridLib.Printing;
using Xunit;

// One class: Mono's printing and WinForms are not safe in parallel.
public class PrintingTests
{
    class Wheel : iGPrintPreviewControl
    {
        public void Send(int delta)
        {
            // The delta goes into the upper 16 bits of wParam; for example, 120 becomes 7864320.
            Message m = Message.Create(Handle, 0x20A, (IntPtr)(delta << 16), IntPtr.Zero);
            WndProc(ref m);
        }
    }

    static string[] Rows = Enumerable.Range(1, 150).Select(i => "Row " + i).ToArray();

    static int Print(iGPrintManager manager)
    {
        PreviewPrintController controller = new PreviewPrintController();
        manager.Document.PrintController = controller;
        manager.Document.Print();
        return controller.GetPreviewPageInfo().Length;
    }

    [Fact]
    public void PrintsPagesTheManagerDecides()
    {
        iGPrintManager manager = new iGPrintManager(Rows);
        int calls = 0;
        // The test handler would ask for 19 more pages, but the range below shows the manager's
        // own HasMorePages wins.
        manager.Document.PrintPage += (s, e) => e.HasMorePages = ++calls < 20;
        int pages = Print(manager);
        Assert.InRange(pages, 2, 19);
        // BeginPrint resets the row index, so a second print starts again from the first row.
        Assert.Equal(pages, Print(manager));
        // Even with no rows, the loop still yields one blank page.
        Assert.Equal(1, Print(new iGPrintManager(new string[0])));
    }

    [Fact]
    public void PreviewRendersThePages()
    {
        iGPrintManager manager = new iGPrintManager(Rows);
        int pages = 0;
        manager.Document.PrintPage += (s, e) => pages++;
        // Closes the preview after one rendering pass; the timer below only stops a hung test.
        manager.Document.EndPrint += (s, e) => Application.OpenForms[0].BeginInvoke(new MethodInvoker(Application.OpenForms[0].Close));
        using (Timer timer = new Timer { Interval = 30000, Enabled = true })
        {
            timer.Tick += delegate { Application.OpenForms[0].Close(); };
            manager.PrintPreview();
        }
        Assert.Equal(Print(new iGPrintManager(Rows)), pages);
    }

    [Fact]
    public void WheelWithoutKeysIsPassedOnAndDoesNotZoom()
    {
        Wheel control = new Wheel();
        bool zoomed = false, passedOn = false;
        control.ZoomIn += delegate { zoomed = true; };
        control.ZoomOut += delegate { zoomed = true; };
        control.MouseWheel += delegate { passedOn = true; };
        control.Send(120);
        control.Send(-120);
        Assert.False(zoomed);
        Assert.True(passedOn);
    }
}
