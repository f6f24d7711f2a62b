using DevExpress.XtraRichEdit;
using K3Daten;
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace K3Datei
{
    // Word and RTF documents, read-only: RTF with its formatting, .docx as its paragraphs' text.
    public class ucRichEditControl : UserControl
    {
        readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = SystemColors.Window };
        readonly string name;

        public ucRichEditControl(centralGeneratedDocuments doc)
        {
            name = doc.DocName;
            Controls.Add(box);
            LoadInto(box, doc);
        }

        // RTF as rich text, otherwise a Word document; the old binary .doc format cannot be read here.
        internal static void LoadInto(RichTextBox box, centralGeneratedDocuments doc)
        {
            byte[] bytes = doc.GetMemoryStream().ToArray();
            if (Encoding.ASCII.GetString(bytes, 0, Math.Min(5, bytes.Length)) == @"{\rtf")
            {
                // Mono's RichTextBox fails on formatted text given before its window exists.
                IntPtr handle = box.Handle;
                box.Rtf = Encoding.GetEncoding(28591).GetString(bytes);
            }
            else if (doc.docExt.ToLower() == ".doc")
                box.Text = "Dokumente im alten Word-Format (.doc) können hier nicht angezeigt werden. Bitte öffnen Sie das Dokument in Word.";
            else
            {
                using (RichEditDocumentServer server = new RichEditDocumentServer())
                {
                    server.LoadDocument(new MemoryStream(bytes), DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                    box.Text = server.Text;
                }
            }
        }

        public void PrintNow() => k3PFDFViever.TextPrinter.Print(new[] { box.Text }, name);
    }
}
