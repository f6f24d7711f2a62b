/*
 * Lists stored document records from an XPO collection in a grid grouped by the linked
 * participant's relationship. Users add files through a file dialog, a folder dialog or drag and
 * drop; each file is compressed and saved as a new record. Double-clicking a row opens that
 * document in a tab of the details wrapper, chosen by its extension. Context-menu actions convert,
 * export or delete the checked rows. The fields uow, allCents and savedViews are created lazily
 * and shared between methods, so loadForm has to run before createNewDocumentsinDB, because that
 * method reloads allCents without creating it.
 */
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using DevExpress.XtraSplashScreen;
using K3.classes;
using K3Daten;
using K3Datei;
using K3Excel;
using k3PFDFViever;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using static DevExpress.Data.Filtering.CriteriaOperator;

namespace K3FileManager
{
    public partial class FileManager : XtraUserControl
    {
        /// <summary>
        /// Created without a session argument by the first loadForm call. It is shared by both
        /// loadForm overloads and by createNewDocumentsinDB, which reloads and rebinds it after
        /// every added file.
        /// </summary>
        XPCollection<centralGeneratedDocuments> allCents;
        /// <summary>
        /// Created once, on the first loadForm call. It serves the participant lookups during
        /// group-row painting and the resolved-documents query, and deleteDoc commits it.
        /// </summary>
        UnitOfWork uow;

        //Singleton
        public static FileManager _instance;
        /// <summary>
        /// Selects how the list is loaded. ForDiscounts makes the parameterless loadForm return at
        /// once, and makes createNewDocumentsinDB finish with the filtered reload in
        /// loadForm(loadForReason).
        /// </summary>
        public enum loadForReason
        {
            Normal,
            ForDiscounts
        }
        public List<string> tempSavedFiles = new List<string>();
        /// <summary>
        /// Public and set by the caller. It is read by loadForm() and at the end of
        /// createNewDocumentsinDB.
        /// </summary>
        public loadForReason LoadForReason = loadForReason.Normal;
        /// <summary>
        /// Holds the row focused at the last double click, after it has been reloaded from the
        /// default session.
        /// </summary>
        public centralGeneratedDocuments cent = null;

        /// <summary>
        /// User-facing German texts for the wait form and message boxes. Being static, they are
        /// shared by every instance.
        /// </summary>
        private static string TLS_Editorladen = "Editor laden";
        private static string TLS_VerarbeitendesDokuments = "Verarbeiten des Dokuments: ";
        private static string TLS_Programminstallieren = "Bitte installieren Sie ein entsprechendes Programm um diese Datei zu öffnen.";
        private static string TLS_Dokumentloeschen = "Möchten Sie das ausgewählte Dokument wirklich löschen?";

        /// <summary>
        /// Builds the controls and applies localisation only. Records are loaded by the Load
        /// handler or by an explicit loadForm call.
        /// </summary>
        public FileManager()
        {
            InitializeComponent();
            this.LocalizeNow();
        }

