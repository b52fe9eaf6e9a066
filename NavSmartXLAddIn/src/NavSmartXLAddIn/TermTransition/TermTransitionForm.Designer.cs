namespace NavSmartXLAddIn.TermTransition
{
    partial class TermTransitionForm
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
            this.gridControlReportList = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colReportName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModelName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPCName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModelCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewModelName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemReportEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colNewModelCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSheet = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOldModelPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewReportName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModelType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAddToList = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemAddReportToList = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnFirmTransition = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlReportList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReportEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAddReportToList)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlReportList
            // 
            this.gridControlReportList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlReportList.Location = new System.Drawing.Point(12, 12);
            this.gridControlReportList.MainView = this.gridView1;
            this.gridControlReportList.Name = "gridControlReportList";
            this.gridControlReportList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemReportEdit,
            this.repositoryItemAddReportToList});
            this.gridControlReportList.Size = new System.Drawing.Size(970, 260);
            this.gridControlReportList.TabIndex = 2;
            this.gridControlReportList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReportName,
            this.colModelName,
            this.colPCName,
            this.colModelCaption,
            this.colNewModelName,
            this.colNewModelCaption,
            this.colSheet,
            this.colOldModelPath,
            this.colNewReportName,
            this.colModelType,
            this.colAddToList});
            this.gridView1.GridControl = this.gridControlReportList;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colReportName
            // 
            this.colReportName.Caption = "Rapor Adı";
            this.colReportName.FieldName = "REPORTNAME";
            this.colReportName.Name = "colReportName";
            this.colReportName.OptionsColumn.AllowEdit = false;
            this.colReportName.Visible = true;
            this.colReportName.VisibleIndex = 1;
            this.colReportName.Width = 74;
            // 
            // colModelName
            // 
            this.colModelName.Caption = "Model Adı";
            this.colModelName.FieldName = "MODELNAME";
            this.colModelName.Name = "colModelName";
            this.colModelName.OptionsColumn.AllowEdit = false;
            this.colModelName.Visible = true;
            this.colModelName.VisibleIndex = 2;
            this.colModelName.Width = 74;
            // 
            // colPCName
            // 
            this.colPCName.Caption = "Terminal";
            this.colPCName.FieldName = "PCNAME";
            this.colPCName.Name = "colPCName";
            this.colPCName.OptionsColumn.AllowEdit = false;
            this.colPCName.Visible = true;
            this.colPCName.VisibleIndex = 5;
            this.colPCName.Width = 51;
            // 
            // colModelCaption
            // 
            this.colModelCaption.Caption = "Model Başlığı";
            this.colModelCaption.FieldName = "MODELCAPTION";
            this.colModelCaption.Name = "colModelCaption";
            this.colModelCaption.OptionsColumn.AllowEdit = false;
            this.colModelCaption.Visible = true;
            this.colModelCaption.VisibleIndex = 3;
            this.colModelCaption.Width = 78;
            // 
            // colNewModelName
            // 
            this.colNewModelName.Caption = "Yeni Model Adı";
            this.colNewModelName.ColumnEdit = this.repositoryItemReportEdit;
            this.colNewModelName.FieldName = "NEWMODELNAME";
            this.colNewModelName.Name = "colNewModelName";
            this.colNewModelName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colNewModelName.OptionsColumn.ReadOnly = true;
            this.colNewModelName.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colNewModelName.Visible = true;
            this.colNewModelName.VisibleIndex = 6;
            this.colNewModelName.Width = 97;
            // 
            // repositoryItemReportEdit
            // 
            this.repositoryItemReportEdit.AutoHeight = false;
            this.repositoryItemReportEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemReportEdit.Name = "repositoryItemReportEdit";
            this.repositoryItemReportEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemReportEdit_ButtonClick);
            // 
            // colNewModelCaption
            // 
            this.colNewModelCaption.Caption = "Yeni Model Başlığı";
            this.colNewModelCaption.FieldName = "NEWMODELCAPTION";
            this.colNewModelCaption.Name = "colNewModelCaption";
            this.colNewModelCaption.OptionsColumn.AllowEdit = false;
            this.colNewModelCaption.Visible = true;
            this.colNewModelCaption.VisibleIndex = 7;
            this.colNewModelCaption.Width = 99;
            // 
            // colSheet
            // 
            this.colSheet.Caption = "Çalışma Sayfası";
            this.colSheet.FieldName = "SHEET";
            this.colSheet.Name = "colSheet";
            this.colSheet.OptionsColumn.AllowEdit = false;
            this.colSheet.Visible = true;
            this.colSheet.VisibleIndex = 4;
            this.colSheet.Width = 70;
            // 
            // colOldModelPath
            // 
            this.colOldModelPath.Caption = "Eski Model Konumu";
            this.colOldModelPath.FieldName = "OLDMODELPATH";
            this.colOldModelPath.Name = "colOldModelPath";
            // 
            // colNewReportName
            // 
            this.colNewReportName.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colNewReportName.AppearanceCell.BackColor2 = System.Drawing.Color.White;
            this.colNewReportName.AppearanceCell.Options.UseBackColor = true;
            this.colNewReportName.AppearanceHeader.BackColor = System.Drawing.Color.LightSkyBlue;
            this.colNewReportName.AppearanceHeader.Options.UseBackColor = true;
            this.colNewReportName.Caption = "Yeni Rapor Adı";
            this.colNewReportName.FieldName = "NEWREPORTNAME";
            this.colNewReportName.Name = "colNewReportName";
            this.colNewReportName.Visible = true;
            this.colNewReportName.VisibleIndex = 8;
            this.colNewReportName.Width = 84;
            // 
            // colModelType
            // 
            this.colModelType.Caption = "Model Tipi";
            this.colModelType.FieldName = "MODELTYPE";
            this.colModelType.Name = "colModelType";
            // 
            // colAddToList
            // 
            this.colAddToList.Caption = "Firma Geçişi";
            this.colAddToList.ColumnEdit = this.repositoryItemAddReportToList;
            this.colAddToList.FieldName = "REPORTSTATUS";
            this.colAddToList.Name = "colAddToList";
            this.colAddToList.Visible = true;
            this.colAddToList.VisibleIndex = 0;
            this.colAddToList.Width = 78;
            // 
            // repositoryItemAddReportToList
            // 
            this.repositoryItemAddReportToList.AutoHeight = false;
            this.repositoryItemAddReportToList.Name = "repositoryItemAddReportToList";
            this.repositoryItemAddReportToList.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(907, 281);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Vazgeç";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnFirmTransition
            // 
            this.btnFirmTransition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFirmTransition.Location = new System.Drawing.Point(767, 281);
            this.btnFirmTransition.Name = "btnFirmTransition";
            this.btnFirmTransition.Size = new System.Drawing.Size(134, 23);
            this.btnFirmTransition.TabIndex = 4;
            this.btnFirmTransition.Text = "Firma Geçisini Başlat";
            this.btnFirmTransition.Click += new System.EventHandler(this.btnFirmTransition_Click);
            // 
            // TermTransitionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(994, 312);
            this.Controls.Add(this.btnFirmTransition);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gridControlReportList);
            this.Name = "TermTransitionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firma Geçişi";
            this.Load += new System.EventHandler(this.TermTransitionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlReportList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReportEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAddReportToList)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl gridControlReportList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colReportName;
        private DevExpress.XtraGrid.Columns.GridColumn colModelName;
        private DevExpress.XtraGrid.Columns.GridColumn colPCName;
        private DevExpress.XtraGrid.Columns.GridColumn colModelCaption;
        private DevExpress.XtraGrid.Columns.GridColumn colNewModelName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemReportEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colNewModelCaption;
        private DevExpress.XtraGrid.Columns.GridColumn colSheet;
        private DevExpress.XtraGrid.Columns.GridColumn colOldModelPath;
        private DevExpress.XtraGrid.Columns.GridColumn colNewReportName;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnFirmTransition;
        private DevExpress.XtraGrid.Columns.GridColumn colModelType;
        private DevExpress.XtraGrid.Columns.GridColumn colAddToList;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemAddReportToList;
    }
}
