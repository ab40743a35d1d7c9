using System;
using System.IO;
using EvteRio.Windows.iGridLib.Printing;

// Example print FILE, or Example preview FILE: the lines of FILE, one row each.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        iGPrintManager manager = new iGPrintManager(File.ReadAllLines(args[1]));
        if (args[0] == "print") manager.Document.Print();
        else if (args[0] == "preview") manager.PrintPreview();
    }
}
