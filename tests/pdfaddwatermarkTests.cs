/*
 * Tests pdfaddwatermark against a three-page source whose first page is A4 and whose later pages
 * are A6, written with a small PNG into a temporary folder. Each test calls execute, executeUdp or
 * executeSubmit with the fields as ref arguments, then reads the target back with iTextSharp to
 * check its page sizes, imported pages and watermark.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using GeneXus.Application;
using GeneXus.Programs;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

public class pdfaddwatermarkTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own folder and fresh
	/// argument fields.
	/// </summary>
	string dir = Directory.CreateTempSubdirectory().FullName;
	string source, target, image;
	int x = 100, y = 200;

	// A 3-page source whose later pages are smaller than the first, and a 1x1 PNG.
	public pdfaddwatermarkTests( )
	{
		source = Path.Combine(dir, "source.pdf");
		target = Path.Combine(dir, "target.pdf");
		image = Path.Combine(dir, "image.png");
		File.WriteAllBytes(image, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABAQMAAAAl21bKAAAAA1BMVEX/AAAZ4gk3AAAACklEQVQI12NgAAAAAgAB4iG8MwAAAABJRU5ErkJggg=="));
		Document document = new Document(PageSize.A4);
		PdfWriter.GetInstance(document, new FileStream(source, FileMode.Create));
		document.Open();
		for (int p = 1; p <= 3; p++)
		{
			// The size set before NewPage applies to the page it starts, so page 1 is A4 and pages
			// 2 and 3 are A6.
			document.SetPageSize(p == 1 ? PageSize.A4 : PageSize.A6);
			document.NewPage();
			document.Add(new Paragraph("page " + p));
		}
		document.Close();
	}

	// Every target page has the first source page's size, its imported page and, when watermarked, the image at the offsets.
	void AssertTarget( bool watermarked )
	{
		PdfReader reader = new PdfReader(target);
		Assert.Equal(3, reader.NumberOfPages);
		for (int p = 1; p <= 3; p++)
		{
			// Pages 2 and 3 of the source are A6, so an A4 height here shows the first page's size
			// was used for every page.
			Assert.Equal(PageSize.A4.Height, reader.GetPageSize(p).Height);
			string content = Encoding.ASCII.GetString(reader.GetPageContent(p));
			Assert.Contains("0.5 0 cm /Xf" + p + " Do", content);
			// AddImage writes the image's 1x1 size and then its position, so (100, 200) appears as
			// "1 0 0 1 100 200 cm".
			Assert.Equal(watermarked, content.Contains($"1 0 0 1 {x} {y} cm /img"));
		}
	}

	[Fact]
	public void ExecuteWatermarksEveryPage( )
	{
		pdfaddwatermark procedure = new pdfaddwatermark(new GxContext());
		procedure.execute(ref source, ref target, ref image, ref x, ref y);
		AssertTarget(true);
		Assert.Equal(new[] { "" }, procedure.GX_msglist);
	}

	[Fact]
	public void UnreadableImageIsRecordedAndPagesAreStillCopied( )
	{
		image = Path.Combine(dir, "missing.png");
		pdfaddwatermark procedure = new pdfaddwatermark();
		procedure.execute(ref source, ref target, ref image, ref x, ref y);
		AssertTarget(false);
		// The first message names the image file that could not be read.
		Assert.Contains("missing.png", procedure.GX_msglist[0]);
	}

	[Fact]
	public void MissingSourceThrowsBeforeTheTargetExists( )
	{
		source = Path.Combine(dir, "missing.pdf");
		Assert.ThrowsAny<IOException>(() => new pdfaddwatermark().execute(ref source, ref target, ref image, ref x, ref y));
		Assert.False(File.Exists(target));
	}

	[Fact]
	public void ExecuteUdpReturnsTheOffsetYOfTheField( )
	{
		y = 0;
		// With y set to 0, AssertTarget expects the image at (100, 0), which is also the value
		// executeUdp must return.
		Assert.Equal(0, new pdfaddwatermark(new GxContext()).executeUdp(ref source, ref target, ref image, ref x));
		AssertTarget(true);
	}

	[Fact]
	public void ExecuteSubmitReturnsTheArgumentsAndWatermarksInTheBackground( )
	{
		object[] passed = { source, target, image, x, y };
		new pdfaddwatermark(new GxContext()).executeSubmit(ref source, ref target, ref image, ref x, ref y);
		Assert.Equal(passed, new object[] { source, target, image, x, y });
		// iTextSharp writes "%%EOF" last, so this waits up to ten seconds for the background run
		// to finish the file before reading it.
		SpinWait.SpinUntil(() => File.Exists(target) && File.ReadAllText(target).EndsWith("%%EOF\n"), 10000);
		AssertTarget(true);
	}
}
