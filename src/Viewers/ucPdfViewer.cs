// Shows and prints the text of each PDF page. Drawing the pages themselves (fonts, pictures, layout)
// is a PDF renderer's work and is not rebuilt here.
using K3Daten;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace k3PFDFViever
{
    public class ucPdfViewer : UserControl
    {
        readonly List<string> pages = new List<string>();

        public ucPdfViewer(MemoryStream pdf)
        {
            using (PdfDocument document = PdfDocument.Open(pdf.ToArray()))
                pages.AddRange(document.GetPages().Select(p => ContentOrderTextExtractor.GetText(p)));
            TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, BackColor = SystemColors.Window };
            text.Text = string.Join(Environment.NewLine, pages.Select((p, i) => $"――― Seite {i + 1} von {pages.Count} ―――{Environment.NewLine}{NewLines(p)}{Environment.NewLine}"));
            text.Select(0, 0);
            Controls.Add(text);
        }

        static string NewLines(string text) => text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

        public void PrintNow() => TextPrinter.Print(pages, "PDF");
    }

    public class frmPDFViewer : Form
    {
        public frmPDFViewer(string path, centralGeneratedDocuments document, bool b)
        {
            Text = string.IsNullOrEmpty(path) ? document.DocName : Path.GetFileName(path);
            ClientSize = new Size(800, 900);
            StartPosition = FormStartPosition.CenterParent;
            using (MemoryStream pdf = string.IsNullOrEmpty(path) ? document.GetMemoryStream() : new MemoryStream(File.ReadAllBytes(path)))
                Controls.Add(new ucPdfViewer(pdf) { Dock = DockStyle.Fill });
        }
    }

    // Prints texts to the default printer, each starting on a new page; a text longer than a page goes on over the next ones.
    static class TextPrinter
    {
        public static void Print(IList<string> texts, string title)
        {
            int index = 0;
            string rest = null;
            // Mono's printing draws text 100/72 times too large and too far out (points taken for 1/100 inch): shrink it back.
            float scale = Type.GetType("Mono.Runtime") != null ? 0.72f : 1f;
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            using (StringFormat format = new StringFormat(StringFormat.GenericDefault) { FormatFlags = StringFormatFlags.NoClip })
            using (PrintDocument document = new PrintDocument { DocumentName = title })
            {
                document.PrintPage += (s, e) =>
                {
                    rest ??= texts.Count > 0 ? texts[index] : "";
                    e.Graphics.ResetTransform();
                    e.Graphics.ScaleTransform(scale, scale);
                    e.Graphics.MeasureString(rest, font, e.MarginBounds.Size, format, out int chars, out int lines);
                    if (chars == 0 && rest.Length > 0) chars = 1;
                    e.Graphics.DrawString(rest.Substring(0, chars), font, Brushes.Black, e.MarginBounds, format);
                    rest = chars < rest.Length ? rest.Substring(chars) : null;
                    if (rest == null) index++;
                    e.HasMorePages = index < texts.Count;
                };
                document.Print();
            }
        }
    }
}
