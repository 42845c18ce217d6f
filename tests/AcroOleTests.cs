/*
 * Tests AcroOle against a two-page blank PDF that Ghostscript writes into a new temporary
 * directory before each test. A missing file is expected to produce a line in errors.txt rather
 * than an exception.
 */
using System.Diagnostics;
using AcroOLE;
using Xunit;

public class AcroOleTests
{
    private readonly AcroOle acroOle = new();

    public AcroOleTests()
    {
        // The fresh directory starts without errors.txt, and relative names resolve inside it.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        // Two showpage operators with nothing drawn give two blank pages.
        Process.Start("gs", "-q -sDEVICE=pdfwrite -o two.pdf -c \"showpage showpage\"").WaitForExit();
    }

    [Fact]
    public void GetPdfPageCount()
    {
        Assert.Equal(2, acroOle.GetPdfPageCount("two.pdf"));
        Assert.Equal(-1, acroOle.GetPdfPageCount("missing.pdf"));
    }

    [Fact]
    public void PdfToTiffAndPng()
    {
        acroOle.PdfToTiff("two.pdf", "two.tif");
        acroOle.PdfToPng("two.pdf", "two.png");
        // A little-endian TIFF starts with II*\0; a PNG starts with byte 0x89, so PNG sits in
        // bytes 1 to 3.
        Assert.Equal("II*\0"u8.ToArray(), File.ReadAllBytes("two.tif")[..4]);
        Assert.Equal("PNG"u8.ToArray(), File.ReadAllBytes("two.png")[1..4]);
        acroOle.PdfToTiff("missing.pdf", "missing.tif");
        acroOle.PdfToPng("missing.pdf", "missing.png");
        Assert.Equal("missing.pdf - error occured while converting to tiff.\nmissing.pdf - error occured while converting to png.\n", File.ReadAllText("errors.txt"));
    }

    [Fact]
    public void OpenPdfPage()
    {
        var console = new StringWriter();
        Console.SetOut(console);
        acroOle.OpenPdfPage("two.pdf", 2);
        // Page 3 of two prints nothing and logs no error.
        acroOle.OpenPdfPage("two.pdf", 3);
        acroOle.OpenPdfPage("missing.pdf", 1);
        Assert.Equal("two.pdf: showing page 2\n", console.ToString());
        Assert.Equal("missing.pdf - error occured while opening page.\n", File.ReadAllText("errors.txt"));
    }
}
