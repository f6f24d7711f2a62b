/*
 * Tests how documents reach the store and leave it: through the file and folder dialogs, by drag
 * and drop, and by deleting a single document or a selection after a yes/no prompt. Actions that
 * open a modal dialog are queued with Ui.Begin. The test thread then fills in or answers the
 * dialog and waits for the action to end. Each check compares both the store, through Ui.All, and
 * the names shown in the grid.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using K3.classes;
using K3Daten;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace K3FileManager.Tests
{
    // Adding, dropping and deleting documents.
    public class StoreTests
    {
        static GridView Grid => Ui.Field<GridView>("gridFiles");

        /// <summary>
        /// Reads handles 0 to 49; handles past the last row give null and are dropped. The names
        /// are sorted, so the grid's order does not matter.
        /// </summary>
        static string[] GridNames() => Ui.Run(() => Enumerable.Range(0, 50).Select(h => Grid.GetRow(h) as centralGeneratedDocuments).Where(d => d != null).Select(d => d.DocName).OrderBy(n => n).ToArray());

        [Fact]
        public void AddFilesStoresAllowedTypesAndSkipsOthers()
        {
            Ui.Reset();
            string dir = Ui.NewFolder("Vertrag.pdf", "Notiz.txt", "Bild.PNG");
            // The click opens a modal file dialog, so it is only queued here. OpenFiles fills in
            // that dialog from the test thread, and Wait then checks that the click handler
            // returned.
            var done = Ui.Begin(() => Ui.Click(Ui.Window, "Datei"));
            Ui.OpenFiles(Path.Combine(dir, "Vertrag.pdf"), Path.Combine(dir, "Notiz.txt"), Path.Combine(dir, "Bild.PNG"));
            done.Wait();

            // Notiz.txt is skipped by default. Bild.PNG is stored even though its extension is
            // upper case.
            Assert.Equal(new[] { "Bild.PNG", "Vertrag.pdf" }, GridNames());
            centralGeneratedDocuments doc = Ui.All<centralGeneratedDocuments>().Single(d => d.DocName == "Vertrag.pdf");
            byte[] original = File.ReadAllBytes(Path.Combine(dir, "Vertrag.pdf"));
            Assert.Equal(".pdf", doc.docExt);
            Assert.Equal(centralGeneratedDocuments.documentType.QHDocument, doc.DocumentType);
            Assert.Equal(DateTime.Today, doc.docDate);
            Assert.Equal(Environment.UserName, doc.Creator);
            // Each test file ends in 500 'x', so it compresses well. The stored bytes are smaller,
            // and GetMemoryStream must give back the original file exactly.
            Assert.True(doc.doc.Length < original.Length);
            Assert.Equal(original, doc.GetMemoryStream().ToArray());

            // A further type from the setting DateitypenListe is allowed too.
            publicProperties.Instance().PropertiesClass.DateitypenListe = ".csv; .txt";
            // The setting is shared by the whole program, so finally empties it again for the
            // other tests.
            try
            {
                Ui.Run(() => Ui.Manager.createNewDocumentsinDB(new[] { new FileInfo(Path.Combine(dir, "Notiz.txt")) }.ToList()));
            }
            finally
            {
                publicProperties.Instance().PropertiesClass.DateitypenListe = "";
            }
            Assert.Contains("Notiz.txt", GridNames());
        }

        [Fact]
        public void AddFolderStoresFilesOfSubfolders()
        {
            Ui.Reset();
            // The file list includes d.exe in a subfolder, which must be skipped, while files two
            // levels down are still stored.
            string dir = Ui.NewFolder("a.docx", "unter/b.xlsx", "unter/tiefer/c.rtf", "unter/d.exe");
            var done = Ui.Begin(() => Ui.Click(Ui.Window, "Ordner"));
            Ui.ChooseFolder(dir);
            done.Wait();
            Assert.Equal(new[] { "a.docx", "b.xlsx", "c.rtf" }, GridNames());
        }

        [Fact]
        public void DroppedFilesAreStored()
        {
            Ui.Reset();
            string dir = Ui.NewFolder("Brief.rtf", "Programm.exe");
            GridControl control = Ui.Field<GridControl>("dGVFiles");
            var data = new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dir, "Brief.rtf"), Path.Combine(dir, "Programm.exe") });
            // The drag allows Copy, and OnDragEnter must choose it for a list of files. OnDragDrop
            // then stores only the allowed type.
            var args = new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
            Ui.Run(() => typeof(Control).GetMethod("OnDragEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { args }));
            Assert.Equal(DragDropEffects.Copy, args.Effect);
            Ui.Run(() => typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { args }));
            Assert.Equal(new[] { "Brief.rtf" }, GridNames());
        }

        [Fact]
        public void DeleteAsksAndDeletesTheFocusedDocumentOnYes()
        {
            Ui.Reset();
            string dir = Ui.NewFolder("eins.pdf", "zwei.pdf");
            Ui.Run(() => Ui.Manager.createNewDocumentsinDB(new[] { "eins.pdf", "zwei.pdf" }.Select(f => new FileInfo(Path.Combine(dir, f))).ToList()));
            // The grid's row order is not known, so the handle of eins.pdf is looked up first.
            int handle = Ui.Run(() => Enumerable.Range(0, 2).First(h => ((centralGeneratedDocuments)Grid.GetRow(h)).DocName == "eins.pdf"));
            Ui.Run(() => Grid.FocusedRowHandle = handle);

            var done = Ui.Begin(() => Ui.Click(Ui.Window, "Löschen"));
            // Answering No must leave both documents in place.
            Ui.Answer("No");
            done.Wait();
            Assert.Equal(2, Ui.All<centralGeneratedDocuments>().Count);

            done = Ui.Begin(() => Ui.Click(Ui.Window, "Löschen"));
            Ui.Answer("Yes");
            done.Wait();
            Assert.Equal(new[] { "zwei.pdf" }, Ui.All<centralGeneratedDocuments>().Select(d => d.DocName));
            Assert.Equal(new[] { "zwei.pdf" }, GridNames());
        }

        [Fact]
        public void DeleteSelectionResetsTheTariffsCertificate()
        {
            Ui.Reset();
            string dir = Ui.NewFolder("Zertifikat.pdf", "Rechnung.pdf", "Bleibt.pdf");
            Ui.Run(() => Ui.Manager.createNewDocumentsinDB(new[] { "Zertifikat.pdf", "Rechnung.pdf", "Bleibt.pdf" }.Select(f => new FileInfo(Path.Combine(dir, f))).ToList()));
            var docs = Ui.All<centralGeneratedDocuments>();
            // The tariff's certificate points at the document that will be deleted.
            var tarif = new tblTarifeTeilnehmer { CertificateDocID = docs.Single(d => d.DocName == "Zertifikat.pdf").centralStorageID, CertificateGenerated = true };
            Ui.Run(() => tarif.Save());
            Ui.Run(() =>
            {
                // Selects the two rows other than Bleibt.pdf.
                foreach (int h in Enumerable.Range(0, 3).Where(h => ((centralGeneratedDocuments)Grid.GetRow(h)).DocName != "Bleibt.pdf"))
                    Grid.SelectRow(h);
            });

            // The delete-selection command exists only in the grid's context menu, so the menu
            // item is clicked directly.
            ToolStripItem item = Ui.Field<GridControl>("dGVFiles").ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Auswahl löschen");
            var done = Ui.Begin(() => item.PerformClick());
            Ui.Answer("Yes");
            done.Wait();

            Assert.Equal(new[] { "Bleibt.pdf" }, Ui.All<centralGeneratedDocuments>().Select(d => d.DocName));
            Assert.Equal(new[] { "Bleibt.pdf" }, GridNames());
            tblTarifeTeilnehmer reset = Ui.All<tblTarifeTeilnehmer>().Single();
            // Deleting the certificate's document must clear both the ID and the generated flag of
            // the tariff that used it.
            Assert.Equal(0, reset.CertificateDocID);
            Assert.False(reset.CertificateGenerated);
        }
    }
}
