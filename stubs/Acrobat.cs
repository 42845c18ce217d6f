// Stand-in for Acrobat's automation types: Ghostscript (gs) does the reading and rendering.
using System;
using System.Diagnostics;
using System.IO;

namespace Acrobat
{
    public interface CAcroApp
    {
        bool Maximize(int bMaxSize);
    }

    public interface CAcroPDDoc
    {
        bool Open(string szFullPath);
        object GetJSObject();
        bool Close();
    }

    public interface CAcroAVPageView
    {
        bool GoTo(int nPage);
    }

    public class AcroApp : CAcroApp
    {
        /// <summary>
        /// Returns true and moves no window, unlike Acrobat, which maximizes its window.
        /// </summary>
        public bool Maximize(int bMaxSize) => true;
    }

    public class AcroPDDoc : CAcroPDDoc
    {
        internal string path;
        private int pages;

        public bool Open(string szFullPath)
        {
            // A file that fails to open throws here, where Acrobat's Open returns false.
            pages = int.Parse(Gs("-dNODISPLAY", "-dNOSAFER", "-dPDFSTOPONERROR", "-c", "(" + szFullPath + ") (r) file runpdfbegin pdfpagecount = quit"));
            path = szFullPath;
            return true;
        }

        public object GetJSObject() => this;

        public void saveAs(string cPath, string cConvID)
        {
            bool png = cConvID == "com.adobe.acrobat.png";
            Gs("-o", cPath, png ? "-sDEVICE=png16m" : "-sDEVICE=tiff24nc", "-dLastPage=" + (png ? 1 : pages), path);
        }

        public bool Close() => true;

        public int GetNumPages() => pages;

        private static string Gs(params string[] args)
        {
            using var gs = Process.Start(new ProcessStartInfo("gs", ["-q", .. args]) { RedirectStandardOutput = true });
            string output = gs.StandardOutput.ReadToEnd();
            gs.WaitForExit();
            if (gs.ExitCode != 0)
            {
                throw new IOException();
            }
            return output;
        }
    }

    public class AcroAVDoc : CAcroAVPageView
    {
        private readonly AcroPDDoc pdDoc = new AcroPDDoc();

        public bool Open(string szFullPath, string szTempTitle) => pdDoc.Open(szFullPath);

        public object GetPDDoc() => pdDoc;

        public object GetAVPageView() => this;

        public bool GoTo(int nPage)
        {
            if (nPage < 0 || nPage >= pdDoc.GetNumPages())
            {
                return false;
            }
            // Prints a line in place of showing the page in a window.
            Console.WriteLine(pdDoc.path + ": showing page " + (nPage + 1));
            return true;
        }

        public bool BringToFront() => true;

        public bool SetViewMode(int nType) => true;
    }
}
