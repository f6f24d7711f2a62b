namespace K3FileManager
{
    partial class FileManager
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileManager));
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions2 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions3 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions4 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions5 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions6 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions7 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            this.imageCollection3 = new DevExpress.Utils.ImageCollection(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.dGVFiles = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auswahlExportierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auswahlLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDocName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.coldocExt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coldocDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colCreator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKundenname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKundenBeziehung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIntern = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colKunde = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colMultiplikator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colMultiplikatorText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDateien = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageCollection2 = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::K3Datei.WaitForm1), true, true, typeof(System.Windows.Forms.UserControl));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.documentManagerDetailsWrapper1 = new DocumentManagerDetailsWrapper();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGVFiles)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDateien)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            this.SuspendLayout();
            // 
            // imageCollection3
            // 
            this.imageCollection3.ImageSize = new System.Drawing.Size(22, 22);
            this.imageCollection3.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection3.ImageStream")));
            this.imageCollection3.Images.SetKeyName(0, "ticket1-24.png");
            this.imageCollection3.Images.SetKeyName(1, "lessons24.png");
            this.imageCollection3.Images.SetKeyName(2, "printer-blue24.png");
            this.imageCollection3.Images.SetKeyName(3, "printer-green24.png");
            this.imageCollection3.Images.SetKeyName(4, "printer-orange24.png");
            this.imageCollection3.Images.SetKeyName(5, "addressbook24.png");
            this.imageCollection3.Images.SetKeyName(6, "shopping-cart-insert24.png");
            this.imageCollection3.Images.SetKeyName(7, "create-ticket24.png");
            this.imageCollection3.Images.SetKeyName(8, "my-tickets24.png");
            this.imageCollection3.Images.SetKeyName(9, "checklist24.png");
            this.imageCollection3.Images.SetKeyName(10, "addressbook-add24.png");
            this.imageCollection3.Images.SetKeyName(11, "order24.png");
            this.imageCollection3.Images.SetKeyName(12, "navigate-right24.png");
            this.imageCollection3.Images.SetKeyName(13, "wheel24.png");
            this.imageCollection3.Images.SetKeyName(14, "shopping-cart-remove24.png");
            this.imageCollection3.Images.SetKeyName(15, "mail_forward.png");
            this.imageCollection3.Images.SetKeyName(16, "mail_new3.png");
            this.imageCollection3.Images.SetKeyName(17, "add_user.png");
            this.imageCollection3.Images.SetKeyName(18, "folder.png");
            this.imageCollection3.Images.SetKeyName(19, "view_remove.png");
            this.imageCollection3.Images.SetKeyName(20, "filter.png");
            this.imageCollection3.Images.SetKeyName(21, "Form.png");
            this.imageCollection3.Images.SetKeyName(22, "edit.png");
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.dGVFiles);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(536, 550);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // dGVFiles
            // 
            this.dGVFiles.AllowDrop = true;
            this.dGVFiles.ContextMenuStrip = this.contextMenuStrip1;
            this.dGVFiles.Location = new System.Drawing.Point(24, 65);
            this.dGVFiles.MainView = this.gridFiles;
            this.dGVFiles.Name = "dGVFiles";
            this.dGVFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemDateEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemCheckEdit3,
            this.repositoryItemMemoEdit1});
            this.dGVFiles.Size = new System.Drawing.Size(488, 461);
            this.dGVFiles.TabIndex = 4;
            this.dGVFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridFiles});
            this.dGVFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.dGVFiles_DragDrop);
            this.dGVFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.dGVFiles_DragEnter);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem,
            this.auswahlExportierenToolStripMenuItem,
            this.auswahlLöschenToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(379, 70);
            // 
            // auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem
            // 
            this.auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem.Name = "auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem";
            this.auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem.Size = new System.Drawing.Size(378, 22);
            this.auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem.Text = "Auswahl zu PDF konvertieren und in Datenbank speichern";
            this.auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem.Click += new System.EventHandler(this.auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem_Click);
            // 
            // auswahlExportierenToolStripMenuItem
            // 
            this.auswahlExportierenToolStripMenuItem.Name = "auswahlExportierenToolStripMenuItem";
            this.auswahlExportierenToolStripMenuItem.Size = new System.Drawing.Size(378, 22);
            this.auswahlExportierenToolStripMenuItem.Text = "Auswahl exportieren";
            this.auswahlExportierenToolStripMenuItem.Click += new System.EventHandler(this.auswahlExportierenToolStripMenuItem_Click);
            // 
            // auswahlLöschenToolStripMenuItem
            // 
            this.auswahlLöschenToolStripMenuItem.Name = "auswahlLöschenToolStripMenuItem";
            this.auswahlLöschenToolStripMenuItem.Size = new System.Drawing.Size(378, 22);
            this.auswahlLöschenToolStripMenuItem.Text = "Auswahl löschen";
            this.auswahlLöschenToolStripMenuItem.Click += new System.EventHandler(this.auswahlLöschenToolStripMenuItem_Click);
            // 
            // gridFiles
            // 
            this.gridFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDocName,
            this.coldocExt,
            this.coldocDate,
            this.colCreator,
            this.colKundenname,
            this.colKundenBeziehung,
            this.colIntern,
            this.colKunde,
            this.colMultiplikator,
            this.colMultiplikatorText,
            this.gridColumn1,
            this.gridColumn2});
            this.gridFiles.CustomizationFormBounds = new System.Drawing.Rectangle(982, 529, 216, 178);
            this.gridFiles.GridControl = this.dGVFiles;
            this.gridFiles.GroupCount = 1;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.OptionsFind.AlwaysVisible = true;
            this.gridFiles.OptionsSelection.MultiSelect = true;
            this.gridFiles.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridFiles.OptionsView.RowAutoHeight = true;
            this.gridFiles.OptionsView.ShowAutoFilterRow = true;
            this.gridFiles.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colKundenBeziehung, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridFiles.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridFiles_CustomDrawGroupRow);
            this.gridFiles.GroupRowCollapsing += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridFiles_GroupRowCollapsing);
            this.gridFiles.EndGrouping += new System.EventHandler(this.gridFiles_EndGrouping);
            this.gridFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridFiles_MouseMove);
            this.gridFiles.DoubleClick += new System.EventHandler(this.gridFiles_DoubleClick);
            // 
            // colDocName
            // 
            this.colDocName.Caption = "Dateiname";
            this.colDocName.ColumnEdit = this.repositoryItemTextEdit1;
            this.colDocName.FieldName = "DocName";
            this.colDocName.Name = "colDocName";
            this.colDocName.OptionsColumn.AllowEdit = false;
            this.colDocName.OptionsColumn.ReadOnly = true;
            this.colDocName.Visible = true;
            this.colDocName.VisibleIndex = 2;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // coldocExt
            // 
            this.coldocExt.Caption = "Dateiart";
            this.coldocExt.FieldName = "docExt";
            this.coldocExt.Name = "coldocExt";
            this.coldocExt.OptionsColumn.AllowEdit = false;
            this.coldocExt.OptionsColumn.ReadOnly = true;
            this.coldocExt.Visible = true;
            this.coldocExt.VisibleIndex = 3;
            // 
            // coldocDate
            // 
            this.coldocDate.Caption = "Datum";
            this.coldocDate.ColumnEdit = this.repositoryItemDateEdit1;
            this.coldocDate.FieldName = "docDate";
            this.coldocDate.Name = "coldocDate";
            this.coldocDate.OptionsColumn.AllowEdit = false;
            this.coldocDate.OptionsColumn.ReadOnly = true;
            this.coldocDate.Visible = true;
            this.coldocDate.VisibleIndex = 4;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.Mask.UseMaskAsDisplayFormat = true;
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // colCreator
            // 
            this.colCreator.Caption = "Verfasser";
            this.colCreator.FieldName = "Creator";
            this.colCreator.Name = "colCreator";
            this.colCreator.OptionsColumn.AllowEdit = false;
            this.colCreator.OptionsColumn.ReadOnly = true;
            this.colCreator.Visible = true;
            this.colCreator.VisibleIndex = 5;
            // 
            // colKundenname
            // 
            this.colKundenname.Caption = "Name des Kunden";
            this.colKundenname.FieldName = "RefTotblTeilnehmerGD.DisplayName";
            this.colKundenname.Name = "colKundenname";
            this.colKundenname.OptionsColumn.AllowEdit = false;
            this.colKundenname.OptionsColumn.ReadOnly = true;
            this.colKundenname.Visible = true;
            this.colKundenname.VisibleIndex = 1;
            // 
            // colKundenBeziehung
            // 
            this.colKundenBeziehung.Caption = "Beziehung";
            this.colKundenBeziehung.FieldName = "RefTotblTeilnehmerGD.GroupIndex";
            this.colKundenBeziehung.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DisplayText;
            this.colKundenBeziehung.Name = "colKundenBeziehung";
            this.colKundenBeziehung.OptionsColumn.AllowEdit = false;
            this.colKundenBeziehung.OptionsColumn.ReadOnly = true;
            this.colKundenBeziehung.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            // 
            // colIntern
            // 
            this.colIntern.Caption = "intern";
            this.colIntern.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colIntern.FieldName = "RefTotblTeilnehmerGD.internerMitarbeiter";
            this.colIntern.Name = "colIntern";
            this.colIntern.OptionsColumn.AllowEdit = false;
            this.colIntern.OptionsColumn.ReadOnly = true;
            this.colIntern.Visible = true;
            this.colIntern.VisibleIndex = 7;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "Check";
            this.repositoryItemCheckEdit1.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.repositoryItemCheckEdit1.ImageOptions.ImageIndexChecked = 24;
            this.repositoryItemCheckEdit1.ImageOptions.ImageIndexUnchecked = 23;
            this.repositoryItemCheckEdit1.ImageOptions.Images = this.imageCollection3;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // colKunde
            // 
            this.colKunde.Caption = "Kunde";
            this.colKunde.ColumnEdit = this.repositoryItemCheckEdit2;
            this.colKunde.FieldName = "RefTotblTeilnehmerGD.Participant";
            this.colKunde.Name = "colKunde";
            this.colKunde.OptionsColumn.AllowEdit = false;
            this.colKunde.OptionsColumn.ReadOnly = true;
            this.colKunde.Visible = true;
            this.colKunde.VisibleIndex = 6;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Caption = "Check";
            this.repositoryItemCheckEdit2.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.repositoryItemCheckEdit2.ImageOptions.ImageIndexChecked = 24;
            this.repositoryItemCheckEdit2.ImageOptions.ImageIndexUnchecked = 23;
            this.repositoryItemCheckEdit2.ImageOptions.Images = this.imageCollection3;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // colMultiplikator
            // 
            this.colMultiplikator.Caption = "Zusatz Charakterisitka";
            this.colMultiplikator.ColumnEdit = this.repositoryItemCheckEdit3;
            this.colMultiplikator.FieldName = "RefTotblTeilnehmerGD.Multiplikator";
            this.colMultiplikator.Name = "colMultiplikator";
            this.colMultiplikator.OptionsColumn.AllowEdit = false;
            this.colMultiplikator.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemCheckEdit3
            // 
            this.repositoryItemCheckEdit3.AutoHeight = false;
            this.repositoryItemCheckEdit3.Caption = "Check";
            this.repositoryItemCheckEdit3.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.repositoryItemCheckEdit3.ImageOptions.ImageIndexChecked = 24;
            this.repositoryItemCheckEdit3.ImageOptions.ImageIndexUnchecked = 23;
            this.repositoryItemCheckEdit3.ImageOptions.Images = this.imageCollection3;
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            // 
            // colMultiplikatorText
            // 
            this.colMultiplikatorText.Caption = "Charakteristika";
            this.colMultiplikatorText.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colMultiplikatorText.FieldName = "RefTotblTeilnehmerGD.MultiplikatorBeschreibung";
            this.colMultiplikatorText.Name = "colMultiplikatorText";
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Doc-ID";
            this.gridColumn1.FieldName = "centralStorageID";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 8;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Doc Type";
            this.gridColumn2.FieldName = "DocumentType";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 9;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(536, 550);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            buttonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("buttonImageOptions1.Image")));
            buttonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("buttonImageOptions2.Image")));
            buttonImageOptions3.Image = ((System.Drawing.Image)(resources.GetObject("buttonImageOptions3.Image")));
            toolTipItem1.Text = "Löscht das aktuelle Dokument aus der Datenbank";
            superToolTip1.Items.Add(toolTipItem1);
            buttonImageOptions4.Image = ((System.Drawing.Image)(resources.GetObject("buttonImageOptions4.Image")));
            toolTipItem2.Text = "Laden Sie Ihre gespeicherten Ansichten";
            superToolTip2.Items.Add(toolTipItem2);
            buttonImageOptions5.Image = ((System.Drawing.Image)(resources.GetObject("buttonImageOptions5.Image")));
            toolTipItem3.Text = "Speichern Sie Ihre erstellte Ansicht";
            superToolTip3.Items.Add(toolTipItem3);
            this.layoutControlGroup3.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Datei", true, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, "AddFile", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Ordner", true, buttonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, "AddFolder", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Löschen", true, buttonImageOptions3, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, superToolTip1, true, false, true, "DeleteDoc", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Ansichten", true, buttonImageOptions4, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, superToolTip2, true, false, true, "LoadView", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Ansicht speichern", true, buttonImageOptions5, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, superToolTip3, true, false, true, "SaveView", -1)});
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDateien});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(516, 530);
            this.layoutControlGroup3.Text = " ";
            this.layoutControlGroup3.CustomButtonClick += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.layoutControlGroup3_CustomButtonClick);
            // 
            // layoutControlItemDateien
            // 
            this.layoutControlItemDateien.Control = this.dGVFiles;
            this.layoutControlItemDateien.CustomizationFormText = "Dateien";
            this.layoutControlItemDateien.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDateien.Name = "layoutControlItemDateien";
            this.layoutControlItemDateien.Size = new System.Drawing.Size(492, 481);
            this.layoutControlItemDateien.Text = "Dateien";
            this.layoutControlItemDateien.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemDateien.TextSize = new System.Drawing.Size(40, 13);
            // 
            // imageCollection2
            // 
            this.imageCollection2.ImageSize = new System.Drawing.Size(24, 24);
            this.imageCollection2.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection2.ImageStream")));
            this.imageCollection2.Images.SetKeyName(0, "blue-document-pdf.png");
            this.imageCollection2.Images.SetKeyName(1, "Printer.png");
            this.imageCollection2.Images.SetKeyName(2, "Save.png");
            this.imageCollection2.Images.SetKeyName(3, "Trash.png");
            this.imageCollection2.Images.SetKeyName(4, "Tree.png");
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MainMenu = this.bar1;
            this.barManager1.MaxItemId = 2;
            // 
            // bar1
            // 
            this.bar1.BarName = "Benutzerdefiniert 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Benutzerdefiniert 2";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(910, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 574);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(910, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 550);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(910, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 550);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "navigate-right24.png");
            this.imageCollection1.Images.SetKeyName(1, "navigate-down24.png");
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.layoutControl1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.layoutControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(910, 550);
            this.splitContainerControl1.SplitterPosition = 536;
            this.splitContainerControl1.TabIndex = 7;
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.documentManagerDetailsWrapper1);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.Root;
            this.layoutControl2.Size = new System.Drawing.Size(367, 550);
            this.layoutControl2.TabIndex = 0;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // documentManagerDetailsWrapper1
            // 
            this.documentManagerDetailsWrapper1.Location = new System.Drawing.Point(24, 57);
            this.documentManagerDetailsWrapper1.Name = "documentManagerDetailsWrapper1";
            this.documentManagerDetailsWrapper1.Size = new System.Drawing.Size(319, 469);
            this.documentManagerDetailsWrapper1.TabIndex = 0;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(367, 550);
            this.Root.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            buttonImageOptions6.Image = ((System.Drawing.Image)(resources.GetObject("buttonImageOptions6.Image")));
            buttonImageOptions6.SvgImageSize = new System.Drawing.Size(16, 16);
            buttonImageOptions7.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("buttonImageOptions7.SvgImage")));
            buttonImageOptions7.SvgImageSize = new System.Drawing.Size(24, 24);
            this.layoutControlGroup2.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Drucken", true, buttonImageOptions6, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, "Print", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Rabatte buchen", true, buttonImageOptions7, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, "Rabatte", -1)});
            this.layoutControlGroup2.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(347, 530);
            this.layoutControlGroup2.Text = " ";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.documentManagerDetailsWrapper1;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(323, 473);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(180, 120);
            // 
            // FileManager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FileManager";
            this.Size = new System.Drawing.Size(910, 574);
            this.Load += new System.EventHandler(this.FileManager_Load);
            this.VisibleChanged += new System.EventHandler(this.FileManager_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGVFiles)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDateien)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl dGVFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridFiles;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDateien;
        private DevExpress.XtraGrid.Columns.GridColumn colDocName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn coldocExt;
        private DevExpress.XtraGrid.Columns.GridColumn coldocDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colCreator;
        private DevExpress.XtraGrid.Columns.GridColumn colKundenname;
        private DevExpress.XtraGrid.Columns.GridColumn colKundenBeziehung;
        private DevExpress.XtraGrid.Columns.GridColumn colIntern;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colKunde;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colMultiplikator;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraGrid.Columns.GridColumn colMultiplikatorText;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.Utils.ImageCollection imageCollection3;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.Utils.ImageCollection imageCollection2;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem auswahlZuPDFKonvertierenUndInDatenbankSpeichernToolStripMenuItem;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Windows.Forms.ToolStripMenuItem auswahlExportierenToolStripMenuItem;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        public DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        public DocumentManagerDetailsWrapper documentManagerDetailsWrapper1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private System.Windows.Forms.ToolStripMenuItem auswahlLöschenToolStripMenuItem;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
    }
}