        //Singleton Instance method
        public static FileManager Instance()
        {
            // Creates the control on the first call and hands back the same object after that.
            // _instance is public, so code outside can also replace it.
            if (_instance == null)
                _instance = new FileManager();
            return _instance;
        }
        public void loadForm()
        {
            // Wird aufgrund der Ausführungsgeschwindigkeit immer aufgerufen,
            // es sei denn man ist im Dokumentenmanager aufgrund von Rabatten

            if(LoadForReason == loadForReason.ForDiscounts) return;

            // Forwards to the overload that binds the live, unfiltered collection.
            loadForm(true);
        }
        public void loadForm(bool b)
        {
            // Any exception from connecting, reloading or binding is shown as a message box and
            // not rethrown, so callers carry on with whatever data was bound before.
            try
            {
                // Removing the handler before adding it means repeated loadForm calls leave
                // exactly one subscription. Without the removal, each reload would add another
                // handler and a single Print click would print several times.
                layoutControlGroup2.CustomButtonClick -= layoutControlGroup2_CustomButtonClick;
                layoutControlGroup2.CustomButtonClick += layoutControlGroup2_CustomButtonClick;
                // The null-coalescing assignments keep the same unit of work and collection across
                // calls, so the grid stays bound to one object.
                uow ??= globaleWerte.Instance().dbConnect.GetNewUnitOfWork();
                allCents ??= new XPCollection<centralGeneratedDocuments>();

                // These are the property paths the collection exposes for binding. The grid
                // columns use the RefTotblTeilnehmerGD.* paths, so a path removed here leaves its
                // column without data.
                allCents.DisplayableProperties = "centralStorageID;doc;docExt;topic;DocName;docDate;Creator;RefTotblTeilnehmerGD.DisplayName;RefTotblTeilnehmerGD.Participant;RefTotblTeilnehmerGD.internerMitarbeiter;RefTotblTeilnehmerGD.GroupIndex;RefTotblTeilnehmerGD.Multiplikator;RefTotblTeilnehmerGD.MultiplikatorBeschreibung;RefTotblTeilnehmerGD.TNID";
                // Reload fetches the records from the database again, so rows saved or deleted
                // since the last load show up. Any Criteria set earlier by the other overload
                // still applies here, because nothing clears it.
                allCents.Reload();

                // Binds the live collection itself, so later Reload calls on allCents reach the
                // grid.
                dGVFiles.DataSource = allCents;
                refreshAnsichtenBar();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// Loads the Form according to the specified reason.
        /// </summary>
        /// <param name="reason"></param>
        public void loadForm(loadForReason reason)
        {
            // Unlike loadForm(bool), this overload has no try/catch and does not attach the header
            // button handler.
            uow ??= globaleWerte.Instance().dbConnect.GetNewUnitOfWork();
            allCents ??= new XPCollection<centralGeneratedDocuments>();

            allCents.DisplayableProperties = "centralStorageID;doc;docExt;topic;DocName;docDate;Creator;RefTotblTeilnehmerGD.DisplayName;RefTotblTeilnehmerGD.Participant;RefTotblTeilnehmerGD.internerMitarbeiter;RefTotblTeilnehmerGD.GroupIndex;RefTotblTeilnehmerGD.Multiplikator;RefTotblTeilnehmerGD.MultiplikatorBeschreibung;RefTotblTeilnehmerGD.TNID";

            // Collects every ResolvedDocumentID. Documents whose ID is in this list are left out
            // of the grid below.
            var query = new XPQuery<centralGeneratedDocumentsResolved>(uow);
            var documentIDsToUmhangen = query.Select(x => x.ResolvedDocumentID).ToList();

            // The criterion narrows the server fetch and stays set on allCents, so later Reload
            // calls, including those in createNewDocumentsinDB, fetch with it too.
            allCents.Criteria = Parse("[DocumentType]=8L");
            allCents.Reload();

            // Binds a List snapshot rather than the collection. Only QHDocument rows not found
            // among the resolved IDs remain, and later changes to allCents reach the grid only
            // after a rebind.
            dGVFiles.DataSource = allCents.Where(x => x.DocumentType == centralGeneratedDocuments.documentType.QHDocument && !documentIDsToUmhangen.Contains(x.centralStorageID)).ToList();
            refreshAnsichtenBar();

            // Index 1 of layoutControlGroup2's header buttons is the one tagged "Rabatte". The
            // Normal reason hides it, and no shown code makes it visible again.
            if (reason == loadForReason.Normal) { layoutControlGroup2.CustomHeaderButtons[1].Properties.Visible = false; }
        }

        /// <summary>
        /// Paints group rows of the relationship column with a gradient background, its own expand
        /// image and a caption looked up from the participant. For a participant with GroupIndex 0
        /// the caption is "ohne Beziehung". With Reference 0 it is the participant's own
        /// DisplayName. Otherwise it is the DisplayName of the participant whose ID equals
        /// GroupIndex.
        /// </summary>
        private void gridFiles_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;
            GridGroupRowInfo info = e.Info as GridGroupRowInfo;
            // Group rows for any other column return here with e.Handled still false, so the grid
            // draws them itself.
            if (info.Column.FieldName != "RefTotblTeilnehmerGD.GroupIndex") return;
            Rectangle rowBounds = info.DataBounds;
            Rectangle pmBounds = info.ButtonBounds;
            Rectangle textBounds = e.Bounds;
            // The caption starts 4 px to the right of the expand button.
            textBounds.X = pmBounds.Right + 4;
            // A horizontal LemonChiffon-to-Tan gradient across the row's data bounds, used unless
            // the row has focus.
            Brush brush = e.Cache.GetGradientBrush(rowBounds, Color.LemonChiffon, Color.Tan, LinearGradientMode.Horizontal);
            // Default Colors
            Brush gradientBrush = Brushes.LemonChiffon;
            Brush fontBrush = Brushes.Black;
            Brush backgroundBrush = Brushes.White;
            // The focused group row is filled dark blue and gets white text. The 1 px shadow text
            // is then dark blue as well, so it blends into the fill.
            if (e.RowHandle == view.FocusedRowHandle)
            {
                // Focused Row Colors
                brush = backgroundBrush = Brushes.DarkBlue;
                fontBrush = Brushes.White;
            }
            // Fill the gradient for the group row.
            e.Cache.FillRectangle(brush, rowBounds);
            // Draw the plus / minus sign.
            e.Cache.DrawImageUnscaled(imageCollection1.Images[view.GetRowExpanded(e.RowHandle) ? 1 : 0], pmBounds);
            // Draw the text.
            string text = string.Empty;
            // Takes the first data row inside the group. Its participant stands for the whole
            // group, because the grid groups by that participant's GroupIndex display text.
            centralGeneratedDocuments dataE = (centralGeneratedDocuments)view.GetRow(view.GetDataRowHandleByGroupRowHandle(e.RowHandle));
            // Rows without a participant leave here after the background and button are painted,
            // but before e.Handled is set.
            if (dataE.RefTotblTeilnehmerGD == null) return;

            // One database lookup through uow for each group row painted, plus a second one when
            // the group points to another participant.
            tblTeilnehmer t = dbLookUp.getTeilnehmerByID(dataE.RefTotblTeilnehmerGD.TNID, uow);
            if (t is not null)
            {
                if (t.GroupIndex == 0) text = "ohne Beziehung";
                else
                {
                    if (t.Reference == 0) text = t.DisplayName;
                    else
                    {
                        tblTeilnehmer trh = dbLookUp.getTeilnehmerByID(t.GroupIndex, uow);
                        if (trh is not null)
                        {
                            text = trh.DisplayName;
                        }
                    }
                }
            }
            // The caption is drawn twice: first shifted 1 px right and down in the background
            // brush as a shadow, then in place in the font brush.
            e.Appearance.DrawString(e.Cache, text, new Rectangle(textBounds.X + 1, textBounds.Y + 1, textBounds.Width, textBounds.Height), backgroundBrush);
            e.Appearance.DrawString(e.Cache, text, textBounds, fontBrush);
            e.Handled = true;
        }

        // We don't want the row to collapse if user click on it. The expanding / collapsing 
        // can be done using the +/- button only
        private void gridFiles_GroupRowCollapsing(object sender, RowAllowEventArgs e)
        {
            e.Allow = false;
        }
        // Upon loading the grouping in GridView1, expand all the groups
        private void gridFiles_EndGrouping(object sender, EventArgs e)
        { (sender as GridView).ExpandAllGroups(); }

        /// <summary>
        /// Opens the focused record. Email records go to the Word editor, SMS records to a
        /// read-only memo dialog, and PDF, image, Excel and Word/RTF records to new tabs. Any other
        /// extension is handed to the operating system.
        /// </summary>
        private void gridFiles_DoubleClick(object sender, EventArgs e)
        {
            string myPDF = string.Empty;
            globaleWerteTextEditor gwTE = globaleWerteTextEditor.Instance();

            centralGeneratedDocuments dataE = null;
            cent = (centralGeneratedDocuments)gridFiles.GetRow(gridFiles.FocusedRowHandle);
            if (cent == null) return;
            // Reloads the record's fields from the database so the extension and participant link
            // are current before the switch.
            XpoDefault.Session.Reload(cent);

            // A tab's Tag holds the record ID it shows. If the record is already open in a tab,
            // the double click does nothing and no duplicate tab is created.
            foreach (BaseDocument bdi in documentManagerDetailsWrapper1.tabbedView1.Documents)
            {
                if (bdi == null || bdi.Tag.Equals(cent.centralStorageID))
                {
                    return;
                }
            }
            // The extension is lowercased first, so matching ignores case; ".PDF" and ".pdf" both
            // reach the PDF case.
            switch (cent.docExt.ToLower())
            {
                case ".email":
                    // Emails without a participant are ignored. Otherwise every text-editor global
                    // is reset, the participant list is set to this one participant, and the
                    // editor is opened with the record's ID.
                    if (cent.RefTotblTeilnehmerGD == null) return;

                    gwTE.CashRecord = null;
                    gwTE.ladeDokumentenID = false;
                    gwTE.CashTermineIDListe.Clear();
                    gwTE.docIDZumLaden = 0;
                    gwTE.formCaller = globaleWerteTextEditor.FormCaller.FileManager;
                    gwTE.guidKurs = Guid.Empty;
                    gwTE.interneKommunikationAbbruch = false;
                    gwTE.MainTimelineRecord = null;
                    gwTE.nutzeCashRecord = false;
                    gwTE.nutzeTarifRecord = false;
                    gwTE.TarifRecord = null;
                    gwTE.teilnehmerIDListe.Clear();
                    gwTE.teilnehmerIDListe.Add(cent.RefTotblTeilnehmerGD.TNID);
                    gwTE.TeilnehmerRecord = cent.RefTotblTeilnehmerGD;

                    K3.Word.K3WordEdit.Instance().loadFormForAdressbookMitDokument(cent.centralStorageID);
                    if (!splashScreenManager1.IsSplashFormVisible)
                        splashScreenManager1.ShowWaitForm();
                    splashScreenManager1.SetWaitFormDescription(TLS_Editorladen);

                    splashScreenManager1.CloseWaitForm();
                    break;
                case ".sms":
                    // Shows the message text with its date and creator in a disabled memo form.
                    // The form is disposed once the dialog closes.
                    using (var form = new K3.helperForms.frmMemoTextEdit())
                    {
                        dataE = dbLookUp.getCentralGeneratedDocsByID(cent.centralStorageID);
                        form.enableForm = false;
                        form.loadForm(dataE.RtfText + " vom: " + dataE.docDate.ToString() + " von: " + dataE.Creator);
                        form.ShowDialog(this);
                    }
                    break;
                case ".pdf":
                case ".PDF":
                    try
                    {
                        dataE = dbLookUp.getCentralGeneratedDocsByID(cent.centralStorageID);
                        // The viewer is built from the record's memory stream. The caption and ID
                        // Tag are set on the last document right after AddDocument, and the
                        // duplicate check above relies on that Tag.
                        var newUcControl = new ucPdfViewer(dataE.GetMemoryStream());
                        documentManagerDetailsWrapper1.tabbedView1.AddDocument(newUcControl);
                        documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Caption = dataE.DocName;
                        documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Tag = dataE.centralStorageID;
                        documentManagerDetailsWrapper1.tabbedView1.ActivateDocument(newUcControl);
                    }
                    catch
                    {
                        try
                        {
                            // Fallback when the tab viewer cannot be built: the record is shown in
                            // a modal PDF form. Only if that also fails does the install hint
                            // appear.
                            using (frmPDFViewer form = new frmPDFViewer(myPDF, dataE, false))
                            {
                                form.ShowDialog(this);
                            }
                        }
                        catch
                        {
                            XtraMessageBox.Show(this, TLS_Programminstallieren);
                        }
                    }
                    break;
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".bmp":
                case ".tif":
                case ".tiff":
                    try
                    {
                        dataE = dbLookUp.getCentralGeneratedDocsByID(cent.centralStorageID);
                        // Image records are passed whole to the picture control. Any failure ends
                        // in the install hint, not in an exception.
                        var newUcControl = new ucPictureEdit(dataE);
                        documentManagerDetailsWrapper1.tabbedView1.AddDocument(newUcControl);
                        documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Caption = dataE.DocName;
                        documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Tag = dataE.centralStorageID;
                        documentManagerDetailsWrapper1.tabbedView1.ActivateDocument(newUcControl);
                        if (!globaleWerte.Instance().tempSavedFiles.Contains(myPDF))
                            globaleWerte.Instance().tempSavedFiles.Add(myPDF);
                    }
                    catch
                    {
                        XtraMessageBox.Show(this, TLS_Programminstallieren);
                        break;
                    }
                    break;
                case ".xls":
                case ".xlsx":
                    try
                    {
                        dataE = dbLookUp.getCentralGeneratedDocsByID(cent.centralStorageID);
                        // Excel records open in a spreadsheet tab built from the record's memory
                        // stream.
                        var newUcControl = new ucExcelSpreadsheet(dataE.GetMemoryStream());
                        documentManagerDetailsWrapper1.tabbedView1.AddDocument(newUcControl);
                        documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Caption = dataE.DocName;
                        documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Tag = dataE.centralStorageID;
                        documentManagerDetailsWrapper1.tabbedView1.ActivateDocument(newUcControl);
                    }
                    catch
                    {
                        XtraMessageBox.Show(this, TLS_Programminstallieren);
                    }
                    break;
                case ".rtf":
                case ".doc":
                case ".docx":
                    // Word and RTF records open in a rich-edit tab. This case has no try/catch, so
                    // a load failure propagates out of the double-click handler.
                    dataE = dbLookUp.getCentralGeneratedDocsByID(cent.centralStorageID);
                    var richEditControl = new ucRichEditControl(dataE);
                    documentManagerDetailsWrapper1.tabbedView1.AddDocument(richEditControl);
                    documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Caption = dataE.DocName;
                    documentManagerDetailsWrapper1.tabbedView1.Documents.Last().Tag = dataE.centralStorageID;
                    documentManagerDetailsWrapper1.tabbedView1.ActivateDocument(richEditControl);
                    break;
                default:
                    // Any other extension is opened with the program the system associates with
                    // the path returned by GetFilePath.
                    dataE = dbLookUp.getCentralGeneratedDocsByID(cent.centralStorageID);
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    proc.StartInfo.FileName = dataE.GetFilePath();
                    // Mono's shell execute hands no file to the desktop's program: xdg-open does that there.
                    if (Environment.OSVersion.Platform == PlatformID.Unix) proc.StartInfo = new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + proc.StartInfo.FileName + "\"");
                    proc.Start();
                    break;
            }
        }

