namespace NavSmartXLAddIn
{
    partial class EditForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditForm));
            this.pnlFooter = new DevExpress.XtraEditors.PanelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnHideInfo = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnErase = new DevExpress.XtraEditors.SimpleButton();
            this.chkAllReports = new DevExpress.XtraEditors.CheckEdit();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlReports = new DevExpress.XtraGrid.GridControl();
            this.gridViewReports = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colReportName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSheetName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReportType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbReportTypeItem = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colModelName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colColumns = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFilter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWorkbookID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPCName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastExecuteDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStoredProc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.editFormMenuShowUserModel = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemVisible = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemImgCmbBoxFilterType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemFilterValue = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.popupEditFormMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).BeginInit();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllReports.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbReportTypeItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImgCmbBoxFilterType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFilterValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupEditFormMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.Appearance.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.pnlFooter.Appearance.Options.UseBackColor = true;
            this.pnlFooter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlFooter.Controls.Add(this.btnClose);
            this.pnlFooter.Controls.Add(this.btnHideInfo);
            this.pnlFooter.Controls.Add(this.btnRefresh);
            this.pnlFooter.Controls.Add(this.btnErase);
            this.pnlFooter.Controls.Add(this.chkAllReports);
            this.pnlFooter.Controls.Add(this.btnExport);
            this.pnlFooter.Controls.Add(this.btnOk);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(12, 302);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(725, 50);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Appearance.Options.UseBackColor = true;
            this.btnClose.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnClose.Location = new System.Drawing.Point(647, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Kapat";
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHideInfo
            // 
            this.btnHideInfo.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHideInfo.Appearance.Options.UseBackColor = true;
            this.btnHideInfo.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnHideInfo.ImageOptions.Image = global::NavSmartXLAddIn.Properties.Resources._32Inactive;
            this.btnHideInfo.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnHideInfo.Location = new System.Drawing.Point(181, 5);
            this.btnHideInfo.Margin = new System.Windows.Forms.Padding(2);
            this.btnHideInfo.Name = "btnHideInfo";
            this.btnHideInfo.Size = new System.Drawing.Size(40, 40);
            this.btnHideInfo.TabIndex = 7;
            this.btnHideInfo.ToolTip = "Verileri Gizle";
            this.btnHideInfo.Click += new System.EventHandler(this.btnHideInfo_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Appearance.Options.UseBackColor = true;
            this.btnRefresh.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnRefresh.ImageOptions.Image = global::NavSmartXLAddIn.Properties.Resources._32Refresh;
            this.btnRefresh.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRefresh.Location = new System.Drawing.Point(137, 5);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(2);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(40, 40);
            this.btnRefresh.TabIndex = 6;
            this.btnRefresh.ToolTip = "Yenile";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnErase
            // 
            this.btnErase.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnErase.Appearance.Options.UseBackColor = true;
            this.btnErase.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnErase.ImageOptions.Image = global::NavSmartXLAddIn.Properties.Resources._32Delete;
            this.btnErase.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnErase.Location = new System.Drawing.Point(93, 5);
            this.btnErase.Margin = new System.Windows.Forms.Padding(2);
            this.btnErase.Name = "btnErase";
            this.btnErase.Size = new System.Drawing.Size(40, 40);
            this.btnErase.TabIndex = 5;
            this.btnErase.ToolTip = "Sil";
            this.btnErase.Click += new System.EventHandler(this.btnErase_Click);
            // 
            // chkAllReports
            // 
            this.chkAllReports.Location = new System.Drawing.Point(294, 17);
            this.chkAllReports.Name = "chkAllReports";
            this.chkAllReports.Properties.Caption = "Bütün Raporları Göster";
            this.chkAllReports.Size = new System.Drawing.Size(134, 20);
            this.chkAllReports.TabIndex = 4;
            this.chkAllReports.CheckedChanged += new System.EventHandler(this.chkAllReports_CheckedChanged);
            // 
            // btnExport
            // 
            this.btnExport.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnExport.Appearance.Options.UseBackColor = true;
            this.btnExport.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnExport.ImageOptions.Image = global::NavSmartXLAddIn.Properties.Resources._32Exp;
            this.btnExport.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnExport.Location = new System.Drawing.Point(48, 5);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(40, 40);
            this.btnExport.TabIndex = 1;
            this.btnExport.ToolTip = "Dışarı Aktar";
            this.btnExport.Visible = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnOk
            // 
            this.btnOk.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.Appearance.Options.UseBackColor = true;
            this.btnOk.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnOk.ImageOptions.Image = global::NavSmartXLAddIn.Properties.Resources._32Edit;
            this.btnOk.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnOk.Location = new System.Drawing.Point(2, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(40, 40);
            this.btnOk.TabIndex = 0;
            this.btnOk.ToolTip = "Düzenle";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gridControlReports
            // 
            this.gridControlReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlReports.Location = new System.Drawing.Point(12, 12);
            this.gridControlReports.MainView = this.gridViewReports;
            this.gridControlReports.MenuManager = this.barManager1;
            this.gridControlReports.Name = "gridControlReports";
            this.gridControlReports.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemVisible,
            this.repositoryItemImgCmbBoxFilterType,
            this.repositoryItemFilterValue,
            this.cmbReportTypeItem});
            this.gridControlReports.Size = new System.Drawing.Size(725, 290);
            this.gridControlReports.TabIndex = 0;
            this.gridControlReports.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewReports});
            // 
            // gridViewReports
            // 
            this.gridViewReports.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewReports.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReportName,
            this.colSheetName,
            this.colReportType,
            this.colModelName,
            this.colColumns,
            this.colFilter,
            this.colWorkbookID,
            this.colID,
            this.colPCName,
            this.colLastExecuteDate,
            this.colStoredProc});
            this.gridViewReports.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewReports.GridControl = this.gridControlReports;
            this.gridViewReports.Name = "gridViewReports";
            this.gridViewReports.OptionsBehavior.Editable = false;
            this.gridViewReports.OptionsView.ShowGroupPanel = false;
            this.gridViewReports.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewReports_RowStyle);
            this.gridViewReports.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewReports_PopupMenuShowing);
            this.gridViewReports.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewReports_FocusedRowChanged);
            this.gridViewReports.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridViewReports_KeyDown);
            // 
            // colReportName
            // 
            this.colReportName.Caption = "Rapor Adı";
            this.colReportName.FieldName = "REPORTNAME";
            this.colReportName.Name = "colReportName";
            this.colReportName.OptionsColumn.AllowEdit = false;
            this.colReportName.Visible = true;
            this.colReportName.VisibleIndex = 0;
            this.colReportName.Width = 78;
            // 
            // colSheetName
            // 
            this.colSheetName.Caption = "Excel Sayfası";
            this.colSheetName.FieldName = "SHEET";
            this.colSheetName.Name = "colSheetName";
            this.colSheetName.OptionsColumn.AllowEdit = false;
            this.colSheetName.Visible = true;
            this.colSheetName.VisibleIndex = 2;
            this.colSheetName.Width = 78;
            // 
            // colReportType
            // 
            this.colReportType.Caption = "Rapor Tipi";
            this.colReportType.ColumnEdit = this.cmbReportTypeItem;
            this.colReportType.FieldName = "REPORTTYPE";
            this.colReportType.Name = "colReportType";
            this.colReportType.Visible = true;
            this.colReportType.VisibleIndex = 3;
            this.colReportType.Width = 78;
            // 
            // cmbReportTypeItem
            // 
            this.cmbReportTypeItem.AutoHeight = false;
            this.cmbReportTypeItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbReportTypeItem.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Pivot", ((short)(0)), -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Pivot ve Grafik", ((short)(1)), -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tablo", ((short)(2)), -1)});
            this.cmbReportTypeItem.Name = "cmbReportTypeItem";
            // 
            // colModelName
            // 
            this.colModelName.Caption = "Model Adı";
            this.colModelName.FieldName = "MODELCAPTION";
            this.colModelName.Name = "colModelName";
            this.colModelName.OptionsColumn.AllowEdit = false;
            this.colModelName.Visible = true;
            this.colModelName.VisibleIndex = 1;
            this.colModelName.Width = 78;
            // 
            // colColumns
            // 
            this.colColumns.Caption = "Kolonlar";
            this.colColumns.FieldName = "COLUMNS";
            this.colColumns.Name = "colColumns";
            this.colColumns.OptionsColumn.AllowEdit = false;
            this.colColumns.Visible = true;
            this.colColumns.VisibleIndex = 5;
            this.colColumns.Width = 78;
            // 
            // colFilter
            // 
            this.colFilter.Caption = "Filtre";
            this.colFilter.FieldName = "FILTER";
            this.colFilter.Name = "colFilter";
            this.colFilter.OptionsColumn.AllowEdit = false;
            this.colFilter.Visible = true;
            this.colFilter.VisibleIndex = 6;
            this.colFilter.Width = 78;
            // 
            // colWorkbookID
            // 
            this.colWorkbookID.Caption = "WORKBOOKID";
            this.colWorkbookID.FieldName = "WORKBOOKID";
            this.colWorkbookID.Name = "colWorkbookID";
            // 
            // colID
            // 
            this.colID.Caption = "ID";
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // colPCName
            // 
            this.colPCName.Caption = "Terminal";
            this.colPCName.FieldName = "PCNAME";
            this.colPCName.Name = "colPCName";
            this.colPCName.Visible = true;
            this.colPCName.VisibleIndex = 8;
            this.colPCName.Width = 78;
            // 
            // colLastExecuteDate
            // 
            this.colLastExecuteDate.Caption = "Son Güncelleme";
            this.colLastExecuteDate.FieldName = "LASTEXECUTE_DATE";
            this.colLastExecuteDate.Name = "colLastExecuteDate";
            this.colLastExecuteDate.Visible = true;
            this.colLastExecuteDate.VisibleIndex = 7;
            this.colLastExecuteDate.Width = 98;
            // 
            // colStoredProc
            // 
            this.colStoredProc.Caption = "Saklı Yordam";
            this.colStoredProc.FieldName = "STOREDPROC";
            this.colStoredProc.Name = "colStoredProc";
            this.colStoredProc.Visible = true;
            this.colStoredProc.VisibleIndex = 4;
            this.colStoredProc.Width = 65;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.editFormMenuShowUserModel});
            this.barManager1.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(12, 12);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(725, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(12, 352);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(725, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(12, 12);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 340);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(737, 12);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 340);
            // 
            // editFormMenuShowUserModel
            // 
            this.editFormMenuShowUserModel.Caption = "Kullanıcı Tanımlı Model Göster";
            this.editFormMenuShowUserModel.Id = 0;
            this.editFormMenuShowUserModel.Name = "editFormMenuShowUserModel";
            this.editFormMenuShowUserModel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editFormMenuShowUserModel_ItemClick);
            // 
            // repositoryItemVisible
            // 
            this.repositoryItemVisible.AutoHeight = false;
            this.repositoryItemVisible.Caption = "Check";
            this.repositoryItemVisible.Name = "repositoryItemVisible";
            // 
            // repositoryItemImgCmbBoxFilterType
            // 
            this.repositoryItemImgCmbBoxFilterType.AutoHeight = false;
            this.repositoryItemImgCmbBoxFilterType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImgCmbBoxFilterType.DropDownRows = 13;
            this.repositoryItemImgCmbBoxFilterType.Name = "repositoryItemImgCmbBoxFilterType";
            // 
            // repositoryItemFilterValue
            // 
            this.repositoryItemFilterValue.AutoHeight = false;
            this.repositoryItemFilterValue.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right)});
            this.repositoryItemFilterValue.Name = "repositoryItemFilterValue";
            // 
            // popupEditFormMenu
            // 
            this.popupEditFormMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.editFormMenuShowUserModel)});
            this.popupEditFormMenu.Manager = this.barManager1;
            this.popupEditFormMenu.Name = "popupEditFormMenu";
            // 
            // EditForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(749, 352);
            this.Controls.Add(this.gridControlReports);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("EditForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.Name = "EditForm";
            this.Padding = new System.Windows.Forms.Padding(12, 12, 12, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rapor Listesi (Bu çalışma kitabındaki raporlar)";
            this.Load += new System.EventHandler(this.EditForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAllReports.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbReportTypeItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImgCmbBoxFilterType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFilterValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupEditFormMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.PanelControl pnlFooter;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraGrid.GridControl gridControlReports;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewReports;
        private DevExpress.XtraGrid.Columns.GridColumn colReportName;
        private DevExpress.XtraGrid.Columns.GridColumn colSheetName;
        private DevExpress.XtraGrid.Columns.GridColumn colReportType;
        private DevExpress.XtraGrid.Columns.GridColumn colModelName;
        private DevExpress.XtraGrid.Columns.GridColumn colColumns;
        private DevExpress.XtraGrid.Columns.GridColumn colFilter;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemVisible;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImgCmbBoxFilterType;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemFilterValue;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.CheckEdit chkAllReports;
        private DevExpress.XtraGrid.Columns.GridColumn colWorkbookID;
        private DevExpress.XtraEditors.SimpleButton btnErase;
        private DevExpress.XtraEditors.SimpleButton btnHideInfo;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox cmbReportTypeItem;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colPCName;
        private DevExpress.XtraGrid.Columns.GridColumn colLastExecuteDate;
        private DevExpress.XtraGrid.Columns.GridColumn colStoredProc;
        private DevExpress.XtraBars.PopupMenu popupEditFormMenu;
        private DevExpress.XtraBars.BarButtonItem editFormMenuShowUserModel;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
    }
}
