/*
 * Tests how double-clicking a grid row opens a stored document and how the Drucken button prints
 * the document on screen. Documents enter either through createNewDocumentsinDB with files on disk
 * (Add) or as records built and saved directly with compressed content (Store), after which the
 * form is reloaded. Open focuses a row by DocName and calls the grid's double-click handler. Shown
 * then checks that the newest tab is named after the document, is active and holds the expected
 * viewer control. Types with no viewer tab go to a dialog, to an editor window or to a file
 * written under the assembly's documents folder.
 */
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraGrid.Views.Grid;
using K3.classes;
using K3Daten;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace K3FileManager.Tests
{
    // Opening documents by double-click, and printing the shown one.
    public class ViewerTests
    {
        static GridView Grid => Ui.Field<GridView>("gridFiles");
        /// <summary>
        /// Viewer tabs are added to this tabbed view, so tab counts and the active tab are read
        /// from it.
        /// </summary>
        static DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView Tabs => Ui.Manager.documentManagerDetailsWrapper1.tabbedView1;
        static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(ViewerTests).Assembly.Location), "data");
        /// <summary>
        /// The same RTF serves as a file on disk and as the stored body of email records; its
        /// escaped umlauts check that viewers decode them.
        /// </summary>
        const string Rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 {\b Fett} und Umlaute \'e4\'f6\'fc.\par}";

        static void Add(params string[] files) => Ui.Run(() => Ui.Manager.createNewDocumentsinDB(files.Select(f => new FileInfo(f)).ToList()));

        static centralGeneratedDocuments Store(string name, byte[] content, tblTeilnehmer customer = null, string text = null)
        {
            // docExt comes from the name, so "Anfrage.email" gives ".email". The fixed date and
            // creator make the SMS dialog text predictable.
            var doc = new centralGeneratedDocuments { DocName = name, docExt = Path.GetExtension(name), RtfText = text, Creator = "Petra", docDate = new DateTime(2026, 3, 1), RefTotblTeilnehmerGD = customer,
                DocumentType = centralGeneratedDocuments.documentType.QHDocument };
            // Content is compressed with streamHelper before saving, the form in which stored
            // documents keep their bytes.
            using (MemoryStream m = new MemoryStream(content)) doc.doc = streamHelper.convertToCompressedByte(m);
            // The form is reloaded after the save so the new record appears in the grid for Open
            // to find.
            Ui.Run(() => { doc.Save(); Ui.Manager.loadForm(true); });
            return doc;
        }

        // Focuses the document's row and double-clicks it.
        static Action Open(string name) => () =>
        {
            // Only row handles 0 to 19 are searched. First throws if the name is not among them,
            // so a missing row or a grid longer than twenty rows fails here.
            Grid.FocusedRowHandle = Enumerable.Range(0, 20).First(h => (Grid.GetRow(h) as centralGeneratedDocuments)?.DocName == name);
            // The double-click handler is called by name with the grid as sender, in place of a
            // mouse double-click.
            Ui.Call("gridFiles_DoubleClick", Grid, EventArgs.Empty);
        };

        static T Shown<T>(string name) where T : Control
        {
            // The newly opened document is expected to be the last tab, and it must also be the
            // active one.
            BaseDocument tab = Tabs.Documents.Last();
            Assert.Equal(name, tab.Caption);
            Assert.Same(tab, Ui.Run(() => Tabs.ActiveDocument));
            return Assert.IsType<T>(tab.Control);
        }

        [Fact]
        public void DoubleClickShowsEachKindOfDocument()
        {
            Ui.Reset();
            // The new folder provides Folien.pptx, whose bytes are compared with the written copy
            // further down.
            string dir = Ui.NewFolder("Folien.pptx");
            File.WriteAllText(Path.Combine(dir, "Brief.rtf"), Rtf);
            Add(new[] { "Rechnung.pdf", "Foto.png", "Tabelle.xlsx", "Bericht.docx" }.Select(f => Path.Combine(Data, f)).Concat(new[] { Path.Combine(dir, "Brief.rtf"), Path.Combine(dir, "Folien.pptx") }).ToArray());

            Ui.Run(Open("Rechnung.pdf"));
            string pdfText = Ui.Run(() => Ui.Find<TextBoxBase>(Shown<k3PFDFViever.ucPdfViewer>("Rechnung.pdf")).Text);
            // Both phrases must appear, one from each of the two pages, so the viewer must show
            // every page and not just the first.
            Assert.Contains("Rechnung 2026 an Beispiel GmbH", pdfText);
            Assert.Contains("Zweite Seite mit Zahlungsziel", pdfText);

            Ui.Run(Open("Foto.png"));
            Assert.Equal(new System.Drawing.Size(64, 48), Ui.Run(() => Ui.Find<PictureBox>(Shown<K3Datei.ucPictureEdit>("Foto.png")).Image.Size));

            Ui.Run(Open("Tabelle.xlsx"));
            TabControl sheets = Ui.Find<TabControl>(Shown<K3Excel.ucExcelSpreadsheet>("Tabelle.xlsx"));
            Assert.Equal(new[] { "Umsätze", "Kunden" }, Ui.Run(() => sheets.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
            // Rows[1] is the second row of the second sheet, "Kunden".
            Assert.Equal("Kunden Zeile 2", Ui.Run(() => Ui.Find<DataGridView>(sheets.TabPages[1]).Rows[1].Cells[0].Value.ToString()));

            Ui.Run(Open("Brief.rtf"));
            Assert.Contains("Fett und Umlaute äöü.", Ui.Run(() => Ui.Find<RichTextBox>(Shown<K3Datei.ucRichEditControl>("Brief.rtf")).Text));

            Ui.Run(Open("Bericht.docx"));
            Assert.Contains("Sehr geehrte Frau Müller,", Ui.Run(() => Ui.Find<RichTextBox>(Shown<K3Datei.ucRichEditControl>("Bericht.docx")).Text));

            // Opened already: no second tab.
            int count = Tabs.Documents.Count;
            Ui.Run(Open("Rechnung.pdf"));
            Assert.Equal(count, Tabs.Documents.Count);

            // Any other type is written out and handed to the desktop's program.
            string written = Path.Combine(streamHelper.AssemblyDirectory, "documents", "Folien.pptx");
            // The old copy is deleted first, so the byte comparison proves that this open wrote
            // the file.
            File.Delete(written);
            Ui.Run(Open("Folien.pptx"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "Folien.pptx")), File.ReadAllBytes(written));
            // Handing the file to an outside program must not add a tab.
            Assert.Equal(count, Tabs.Documents.Count);
        }

        [Fact]
        public void SmsAndEmailOpenTheirDialogAndEditor()
        {
            Ui.Reset();
            tblTeilnehmer customer = new tblTeilnehmer { DisplayName = "Müller GmbH" };
            // The SMS content is a single byte; the dialog text is built from RtfText instead.
            Store("Rückruf.sms", new byte[1], text: "Bitte zurückrufen");
            // Only "Anfrage.email" has a customer, and that decides whether the editor opens
            // below.
            Store("Anfrage.email", Encoding.ASCII.GetBytes(Rtf), customer);
            Store("Ohne.email", Encoding.ASCII.GetBytes(Rtf));

            var done = Ui.Begin(Open("Rückruf.sms"));
            Form dialog = Ui.WaitForDialog();
            TextBoxBase box = Ui.Find<TextBoxBase>(dialog);
            // Expected text is RtfText, then " vom: " and the date's default string form, then "
            // von: " and the creator.
            Assert.Equal("Bitte zurückrufen vom: " + new DateTime(2026, 3, 1) + " von: Petra", Ui.Run(() => box.Text));
            Assert.True(Ui.Run(() => box.ReadOnly));
            // Closing the modal dialog lets the open started with Ui.Begin return.
            Ui.Run(() => dialog.Close());
            done.Wait();

            int count = Tabs.Documents.Count;
            Ui.Run(Open("Ohne.email"));
            // An email record without a customer must open no visible editor window.
            Assert.False(Ui.Run(() => Application.OpenForms.OfType<K3.Word.K3WordEdit>().Any(f => f.Visible)));

            Ui.Run(Open("Anfrage.email"));
            K3.Word.K3WordEdit editor = Ui.Run(() => Application.OpenForms.OfType<K3.Word.K3WordEdit>().Single(f => f.Visible));
            // The editor's window title must include the customer's display name.
            Assert.Contains("Müller GmbH", Ui.Run(() => editor.Text));
            Assert.Contains("Fett und Umlaute äöü.", Ui.Run(() => Ui.Find<RichTextBox>(editor).Text));
            Assert.Equal(count, Tabs.Documents.Count);
            Ui.Run(() => editor.Close());
        }

        [Fact]
        public void PrintPrintsTheShownTextAndRefusesSpreadsheets()
        {
            Ui.Reset();
            string dir = Ui.NewFolder();
            File.WriteAllText(Path.Combine(dir, "Druck.rtf"), @"{\rtf1\ansi Druckprobe Zeile eins\par}");
            Add(Path.Combine(dir, "Druck.rtf"), Path.Combine(Data, "Tabelle.xlsx"));

            // cups-pdf writes each print job as a PDF into a spool folder per user, and the test
            // reads it back from there.
            string spool = Path.Combine("/var/spool/cups-pdf", Environment.UserName);
            Directory.CreateDirectory(spool);
            // Files already present are noted so that only the file from this print job counts.
            var before = Directory.GetFiles(spool);
            Ui.Run(Open("Druck.rtf"));
            Ui.Click(Ui.Window, "Drucken");
            string printed = null;
            // Waits up to 60 seconds for a new file; the lambda stores its path in printed.
            Assert.True(SpinWait.SpinUntil(() => (printed = Directory.GetFiles(spool).Except(before).FirstOrDefault()) != null, 60000));
            // Waits one more second before reading the new file.
            Thread.Sleep(1000);
            // pdftotext with "-" as output writes the extracted text to standard output, which is
            // read here.
            Process text = Process.Start(new ProcessStartInfo("pdftotext", $"\"{printed}\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            Assert.Contains("Druckprobe Zeile eins", text.StandardOutput.ReadToEnd());

            Ui.Run(Open("Tabelle.xlsx"));
            // Printing a spreadsheet shows a message box, so the click is started with Ui.Begin
            // and the box is closed before waiting.
            var done = Ui.Begin(() => Ui.Click(Ui.Window, "Drucken"));
            Form message = Ui.WaitForDialog();
            // Mono's message box draws its text itself and keeps it in a field.
            Assert.Contains("Excel Tabellen nicht automatisch gedruckt", (string)message.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(message));
            Ui.Run(() => message.Close());
            done.Wait();
        }
    }
}