        /// <summary>
        /// Implement delete operation for base document.
        /// </summary>
        private void deleteDoc()
        {
            // Acts on the focused row only, not the checkbox selection, and asks before deleting.
            // The context-menu delete works on all selected rows instead.
            centralGeneratedDocuments gd = (centralGeneratedDocuments)this.gridFiles.GetRow(this.gridFiles.FocusedRowHandle);
            if (gd == null) return;

            if (XtraMessageBox.Show(this, TLS_Dokumentloeschen, TranslationStrings.TLS_MessageBoxTitleQ, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                gd.Delete();
                uow.CommitChanges();
            }
        }

        private void refreshAnsichtenBar()
        {
        }
        private void FileManager_VisibleChanged(object sender, EventArgs e) { }

        private void lblAnsichtenLaden_Click(object sender, EventArgs e) { }

        /// <summary>
        /// Names already placed in the views popup. A saved view whose name is already present gets
        /// no second menu entry.
        /// </summary>
        Dictionary<string, string> listedViewNames = new Dictionary<string, string>();

        /// <summary>
        /// Rebuilds the views popup from stored records with the .FMAnsichten extension. Each
        /// entry's name is the DocName with the extension removed, so "Kunden.FMAnsichten" becomes
        /// "Kunden". Clearing the popup and the bar manager's items first keeps entries from piling
        /// up each time LoadView is clicked.
        /// </summary>
        private void InitializePopupMenu()
        {
            popupMenu1.ItemLinks.Clear();
            barManager1.Items.Clear();
            savedViews ??= new XPCollection<centralStorageEngine>();
            savedViews.Criteria = Parse("docExt like '.FMAnsichten'");
            // Load is used on first use and Reload afterwards, so views saved since the popup last
            // opened are included.
            if (savedViews.IsLoaded)
                savedViews.Reload();
            else
                savedViews.Load();
            listedViewNames.Clear();
            foreach (centralStorageEngine c in savedViews)
            {
                string ansichtsName = c.DocName.Replace(c.docExt, "");
                BarButtonItem preview = new BarButtonItem();
                preview.Name = ansichtsName;
                preview.Tag = ansichtsName;
                preview.Caption = ansichtsName;
                // The click handler is attached before the duplicate check, but a duplicate button
                // is never added to the manager or the menu.
                preview.ItemClick += preview_ItemClick1;
                if (!listedViewNames.ContainsKey(ansichtsName))
                {
                    listedViewNames.Add(ansichtsName, ansichtsName);
                    barManager1.Items.Add(preview);
                    popupMenu1.ItemLinks.Add(preview);
                }
            }
        }

        /// <summary>
        /// Filled by InitializePopupMenu and read by preview_ItemClick1. A menu click therefore
        /// sees the records as they were when the popup was last built.
        /// </summary>
        XPCollection<centralStorageEngine> savedViews;

        /// <summary>
        /// Restores a saved grid layout by matching names again over savedViews. Every record whose
        /// stripped name matches is applied in turn, so if two stored views are both named
        /// "Kunden", the later one's layout is what remains. The stored bytes are read directly as
        /// a layout stream, without the decompression used for documents.
        /// </summary>
        private void preview_ItemClick1(object sender, ItemClickEventArgs e)
        {
            string docName = e.Item.Tag.ToString();
            this.Cursor = Cursors.WaitCursor;
            foreach (centralStorageEngine c in savedViews)
            {
                if (c.DocName.Replace(c.docExt, "") == docName)
                {
                    using (var ms = new MemoryStream(c.doc))
                    {
                        gridFiles.RestoreLayoutFromStream(ms);
                        ms.Close();
                        ms.Dispose();
                    }
                }
            }
            this.Cursor = Cursors.Default;
        }

        private void lblAnsichtSpeichern_Click(object sender, EventArgs e) { }

        /// <summary>
        /// Writes the whole stream to a new file, starting from position 0. An empty stream returns
        /// at once and no file is created. The int cast of the length limits the buffer to 2 GB.
        /// </summary>
        public void SaveStreamToFile(string fileFullPath, Stream stream)
        {
            if (stream.Length == 0) return;

            // Create a FileStream object to write a stream to a file
            using (FileStream fileStream = System.IO.File.Create(fileFullPath, (int)stream.Length))
            {
                // Fill the bytes[] array with the stream data
                byte[] bytesInStream = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(bytesInStream, 0, bytesInStream.Length);

                // Use FileStream object to write to the specified file
                fileStream.Write(bytesInStream, 0, bytesInStream.Length);
            }
        }

        private void auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem_Click(object sender, EventArgs e) // conversion
        {
            // Collects the distinct selected records and their IDs, then loads them again by ID
            // through the default session.
            int[] selectedRows = gridFiles.GetSelectedRows();
            List<centralGeneratedDocuments> dataEntries = new List<centralGeneratedDocuments>();
            List<int> docIDs = new List<int>();
            for (int i = 0; i < selectedRows.Length; i++)
            {
                centralGeneratedDocuments dataE = (centralGeneratedDocuments)(gridFiles.GetRow(selectedRows[i]));
                if (!dataEntries.Contains(dataE))
                {
                    dataEntries.Add(dataE);
                    docIDs.Add(dataE.centralStorageID);
                }
            }

            var query = new XPQuery<centralGeneratedDocuments>(XpoDefault.Session);
            var q = query.Where(c => docIDs.Contains(c.centralStorageID));

            // The wait form is shown only if it is not already visible, and it is closed at the
            // end under the same check.
            if (!splashScreenManager1.IsSplashFormVisible) splashScreenManager1.ShowWaitForm();

            foreach (centralGeneratedDocuments dataE in q)
            {
                // Only rows with a .docx extension are converted; every other selected row is
                // skipped.
                if (dataE.docExt.ToLower() == ".docx")
                {
                    using (var rtf = new RichEditDocumentServer())
                    {
                        var tmpE = q.Where(c => c.centralStorageID == dataE.centralStorageID).FirstOrDefault();
                        splashScreenManager1.SetWaitFormDescription(TLS_VerarbeitendesDokuments + tmpE.RefTotblTeilnehmerGD?.DisplayName + " - " + tmpE.DocName);
                        // The stored doc bytes are compressed. After Decompress they are
                        // deserialized, using the binder, into the MemoryStream that holds the
                        // original file. The export below reads records the same way.
                        IFormatter formatter = new BinaryFormatter { Binder = streamHelper.StoredStreamBinder };

                        using (MemoryStream ms = new MemoryStream(tmpE.doc))
                        {
                            using (MemoryStream memoryStreamImport = (MemoryStream)formatter.Deserialize(new MemoryStream(streamHelper.Decompress(ms))))
                            {
                                string sourceDoc = Path.Combine(Path.Combine(streamHelper.AssemblyDirectory, "documents"), tmpE.DocName);
                                streamHelper.ConvertMemoryStreamToFileStream(memoryStreamImport, sourceDoc);
                                memoryStreamImport.Position = 0;
                                rtf.LoadDocument(memoryStreamImport, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                                File.Delete(sourceDoc);

                                // The PDF is named after the source with its extension swapped:
                                // "Angebot.docx" becomes "Angebot.pdf" in the documents folder.
                                string outputpath = Path.Combine(Path.Combine(streamHelper.AssemblyDirectory, "documents"), tmpE.DocName.Replace(tmpE.docExt, ".pdf"));
                                MemoryStream pdfStream = new MemoryStream();
                                memoryStreamImport.Position = 0;
                                rtf.ExportToPdf(pdfStream);
                                pdfStream.Position = 0;
                                SaveStreamToFile(outputpath, pdfStream);

                                // The PDF is saved as a new record read back from the written
                                // file. It keeps the source's participant, carries today's date
                                // and the logged-in user, and is linked to the source through
                                // isAttachment and isAttachedToDocId.
                                centralGeneratedDocuments ngd = new centralGeneratedDocuments();
                                var fi = new FileInfo(outputpath);
                                pdfStream.Close();
                                pdfStream.Dispose();
                                ngd.topic = fi.Name;
                                ngd.DocName = fi.Name;
                                ngd.docExt = fi.Extension;
                                using (MemoryStream m = streamHelper.CreateMemoryStream(outputpath))
                                {
                                    ngd.doc = streamHelper.convertToCompressedByte(m);
                                    m.Close();
                                    m.Dispose();
                                }

                                ngd.RefTotblTeilnehmerGD = tmpE.RefTotblTeilnehmerGD;

                                ngd.docDate = DateTime.Today;
                                ngd.Creator = Datenbank.Login.frm_login.Instance().User;
                                ngd.isAttachment = true;
                                ngd.isAttachedToDocId = tmpE.centralStorageID;
                                ngd.Save();
                                memoryStreamImport.Close();
                                memoryStreamImport.Dispose();
                            }
                            ms.Close();
                            ms.Dispose();
                        }
                    }
                }
            }

            dGVFiles.RefreshDataSource();
            if (this.splashScreenManager1.IsSplashFormVisible) splashScreenManager1.CloseWaitForm();
        }

        /// <summary>
        /// Asks for a target folder and returns without doing anything if the dialog is cancelled
        /// or the path is blank. Each selected record is then decoded and written under its DocName
        /// into that folder.
        /// </summary>
        private void auswahlExportierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string savingPath = null;
            using (XtraFolderBrowserDialog dlg = new XtraFolderBrowserDialog())
            {
                DialogResult result = dlg.ShowDialog();
                if ((result == DialogResult.OK) && (!String.IsNullOrWhiteSpace(dlg.SelectedPath)))
                {
                    savingPath = dlg.SelectedPath;
                }
                else return;
            }

            int[] selectedRows = gridFiles.GetSelectedRows();
            for (int i = 0; i < selectedRows.Length; i++)
            {

                IFormatter formatter = new BinaryFormatter { Binder = streamHelper.StoredStreamBinder };
                centralGeneratedDocuments dataE = (centralGeneratedDocuments)(gridFiles.GetRow(selectedRows[i]));
                using (MemoryStream ms = new MemoryStream(dataE.doc))
                {
                    using (MemoryStream memoryStreamImport = (MemoryStream)formatter.Deserialize(new MemoryStream(streamHelper.Decompress(ms))))
                    {
                        string newFileName = Path.Combine(savingPath, dataE.DocName);
                        streamHelper.ConvertMemoryStreamToFileStream(memoryStreamImport, newFileName);
                        memoryStreamImport.Close();
                        memoryStreamImport.Dispose();
                    }
                    ms.Close();
                    ms.Dispose();
                }
            }
        }

        /// <summary>
        /// The Print header button prints whatever control the active tab holds. With no active tab
        /// the switch matches nothing. For Excel tabs only a notice is shown. Clicks on any other
        /// header button of this group do nothing here.
        /// </summary>
        private void layoutControlGroup2_CustomButtonClick(object sender, BaseButtonEventArgs e)
        {
            if (e.Button.Properties.Tag == "Print")
            {
                var activeControl = documentManagerDetailsWrapper1.tabbedView1.ActiveDocument?.Control;
                switch (activeControl)
                {
                    case ucPictureEdit uc:
                        uc.PrintNow();
                        break;
                    case ucPdfViewer uc:
                        uc.PrintNow();
                        break;
                    case ucRichEditControl uc:
                        uc.PrintNow();
                        break;
                    case ucExcelSpreadsheet uc:
                        XtraMessageBox.Show("Aufgrund häufiger Skalierungsprobleme werden Excel Tabellen nicht automatisch gedruckt. Nutzen Sie hierfür bitte den K3 ExcelViewer.");
                        break;
                }
                return;
            }
        }
       
        /// <summary>
        /// Dispatches the file-list header buttons by the tag strings set in the designer.
        /// </summary>
        private void layoutControlGroup3_CustomButtonClick(object sender, BaseButtonEventArgs e)
        {
            switch (e.Button.Properties.Tag)
            {
                case "AddFile":
                    List<FileInfo> allFiles = new List<FileInfo>();
                    var openFileDialog = new XtraOpenFileDialog();
                    openFileDialog.Multiselect = true;
                    openFileDialog.Filter = "Alle Dateitypen anzeigen|*.*| Alle unterstützten Dateitypen anzeigen|*.PDF; *.DOCX; *.DOC; *.RTF; *.XLS; *.XLSX; *.Tif; *.Tiff; *.PNG; *.BMP; *.JPG; *.JPEG; *.DOT; *.DOTX; *.EMF; *.WMF ; *.PPTX ; *.PPT";
                    // A cancelled dialog leaves allFiles empty. createNewDocumentsinDB still runs,
                    // saves nothing, and in ForDiscounts mode still reloads the list.
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        var fileNames = openFileDialog.FileNames;
                        for (int i = 0; i < fileNames.Length; i++)
                        {
                            String file_name = fileNames[i];
                            FileInfo f = new FileInfo(file_name);
                            allFiles.Add(f);
                        }
                    }
                    createNewDocumentsinDB(allFiles);
                    break;
                case "AddFolder":
                    allFiles = new List<FileInfo>();
                    var folderDialog = new XtraFolderBrowserDialog();
                    DialogResult result = folderDialog.ShowDialog();
                    if ((result == DialogResult.OK) && (!String.IsNullOrWhiteSpace(folderDialog.SelectedPath)))
                    {
                        DirectoryInfo directory = new DirectoryInfo(folderDialog.SelectedPath);
                        // Walks every subdirectory. Files with extensions that are not allowed are
                        // dropped later, in createNewDocumentsinDB.
                        allFiles.AddRange(directory.GetFiles("*", System.IO.SearchOption.AllDirectories));
                    }

                    createNewDocumentsinDB(allFiles);
                    break;
                case "DeleteDoc":
                    deleteDoc();
                    break;
                case "LoadView":
                    InitializePopupMenu();
                    // The popup opens just below the LoadView button; its bounds are converted
                    // from layoutControl1 coordinates to screen coordinates.
                    var rect = HelperClassStreamHelper.GetButtonBounds(e.Button as DevExpress.XtraEditors.ButtonPanel.BaseButton);
                    popupMenu1.ShowPopup(layoutControl1.PointToScreen(new Point(rect.X, rect.Bottom)));
                    break;
                case "SaveView":
                    using (SaveFileDialog dlg = new SaveFileDialog())
                    {
                        dlg.InitialDirectory = Path.Combine(streamHelper.AssemblyDirectory, "xml");
                        // Cancelling ends the whole handler. The chosen file name, such as
                        // "Kunden.FMAnsichten", becomes the record's DocName and docExt, and the
                        // popup later lists it as "Kunden" if the extension is kept.
                        dlg.Filter = globaleWerte.Instance().Produktname + " DateiGridTemplate (*.FMAnsichten)|*.FMAnsichten"; // Filter files by extension
                        if (dlg.ShowDialog() == DialogResult.Cancel) return;

                        gridFiles.SaveLayoutToXml(dlg.FileName);

                        centralStorageEngine c = new centralStorageEngine();
                        FileInfo fi = new FileInfo(dlg.FileName);
                        c.topic = fi.Name;
                        c.DocName = fi.Name;
                        c.docExt = fi.Extension;
                        // The stored bytes come from the grid directly, not from the XML file just
                        // written, and that file is deleted after the save.
                        c.doc = HelperClassStreamHelper.GetBuffer(this.gridFiles);
                        c.Save();
                        fi.Delete();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves each file with an allowed extension as a new QHDocument record, with compressed
        /// content, today's date and the logged-in user. Null input returns at once. allCents must
        /// already exist, because it is reloaded and rebound after every saved file.
        /// </summary>
        public void createNewDocumentsinDB(List<System.IO.FileInfo> fileinfos)
        {
            if (fileinfos == null) return;
            List<string> allowedFiletypes = new List<string>();
            // The allowed extensions are the global list plus any configured in the properties.
            // The lowercased file extension must appear in this combined list as it stands, so
            // "Scan.PDF" is checked as ".pdf".
            allowedFiletypes.AddRange(globaleWerte.Instance().vergleichsListeDateitypen);
            if (!String.IsNullOrEmpty(publicProperties.Instance().PropertiesClass.DateitypenListe))
            {
                allowedFiletypes.AddRange(Helpers.convertToList(publicProperties.Instance().PropertiesClass.DateitypenListe));
            }

            foreach (System.IO.FileInfo f in fileinfos)
            {
                if (!allowedFiletypes.Contains(f.Extension.ToLower())) continue;
                centralGeneratedDocuments tmp = new centralGeneratedDocuments();

                using (MemoryStream m = streamHelper.CreateMemoryStream(f.FullName))
                {
                    tmp.doc = streamHelper.convertToCompressedByte(m);
                    m.Close();
                    m.Dispose();
                }
                tmp.DocName = f.Name;
                tmp.docExt = f.Extension;
                tmp.DocumentType = centralGeneratedDocuments.documentType.QHDocument;
                tmp.docDate = DateTime.Today;
                tmp.Creator = Datenbank.Login.frm_login.Instance().User;
                tmp.Save();
                allCents.Reload();
                // Clearing DataSource and assigning it again forces the grid to rebind to the
                // reloaded collection. BeginUpdate and EndUpdate hold off repainting in between.
                dGVFiles.BeginUpdate();
                dGVFiles.DataSource = null;
                dGVFiles.DataSource = allCents;
                dGVFiles.RefreshDataSource();
                dGVFiles.EndUpdate();
            }
            // In discount mode the list is switched back to the filtered snapshot, replacing the
            // unfiltered binding made inside the loop.
            if (LoadForReason == loadForReason.ForDiscounts) loadForm(LoadForReason);
        }
        private void gridFiles_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DataObject data = new DataObject(DataFormats.FileDrop);
            }
        }

        private void dGVFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; any other dragged data keeps the default
            // effect, and dropping it is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;

            }
        }

