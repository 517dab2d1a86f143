// Maps the com.lowagie.text calls of src onto iTextSharp.LGPLv2.Core, which does the PDF work.
namespace com.lowagie.text
{
	public class Rectangle
	{
		internal iTextSharp.text.Rectangle r ;
	}

	public class Image
	{
		internal iTextSharp.text.Image i ;
		public static Image getInstance( string path )
		{
			return new Image { i = iTextSharp.text.Image.GetInstance(path) };
		}
	}

	// The package has no watermark: a page event draws the image at the offsets as each page ends.
	public class Watermark : iTextSharp.text.pdf.PdfPageEventHelper
	{
		iTextSharp.text.Image i ;
		public Watermark( Image image, float x, float y )
		{
			i = image.i;
			i.SetAbsolutePosition(x, y);
		}
		public override void OnEndPage( iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document )
		{
			writer.DirectContent.AddImage(i);
		}
	}

	public class Document : iTextSharp.text.Document
	{
		internal iTextSharp.text.pdf.PdfWriter writer ;
		public Document( Rectangle size, float left, float right, float top, float bottom ) : base(size.r, left, right, top, bottom) { }
		/// <summary>
		/// Unlike lowagie's Document.add, which takes any Element and returns a boolean, this takes
		/// only a Watermark and sets it as the writer's page event, so PdfWriter.getInstance must
		/// run on this document first.
		/// </summary>
		public void add( Watermark watermark ) { writer.PageEvent = watermark; }
		public void open( ) { Open(); }
		public void newPage( ) { NewPage(); }
		public void close( ) { Close(); }
	}
}
namespace com.lowagie.text.pdf
{
	public class PdfReader : iTextSharp.text.pdf.PdfReader
	{
		public PdfReader( string path ) : base(path) { }
		public int getNumberOfPages( ) { return NumberOfPages; }
		public Rectangle getPageSize( int page ) { return new Rectangle { r = GetPageSize(page) }; }
	}

	public class PdfWriter
	{
		iTextSharp.text.pdf.PdfWriter w ;
		public static PdfWriter getInstance( Document document, System.IO.Stream stream )
		{
			document.writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
			return new PdfWriter { w = document.writer };
		}
		public PdfContentByte getDirectContent( ) { return new PdfContentByte { c = w.DirectContent }; }
		public PdfImportedPage getImportedPage( PdfReader reader, int page ) { return new PdfImportedPage { p = w.GetImportedPage(reader, page) }; }
	}

	public class PdfContentByte
	{
		internal iTextSharp.text.pdf.PdfContentByte c ;
		public void addTemplate( PdfImportedPage page, float x, float y ) { c.AddTemplate(page.p, x, y); }
	}

	public class PdfImportedPage
	{
		internal iTextSharp.text.pdf.PdfImportedPage p ;
	}
}
