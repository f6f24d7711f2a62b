/*
 * Drives the file manager's main window through the Ui helper to test three grid features: saving
 * and restoring column layouts as named views, converting selected Word files into attached PDFs,
 * and exporting selected stored files to a folder. Each test starts with Ui.Reset and loads or
 * arranges its data. It then selects grid rows by handle and triggers the feature from a toolbar
 * button or the grid's context menu. The helpers share the gridFiles view and the data folder next
 * to the test assembly, which holds the sample files.
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using K3Daten;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UglyToad.PdfPig;
using Xunit;

namespace K3FileManager.Tests
{
    // Saved views, conversion to PDF and export.
    public class ViewTests
    {
        static GridView Grid => Ui.Field<GridView>("gridFiles");
        /// <summary>
        /// Sample input files are read from a "data" folder beside the compiled test assembly, so
        /// they must be copied to the output directory.
        /// </summary>
        static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(ViewTests).Assembly.Location), "data");

        /// <summary>
        /// Selects row handles 0 to rows-1, so SelectAll(3) selects handles 0, 1 and 2; the grid
        /// must show at least that many rows.
        /// </summary>
        static void SelectAll(int rows) => Ui.Run(() => { for (int h = 0; h < rows; h++) Grid.SelectRow(h); });

        /// <summary>
        /// Single throws if no item or more than one item has this text, so a renamed menu entry
        /// fails the test right here.
        /// </summary>
        static void ContextMenu(string text) => Ui.Field<GridControl>("dGVFiles").ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();

        static void Arrange(int nameIndex, int nameWidth) => Ui.Run(() =>
        {
            GridColumn name = Grid.Columns.Single(c => c.FieldName == "DocName");
            name.Width = nameWidth;
            name.VisibleIndex = nameIndex;
        });

        /// <summary>
        /// Returns the DocName column's (VisibleIndex, Width) as one tuple, so a whole layout can
        /// be compared with a single Assert.Equal.
        /// </summary>
        static (int, int) Arrangement() => Ui.Run(() => { GridColumn name = Grid.Columns.Single(c => c.FieldName == "DocName"); return (name.VisibleIndex, name.Width); });

        static void SaveView(string name)
        {
            // The click opens a modal dialog, so it is started with Ui.Begin and only waited on
            // after the dialog is filled in and saved.
            var done = Ui.Begin(() => Ui.Click(Ui.Window, "Ansicht speichern"));
            Form dialog = Ui.WaitForDialog();
            // The editable combo box, the one in DropDown style, is where the view name is typed.
            Ui.Run(() => Ui.Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = name);
            Ui.Click(dialog, "Save");
            done.Wait();
        }

        [Fact]
        public void SavedViewsAreListedOnceAndRestored()
        {
            Ui.Reset();
            Arrange(1, 220);
            var saved = Arrangement();
            SaveView("Meine");
            // Saving the same name twice must still give a single "Meine" entry in the list
            // checked below.
            SaveView("Meine");
            Arrange(5, 60);
            SaveView("Andere");
            // Every stored record must carry the view extension, which shows that saving views
            // creates no other kind of record.
            Assert.All(Ui.All<centralStorageEngine>(), c => Assert.Equal(".FMAnsichten", c.docExt));

            // Moves the column away from both saved layouts, so a restore shows up as a real
            // change.
            Arrange(3, 90);
            Ui.Click(Ui.Window, "Ansichten");
            // The bar menu's strip is not public, so its private "menu" field is read by
            // reflection to list the items.
            ContextMenuStrip popup = (ContextMenuStrip)typeof(PopupMenu).GetField("menu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Ui.Field<PopupMenu>("popupMenu1"));
            Assert.Equal(new[] { "Meine", "Andere" }, Ui.Run(() => popup.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            // Clicking "Meine" must bring back (1, 220), not the later (5, 60) stored under
            // "Andere".
            Ui.Run(() => popup.Items.Cast<ToolStripItem>().First().PerformClick());
            Assert.Equal(saved, Arrangement());
        }

        [Fact]
        public void SelectedWordDocumentsAreConvertedToAttachedPdfs()
        {
            Ui.Reset();
            tblTeilnehmer customer = new tblTeilnehmer { DisplayName = "Müller GmbH" };
            // A picture in the selection is no Word document: it is passed over, and the wait form closes.
            Ui.Run(() => Ui.Manager.createNewDocumentsinDB(new[] { "Foto.png", "Bericht.docx", "Angebot.docx" }.Select(f => new FileInfo(Path.Combine(Data, f))).ToList()));
            // Every imported document gets the same customer, so the check below can show that the
            // generated PDF inherits it.
            Ui.Run(() => Ui.All<centralGeneratedDocuments>().ForEach(d => { d.RefTotblTeilnehmerGD = customer; d.Save(); }));
            SelectAll(3);
            Ui.Run(() => ContextMenu("Auswahl zu PDF konvertieren und in Datenbank speichern"));
            // The splash screen must be hidden once conversion ends, even with a non-Word file in
            // the selection.
            Assert.False(Ui.Run(() => Ui.Field<DevExpress.XtraSplashScreen.SplashScreenManager>("splashScreenManager1").IsSplashFormVisible));

            var docs = Ui.All<centralGeneratedDocuments>();
            centralGeneratedDocuments source = docs.Single(d => d.DocName == "Bericht.docx");
            centralGeneratedDocuments pdf = docs.Single(d => d.DocName == "Bericht.pdf");
            Assert.Equal(".pdf", pdf.docExt);
            Assert.True(pdf.isAttachment);
            Assert.Equal(source.centralStorageID, pdf.isAttachedToDocId);
            Assert.Same(customer, pdf.RefTotblTeilnehmerGD);
            Assert.Equal(DateTime.Today, pdf.docDate);
            Assert.Equal(Environment.UserName, pdf.Creator);
            using (PdfDocument read = PdfDocument.Open(pdf.GetMemoryStream().ToArray()))
                Assert.Contains("Sehr geehrte Frau Müller,", string.Join(" ", read.GetPages().Select(p => p.Text)).Replace("  ", " "));
            Assert.Contains(docs, d => d.DocName == "Angebot.pdf");
            // Three imported files plus two PDFs make five; the picture yields no PDF.
            Assert.Equal(5, docs.Count);
        }

        [Fact]
        public void SelectedDocumentsAreExportedByteForByte()
        {
            Ui.Reset();
            string[] names = { "Rechnung.pdf", "Foto.png", "Tabelle.xlsx" };
            Ui.Run(() => Ui.Manager.createNewDocumentsinDB(names.Select(f => new FileInfo(Path.Combine(Data, f))).ToList()));
            SelectAll(3);
            string target = Ui.NewFolder();
            // The menu item opens a folder chooser, so it is started with Ui.Begin and answered
            // through Ui.ChooseFolder.
            var done = Ui.Begin(() => ContextMenu("Auswahl exportieren"));
            Ui.ChooseFolder(target);
            done.Wait();
            // Each exported file must match its source byte for byte, so the stored content must
            // round-trip unchanged.
            foreach (string name in names)
                Assert.Equal(File.ReadAllBytes(Path.Combine(Data, name)), File.ReadAllBytes(Path.Combine(target, name)));
        }
    }
}