        private void dGVFiles_DragDrop(object sender, DragEventArgs e)
        {
            List<FileInfo> allFiles = new List<FileInfo>();
            // Each dropped path becomes one FileInfo. Dropped folders are not walked the way
            // AddFolder walks them.
            foreach (string filePath in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                FileInfo f = new FileInfo(filePath);
                allFiles.Add(f);
            }

            createNewDocumentsinDB(allFiles);
        }

        private void FileManager_Load(object sender, EventArgs e)
        {
            // If the control is hidden when Load fires, nothing is loaded here, and the owner must
            // call loadForm itself.
            if (this.Visible)
                loadForm();
        }

        private void auswahlLöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks once for the whole selection. Only an explicit No cancels the delete.
            if (XtraMessageBox.Show(this, "LÖSCHEN?", "LÖSCHEN", MessageBoxButtons.YesNo) == DialogResult.No) return;

            int[] rowsToDelete = gridFiles.GetSelectedRows();
            List<centralGeneratedDocuments> dataEntries = new List<centralGeneratedDocuments>();
            List<int> docIDs = new List<int>();
            for (int i = 0; i < rowsToDelete.Length; i++)
            {
                centralGeneratedDocuments dataE = (centralGeneratedDocuments)(gridFiles.GetRow(rowsToDelete[i]));
                if (!dataEntries.Contains(dataE))
                {
                    dataEntries.Add(dataE);
                    docIDs.Add(dataE.centralStorageID);
                }
            }

            var tarifQuery = new XPQuery<tblTarifeTeilnehmer>(DevExpress.Xpo.XpoDefault.Session);
            var query = new XPQuery<centralGeneratedDocuments>(DevExpress.Xpo.XpoDefault.Session);
            var q = query.Where(c => docIDs.Contains(c.centralStorageID));
            // Before the documents are deleted, the first tariff record pointing at each one as
            // its certificate has the link cleared and its generated flag reset. Only that first
            // match per document is changed.
            foreach (var doc in q)
            {
                var docID = doc.centralStorageID;
                var tarif = tarifQuery.Where(c => c.CertificateDocID == docID).FirstOrDefault();
                if (tarif != null)
                {
                    tarif.CertificateDocID = 0;
                    tarif.CertificateGenerated = false;
                    tarif.Save();
                }
            }

            // The query is materialized into a list, and the whole list is deleted through the
            // default session.
            var toDelete = q.ToList();
            DevExpress.Xpo.XpoDefault.Session.Delete(toDelete);
        }
    }
}
