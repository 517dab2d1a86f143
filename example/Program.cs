// Watermarks a PDF: dotnet run --project example -- SOURCE.pdf TARGET.pdf IMAGE.png OFFSETX OFFSETY
using System;
using GeneXus.Application;
using GeneXus.Programs;

string source = args[0], target = args[1], image = args[2];
int x = int.Parse(args[3]), y = int.Parse(args[4]);
pdfaddwatermark procedure = new pdfaddwatermark(new GxContext());
procedure.execute(ref source, ref target, ref image, ref x, ref y);
foreach (string message in procedure.GX_msglist)
	Console.WriteLine(message);
