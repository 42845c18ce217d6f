/*
 * Uses Adobe Acrobat's COM interop to export PDFs to TIFF or PNG, show a chosen page in the
 * Acrobat viewer, and count a PDF's pages. Both exports open the document, get its JavaScript
 * object, and call saveAs on it by late binding, passing a conversion ID that picks the output
 * format. If an export or page opening fails, one line naming the PDF is appended to errors.txt in
 * the working directory.
 */
using System;
using System.IO;
using System.Reflection;
using Acrobat;

namespace AcroOLE
{
    public class AcroOle
    {
        private CAcroApp acroApp;
        private CAcroAVPageView pdfAVPageView;
        private CAcroPDDoc pdfPDDoc;

        private AcroAVDoc g_AVDoc;
        private AcroPDDoc g_PdDoc;

        public void PdfToTiff(string pdfPath, string tiffPath)
        {
            try
            {
                pdfPDDoc = new AcroPDDoc();
                pdfPDDoc.Open(pdfPath);
                object jsObject = pdfPDDoc.GetJSObject();
                object[] arg = new object[] { tiffPath, "com.adobe.acrobat.tiff" };
                Type acroType = jsObject.GetType();
                // GetJSObject returns an untyped object, so saveAs is reached through reflection
                // with the target path and the format ID as its two arguments.
                acroType.InvokeMember("saveAs", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, jsObject, arg);
            }
            catch (Exception ex)
            {
                using (var errorLogStream = File.AppendText("errors.txt"))
                {
                    errorLogStream.WriteLine(pdfPath + " - error occured while converting to tiff.");
                }
            }
            finally
            {
                // Runs after both success and failure, so the document opened for this export is
                // closed either way.
                pdfPDDoc?.Close();
            }
        }

        public void PdfToPng(string pdfPath, string pngPath)
        {
            try
            {
                pdfPDDoc = new AcroPDDoc();
                pdfPDDoc.Open(pdfPath);
                object jsObject = pdfPDDoc.GetJSObject();
                jsObject.GetType().InvokeMember("saveAs", BindingFlags.InvokeMethod, null, jsObject, new object[] { pngPath, "com.adobe.acrobat.png" });
            }
            catch (Exception)
            {
                File.AppendAllText("errors.txt", pdfPath + " - error occured while converting to png." + Environment.NewLine);
            }
            finally
            {
                pdfPDDoc?.Close();
            }
        }

        public void OpenPdfPage(string pdfPath, int page)
        {
            try
            {
                // Callers pass a page number counted from 1, and GoTo receives one less, so page 3
                // is passed as 2.
                page--;
                acroApp = new AcroApp();
                g_AVDoc = new AcroAVDoc();
                g_AVDoc.Open(pdfPath, "");
                g_AVDoc.GetPDDoc();
                pdfAVPageView = (CAcroAVPageView)g_AVDoc.GetAVPageView();
                pdfAVPageView.GoTo(page);
                g_AVDoc.BringToFront();
                g_AVDoc.SetViewMode(1);
                acroApp.Maximize(1);
            }
            catch (Exception ex)
            {
                File.AppendAllText("errors.txt", pdfPath + " - error occured while opening page." + Environment.NewLine);
            }
        }
        public int GetPdfPageCount(string pdfPath)
        {
            // Stays -1 when opening or counting throws, because the exception is caught and
            // nothing else is reported.
            int ret = -1;
            try
            {
                g_PdDoc = new AcroPDDoc();
                g_PdDoc.Open(pdfPath);
                ret = g_PdDoc.GetNumPages();
                g_PdDoc.Close();
            }
            catch (Exception ex)
            {

            }
            return ret;
        }
    }
}
