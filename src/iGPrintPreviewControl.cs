/*
 * Extends the print preview control so the mouse wheel pages through the preview, and with Ctrl
 * held, raises zoom events for listeners. Wheel turns become page-up or page-down scroll messages
 * sent to the control's own window, horizontal when Shift is held.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EvteRio.Windows.iGridLib.Printing
{
    internal class iGPrintPreviewControl : PrintPreviewControl
    {
        const int WM_MOUSEWHEEL = 0x20A;
        const int WM_VSCROLL = 0x0115;
        const int WM_HSCROLL = 0x0114;
        const int SB_PAGEUP = 2;
        const int SB_PAGEDOWN = 3;

        #region Windows API stuff

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int Msg,
          IntPtr wParam, IntPtr lParam);

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEWHEEL)
            {
                // The wheel distance sits in the high 16 bits of WParam, and the short cast keeps
                // its sign, so a high word of 0xFF88 gives -120, a downward turn.
                int delta = (short)((long)m.WParam >> 16);
                if (Control.ModifierKeys == Keys.None ||
                    Control.ModifierKeys == Keys.Shift)
                {
                    int scrollType = (Control.ModifierKeys == Keys.Shift) ? WM_HSCROLL : WM_VSCROLL;
                    IntPtr wParam = (IntPtr)((delta < 0) ? SB_PAGEDOWN : SB_PAGEUP);
                    SendMessage(this.Handle, scrollType, wParam, IntPtr.Zero);
                }
                else if (Control.ModifierKeys == Keys.Control)
                {
                    if (delta < 0) OnZoomOut(EventArgs.Empty);
                    else OnZoomIn(EventArgs.Empty);
                }
            }
            // Every wheel message still reaches the base handler, whether or not it was turned
            // into a scroll or zoom above.
            base.WndProc(ref m);
        }
        #endregion

        #region ZoomIn, ZoomOut
        public event EventHandler ZoomIn;
        protected virtual void OnZoomIn(EventArgs e)
        {
            if (ZoomIn != null) ZoomIn(this, e);
        }
        public event EventHandler ZoomOut;
        protected virtual void OnZoomOut(EventArgs e)
        {
            if (ZoomOut != null) ZoomOut(this, e);
        }
        #endregion
    }
}
