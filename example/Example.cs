/*
 * Prints a PDF's page count, saves it as TIFF and PNG beside it, then opens the requested page.
 */
#:project ../src/AcroOLE.csproj
using AcroOLE;

string pdf = args[0];
var acroOle = new AcroOle();
Console.WriteLine("Pages: " + acroOle.GetPdfPageCount(pdf));
acroOle.PdfToTiff(pdf, Path.ChangeExtension(pdf, ".tif"));
acroOle.PdfToPng(pdf, Path.ChangeExtension(pdf, ".png"));
acroOle.OpenPdfPage(pdf, int.Parse(args[1]));
