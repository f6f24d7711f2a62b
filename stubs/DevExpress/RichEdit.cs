// Stands in for the suite's rich-text document server: reads the paragraphs of a Word document (.docx)
// and writes them as a plain PDF; formatting, pictures and tables' layout are not carried over.
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UglyToad.PdfPig.Content;
using PageSize = UglyToad.PdfPig.Content.PageSize;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace DevExpress.XtraRichEdit
{
    /// <summary>
    /// LoadDocument reads every stream as a .docx package whatever format is passed, and the
    /// suite's other DocumentFormat values do not exist here; ExportToPdf needs the font file at
    /// FontPath, since File.ReadAllBytes throws if it is absent.
    /// </summary>
    public enum DocumentFormat { OpenXml }

    public class RichEditDocumentServer : IDisposable
    {
        const string FontPath = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        List<string> paragraphs = new List<string>();

        public string Text => string.Join(Environment.NewLine, paragraphs);

        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            using (WordprocessingDocument word = WordprocessingDocument.Open(stream, false))
                paragraphs = word.MainDocumentPart.Document.Body.Descendants<Paragraph>().Select(p => p.InnerText).ToList();
        }

        // A4 pages, 11 pt text, lines wrapped at word boundaries.
        public void ExportToPdf(Stream stream)
        {
            const double size = 11, lineHeight = 15, margin = 56, width = 595 - 2 * margin;
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddTrueTypeFont(File.ReadAllBytes(FontPath));
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            double y = 842 - margin;
            foreach (string paragraph in paragraphs.DefaultIfEmpty(""))
            {
                string clean = new string(paragraph.Select(c => char.IsControl(c) ? ' ' : c).ToArray());
                string line = "";
                foreach (string word in clean.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Measure(page, candidate, size, font) > width)
                    {
                        WriteLine(line);
                        line = word;
                    }
                    else line = candidate;
                }
                WriteLine(line);
            }
            byte[] pdf = builder.Build();
            stream.Write(pdf, 0, pdf.Length);

            void WriteLine(string text)
            {
                if (y < margin)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = 842 - margin;
                }
                if (text.Trim().Length > 0) page.AddText(text, size, new PdfPoint(margin, y), font);
                y -= lineHeight;
            }
        }

        static double Measure(PdfPageBuilder page, string text, double size, PdfDocumentBuilder.AddedFont font)
        {
            IReadOnlyList<Letter> letters = page.MeasureText(text, size, new PdfPoint(0, 0), font);
            return letters.Count == 0 ? 0 : letters[letters.Count - 1].EndBaseLine.X;
        }

        public void Dispose() { }
    }
}
