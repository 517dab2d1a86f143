/*
 * Copies each page of a source PDF into a new PDF written to a target path, with an image
 * watermark placed at the given offsets. execute copies its by-ref arguments into fields, runs
 * initialize and then executePrivate, and copies the fields back. executeSubmit does the same on a
 * fresh instance handed to Submit. executePrivate ends by calling cleanup, which closes
 * connections only for an instance that built its own context.
 */
using System;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	public class pdfaddwatermark : GXProcedure
	{
		/// <summary>
		/// Standalone use builds its own context and loads the data stores, and IsMain makes
		/// cleanup close that context's connections.
		/// </summary>
		public pdfaddwatermark( )
		{
			context = new GeneXus.Application.GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true ;
			context.SetDefaultTheme("MACOCSS");
		}

		/// <summary>
		/// Runs inside a caller's context, whose connections cleanup leaves open.
		/// </summary>
		public pdfaddwatermark( IGxContext context )
		{
			this.context = context;
			IsMain = false ;
		}

		public void execute( ref string aP0_PathSource ,
							 ref string aP1_PathTarget ,
							 ref string aP2_image ,
							 ref int aP3_offsetX ,
							 ref int aP4_offsetY )
		{
			this.AV12PathSource = aP0_PathSource;
			this.AV13PathTarget = aP1_PathTarget;
			this.AV9image = aP2_image;
			this.AV10offsetX = aP3_offsetX;
			this.AV11offsetY = aP4_offsetY;
			initialize();
			executePrivate();
			aP0_PathSource=this.AV12PathSource;
			aP1_PathTarget=this.AV13PathTarget;
			aP2_image=this.AV9image;
			aP3_offsetX=this.AV10offsetX;
			aP4_offsetY=this.AV11offsetY;
		}

		/// <summary>
		/// Passes the aP4_offsetY field as the fifth argument and returns AV11offsetY as it stands
		/// after the run.
		/// </summary>
		public int executeUdp( ref string aP0_PathSource ,
							   ref string aP1_PathTarget ,
							   ref string aP2_image ,
							   ref int aP3_offsetX )
		{
			execute(ref aP0_PathSource, ref aP1_PathTarget, ref aP2_image, ref aP3_offsetX, ref aP4_offsetY);
			return AV11offsetY ;
		}

		public void executeSubmit( ref string aP0_PathSource ,
								   ref string aP1_PathTarget ,
								   ref string aP2_image ,
								   ref int aP3_offsetX ,
								   ref int aP4_offsetY )
		{
			pdfaddwatermark objpdfaddwatermark;
			objpdfaddwatermark = new pdfaddwatermark();
			objpdfaddwatermark.AV12PathSource = aP0_PathSource;
			objpdfaddwatermark.AV13PathTarget = aP1_PathTarget;
			objpdfaddwatermark.AV9image = aP2_image;
			objpdfaddwatermark.AV10offsetX = aP3_offsetX;
			objpdfaddwatermark.AV11offsetY = aP4_offsetY;
			objpdfaddwatermark.context.SetSubmitInitialConfig(context);
			objpdfaddwatermark.initialize();
			Submit( executePrivateCatch,objpdfaddwatermark);
			// Values are copied back from the submitted instance, which the run never changes, so the
			// caller's arguments come back unchanged.
			aP0_PathSource=objpdfaddwatermark.AV12PathSource;
			aP1_PathTarget=objpdfaddwatermark.AV13PathTarget;
			aP2_image=objpdfaddwatermark.AV9image;
			aP3_offsetX=objpdfaddwatermark.AV10offsetX;
			aP4_offsetY=objpdfaddwatermark.AV11offsetY;
		}

		/// <summary>
		/// Logs any exception from the submitted run to the event log, then rethrows it.
		/// </summary>
		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((pdfaddwatermark)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog( "NewKB", e);
				throw ;
			}
		}

		void executePrivate( )
		{
			com.lowagie.text.pdf.PdfReader reader = new com.lowagie.text.pdf.PdfReader(AV12PathSource);
			int pages=reader.getNumberOfPages();
			// The new document takes the size of page 1 only, with 50-point margins on each side.
			com.lowagie.text.Rectangle pagesize=reader.getPageSize(1);
			com.lowagie.text.Document document = new com.lowagie.text.Document(pagesize, 50, 50, 50, 50);
			using System.IO.FileStream target = new System.IO.FileStream(AV13PathTarget, System.IO.FileMode.Create);
			com.lowagie.text.pdf.PdfWriter writer= com.lowagie.text.pdf.PdfWriter.getInstance(document, target);
			try
			{
				// The watermark is added before document.open(). If the image cannot be loaded,
				// the error text goes to the message list and the pages are still copied without a
				// watermark.
				com.lowagie.text.Watermark watermark = new com.lowagie.text.Watermark(com.lowagie.text.Image.getInstance(AV9image), AV10offsetX,AV11offsetY);
				document.add(watermark);
			}
			catch (Exception ex)
			{
				AV8ErrorMessage = ex.ToString();
				GX_msglist.addItem(AV8ErrorMessage);
			}
			document.open();
			com.lowagie.text.pdf.PdfContentByte cb = writer.getDirectContent();
			int p = 0;
			// Page numbers for getImportedPage start at 1, so p is incremented before each import.
			// With 3 pages, the loop imports pages 1, 2 and 3, each onto its own new page, with x
			// at 0.5 and y at 0.
			while (p < pages)
			{
				document.newPage();
				p=p + 1;
				com.lowagie.text.pdf.PdfImportedPage page = writer.getImportedPage(reader, p);
				cb.addTemplate(page, 0.5F, 0);
			}
			document.close();
			// Adds the error text again, or the value initialize set when no error was caught.
			GX_msglist.addItem(AV8ErrorMessage);
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			// Resets the error text and the context's error code before each run.
			AV8ErrorMessage = "";
			context.Gx_err = 0;
		}

		private int AV10offsetX ;
		private int AV11offsetY ;
		private string AV12PathSource ;
		private string AV13PathTarget ;
		private string AV9image ;
		private string AV8ErrorMessage ;
		private string aP0_PathSource ;
		private string aP1_PathTarget ;
		private string aP2_image ;
		private int aP3_offsetX ;
		private int aP4_offsetY ;
	}

}
