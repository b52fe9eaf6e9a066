namespace NavSmartConfig
{
    partial class frmDbCnfg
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
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDbCnfg));
            this.grpCtrlPivot = new DevExpress.XtraEditors.GroupControl();
            this.cmbPivotUser = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkPivotUseDifferentUser = new DevExpress.XtraEditors.CheckEdit();
            this.edtPivotPwd = new DevExpress.XtraEditors.TextEdit();
            this.lblPivotPwd1 = new DevExpress.XtraEditors.LabelControl();
            this.lblPivotUser = new DevExpress.XtraEditors.LabelControl();
            this.grpCtrlServer = new DevExpress.XtraEditors.GroupControl();
            this.lblUserName = new DevExpress.XtraEditors.LabelControl();
            this.chkEdtCreateDbObj = new DevExpress.XtraEditors.CheckEdit();
            this.lblSqlServerName = new DevExpress.XtraEditors.LabelControl();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.lblDbName = new DevExpress.XtraEditors.LabelControl();
            this.edtPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.edtUserName = new DevExpress.XtraEditors.TextEdit();
            this.edtSqlServerName = new DevExpress.XtraEditors.TextEdit();
            this.edtDbName = new DevExpress.XtraEditors.TextEdit();
            this.pnlFooter = new DevExpress.XtraEditors.PanelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.chkSaveReportsOnDatabase = new DevExpress.XtraEditors.CheckEdit();
            this.chkAutoSyncBackupProcess = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.lblErpBridgeServicePort = new DevExpress.XtraEditors.LabelControl();
            this.edtErpBridgeServicePort = new DevExpress.XtraEditors.TextEdit();
            this.edtUrlSchema = new DevExpress.XtraEditors.TextEdit();
            this.btnCheck = new DevExpress.XtraEditors.SimpleButton();
            this.btnReadCertificate = new DevExpress.XtraEditors.SimpleButton();
            this.edtIssuedBy = new DevExpress.XtraEditors.TextEdit();
            this.edtIssuedTo = new DevExpress.XtraEditors.TextEdit();
            this.edtThumbprint = new DevExpress.XtraEditors.TextEdit();
            this.edtPort = new DevExpress.XtraEditors.TextEdit();
            this.edtWebUrl = new DevExpress.XtraEditors.TextEdit();
            this.lblIssuedBy = new DevExpress.XtraEditors.LabelControl();
            this.lblIssuedTo = new DevExpress.XtraEditors.LabelControl();
            this.lblThumbprint = new DevExpress.XtraEditors.LabelControl();
            this.lblPort = new DevExpress.XtraEditors.LabelControl();
            this.lblWebUrl = new DevExpress.XtraEditors.LabelControl();
            this.radioBtnHttps = new System.Windows.Forms.RadioButton();
            this.radioBtnHttp = new System.Windows.Forms.RadioButton();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.edtErpDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.lblErpDatabaseName = new DevExpress.XtraEditors.LabelControl();
            this.edtErpPassword = new DevExpress.XtraEditors.TextEdit();
            this.edtErpUsername = new DevExpress.XtraEditors.TextEdit();
            this.btnCheckErpService = new DevExpress.XtraEditors.SimpleButton();
            this.lblErpPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblErpUsername = new DevExpress.XtraEditors.LabelControl();
            this.edtErpServiceAddress = new DevExpress.XtraEditors.TextEdit();
            this.edtErpFirmNumber = new DevExpress.XtraEditors.TextEdit();
            this.lblErpRestServiceAddress = new DevExpress.XtraEditors.LabelControl();
            this.lblErpFirmNumber = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.edtDorlevelPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblDorlevelPassword = new DevExpress.XtraEditors.LabelControl();
            this.edtDorlevelUsername = new DevExpress.XtraEditors.TextEdit();
            this.lblDorlevelUsername = new DevExpress.XtraEditors.LabelControl();
            this.edtDorlevelDatabasePassword = new DevExpress.XtraEditors.TextEdit();
            this.lblDorlevelDatabasePassword = new DevExpress.XtraEditors.LabelControl();
            this.edtDorlevelDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.edtDorlevelBranchCode = new DevExpress.XtraEditors.TextEdit();
            this.btnCheckDorlevelService = new DevExpress.XtraEditors.SimpleButton();
            this.lblDorlevelDatabaseName = new DevExpress.XtraEditors.LabelControl();
            this.lblDorlevelBranchCode = new DevExpress.XtraEditors.LabelControl();
            this.edtDorlevelServiceAddress = new DevExpress.XtraEditors.TextEdit();
            this.edtDorlevelDatabaseUser = new DevExpress.XtraEditors.TextEdit();
            this.lblDorlevelServiceAddress = new DevExpress.XtraEditors.LabelControl();
            this.lblDorlevelDatabaseUser = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grpCtrlPivot)).BeginInit();
            this.grpCtrlPivot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPivotUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPivotUseDifferentUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPivotPwd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCtrlServer)).BeginInit();
            this.grpCtrlServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEdtCreateDbObj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSqlServerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDbName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).BeginInit();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveReportsOnDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoSyncBackupProcess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpBridgeServicePort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUrlSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtIssuedBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtIssuedTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtThumbprint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWebUrl.Properties)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpDatabaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpServiceAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpFirmNumber.Properties)).BeginInit();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelDatabasePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelDatabaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelBranchCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelServiceAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelDatabaseUser.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCtrlPivot
            // 
            this.grpCtrlPivot.Controls.Add(this.cmbPivotUser);
            this.grpCtrlPivot.Controls.Add(this.chkPivotUseDifferentUser);
            this.grpCtrlPivot.Controls.Add(this.edtPivotPwd);
            this.grpCtrlPivot.Controls.Add(this.lblPivotPwd1);
            this.grpCtrlPivot.Controls.Add(this.lblPivotUser);
            this.grpCtrlPivot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpCtrlPivot.Location = new System.Drawing.Point(0, 201);
            this.grpCtrlPivot.Name = "grpCtrlPivot";
            this.grpCtrlPivot.Size = new System.Drawing.Size(475, 112);
            this.grpCtrlPivot.TabIndex = 11;
            this.grpCtrlPivot.Text = "Excel Pivot Bağlantı Bilgileri";
            // 
            // cmbPivotUser
            // 
            this.cmbPivotUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPivotUser.Location = new System.Drawing.Point(142, 52);
            this.cmbPivotUser.Name = "cmbPivotUser";
            toolTipTitleItem1.Text = "SqlServer Kullanıcısı Ekle";
            superToolTip1.Items.Add(toolTipTitleItem1);
            this.cmbPivotUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Left, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", "ADDNEW", superToolTip1, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cmbPivotUser.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPivotUser.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.comboBoxEdit1_Properties_ButtonClick);
            this.cmbPivotUser.Size = new System.Drawing.Size(313, 20);
            this.cmbPivotUser.TabIndex = 11;
            // 
            // chkPivotUseDifferentUser
            // 
            this.chkPivotUseDifferentUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkPivotUseDifferentUser.Location = new System.Drawing.Point(12, 24);
            this.chkPivotUseDifferentUser.Name = "chkPivotUseDifferentUser";
            this.chkPivotUseDifferentUser.Properties.Caption = "Excel Pivot Bağlantılarında Farklı SqlServer Kullanıcısı Kullan";
            this.chkPivotUseDifferentUser.Size = new System.Drawing.Size(443, 20);
            this.chkPivotUseDifferentUser.TabIndex = 10;
            this.chkPivotUseDifferentUser.CheckedChanged += new System.EventHandler(this.chkPivotUseDifferentUser_CheckedChanged);
            // 
            // edtPivotPwd
            // 
            this.edtPivotPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtPivotPwd.Location = new System.Drawing.Point(142, 78);
            this.edtPivotPwd.Name = "edtPivotPwd";
            this.edtPivotPwd.Properties.PasswordChar = '*';
            this.edtPivotPwd.Size = new System.Drawing.Size(313, 20);
            this.edtPivotPwd.TabIndex = 4;
            // 
            // lblPivotPwd1
            // 
            this.lblPivotPwd1.Location = new System.Drawing.Point(14, 81);
            this.lblPivotPwd1.Name = "lblPivotPwd1";
            this.lblPivotPwd1.Size = new System.Drawing.Size(22, 13);
            this.lblPivotPwd1.TabIndex = 1;
            this.lblPivotPwd1.Text = "Şifre";
            // 
            // lblPivotUser
            // 
            this.lblPivotUser.Location = new System.Drawing.Point(14, 55);
            this.lblPivotUser.Name = "lblPivotUser";
            this.lblPivotUser.Size = new System.Drawing.Size(37, 13);
            this.lblPivotUser.TabIndex = 0;
            this.lblPivotUser.Text = "Kullanıcı";
            // 
            // grpCtrlServer
            // 
            this.grpCtrlServer.Controls.Add(this.lblUserName);
            this.grpCtrlServer.Controls.Add(this.chkEdtCreateDbObj);
            this.grpCtrlServer.Controls.Add(this.lblSqlServerName);
            this.grpCtrlServer.Controls.Add(this.btnTest);
            this.grpCtrlServer.Controls.Add(this.lblDbName);
            this.grpCtrlServer.Controls.Add(this.edtPassword);
            this.grpCtrlServer.Controls.Add(this.lblPassword);
            this.grpCtrlServer.Controls.Add(this.edtUserName);
            this.grpCtrlServer.Controls.Add(this.edtSqlServerName);
            this.grpCtrlServer.Controls.Add(this.edtDbName);
            this.grpCtrlServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpCtrlServer.Location = new System.Drawing.Point(0, 0);
            this.grpCtrlServer.Name = "grpCtrlServer";
            this.grpCtrlServer.Size = new System.Drawing.Size(475, 313);
            this.grpCtrlServer.TabIndex = 10;
            this.grpCtrlServer.Text = "Sunucu Bilgileri";
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(14, 35);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(55, 13);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "Kullanıcı Adı";
            // 
            // chkEdtCreateDbObj
            // 
            this.chkEdtCreateDbObj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkEdtCreateDbObj.Location = new System.Drawing.Point(140, 173);
            this.chkEdtCreateDbObj.Name = "chkEdtCreateDbObj";
            this.chkEdtCreateDbObj.Properties.Caption = "Tabloları Olustur";
            this.chkEdtCreateDbObj.Size = new System.Drawing.Size(315, 20);
            this.chkEdtCreateDbObj.TabIndex = 9;
            // 
            // lblSqlServerName
            // 
            this.lblSqlServerName.Location = new System.Drawing.Point(14, 90);
            this.lblSqlServerName.Name = "lblSqlServerName";
            this.lblSqlServerName.Size = new System.Drawing.Size(110, 13);
            this.lblSqlServerName.TabIndex = 4;
            this.lblSqlServerName.Text = "Sunucu Adı (SqlServer)";
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Location = new System.Drawing.Point(142, 139);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(313, 23);
            this.btnTest.TabIndex = 8;
            this.btnTest.Text = "Bağlantı Testi";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // lblDbName
            // 
            this.lblDbName.Location = new System.Drawing.Point(14, 116);
            this.lblDbName.Name = "lblDbName";
            this.lblDbName.Size = new System.Drawing.Size(71, 13);
            this.lblDbName.TabIndex = 6;
            this.lblDbName.Text = "Veri Tabanı Adı";
            // 
            // edtPassword
            // 
            this.edtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtPassword.Location = new System.Drawing.Point(142, 58);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.Properties.PasswordChar = '*';
            this.edtPassword.Size = new System.Drawing.Size(313, 20);
            this.edtPassword.TabIndex = 3;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(14, 61);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(22, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Şifre";
            // 
            // edtUserName
            // 
            this.edtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtUserName.Location = new System.Drawing.Point(142, 32);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new System.Drawing.Size(313, 20);
            this.edtUserName.TabIndex = 1;
            // 
            // edtSqlServerName
            // 
            this.edtSqlServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtSqlServerName.Location = new System.Drawing.Point(142, 87);
            this.edtSqlServerName.Name = "edtSqlServerName";
            this.edtSqlServerName.Size = new System.Drawing.Size(313, 20);
            this.edtSqlServerName.TabIndex = 5;
            // 
            // edtDbName
            // 
            this.edtDbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtDbName.Location = new System.Drawing.Point(142, 113);
            this.edtDbName.Name = "edtDbName";
            this.edtDbName.Size = new System.Drawing.Size(313, 20);
            this.edtDbName.TabIndex = 7;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnClose);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 338);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(477, 45);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(387, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Vazgeç";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(306, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Kaydet";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // chkSaveReportsOnDatabase
            // 
            this.chkSaveReportsOnDatabase.Location = new System.Drawing.Point(5, 8);
            this.chkSaveReportsOnDatabase.Name = "chkSaveReportsOnDatabase";
            this.chkSaveReportsOnDatabase.Properties.Caption = "Raporları veri tabanında yedekle";
            this.chkSaveReportsOnDatabase.Size = new System.Drawing.Size(455, 20);
            this.chkSaveReportsOnDatabase.TabIndex = 0;
            this.chkSaveReportsOnDatabase.CheckedChanged += new System.EventHandler(this.chkSaveReportsOnDatabase_CheckedChanged);
            // 
            // chkAutoSyncBackupProcess
            // 
            this.chkAutoSyncBackupProcess.Enabled = false;
            this.chkAutoSyncBackupProcess.Location = new System.Drawing.Point(5, 33);
            this.chkAutoSyncBackupProcess.Name = "chkAutoSyncBackupProcess";
            this.chkAutoSyncBackupProcess.Properties.Caption = "Yedekleme işlemini her kayıttan sonra otomatik olarak senkronize et";
            this.chkAutoSyncBackupProcess.Size = new System.Drawing.Size(455, 20);
            this.chkAutoSyncBackupProcess.TabIndex = 1;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(477, 338);
            this.xtraTabControl1.TabIndex = 13;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.grpCtrlPivot);
            this.xtraTabPage1.Controls.Add(this.grpCtrlServer);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(475, 313);
            this.xtraTabPage1.Text = "xtraTabPage1";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.chkAutoSyncBackupProcess);
            this.xtraTabPage2.Controls.Add(this.chkSaveReportsOnDatabase);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.PageEnabled = false;
            this.xtraTabPage2.Size = new System.Drawing.Size(475, 313);
            this.xtraTabPage2.Text = "xtraTabPage2";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.lblErpBridgeServicePort);
            this.xtraTabPage3.Controls.Add(this.edtErpBridgeServicePort);
            this.xtraTabPage3.Controls.Add(this.edtUrlSchema);
            this.xtraTabPage3.Controls.Add(this.btnCheck);
            this.xtraTabPage3.Controls.Add(this.btnReadCertificate);
            this.xtraTabPage3.Controls.Add(this.edtIssuedBy);
            this.xtraTabPage3.Controls.Add(this.edtIssuedTo);
            this.xtraTabPage3.Controls.Add(this.edtThumbprint);
            this.xtraTabPage3.Controls.Add(this.edtPort);
            this.xtraTabPage3.Controls.Add(this.edtWebUrl);
            this.xtraTabPage3.Controls.Add(this.lblIssuedBy);
            this.xtraTabPage3.Controls.Add(this.lblIssuedTo);
            this.xtraTabPage3.Controls.Add(this.lblThumbprint);
            this.xtraTabPage3.Controls.Add(this.lblPort);
            this.xtraTabPage3.Controls.Add(this.lblWebUrl);
            this.xtraTabPage3.Controls.Add(this.radioBtnHttps);
            this.xtraTabPage3.Controls.Add(this.radioBtnHttp);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.PageEnabled = false;
            this.xtraTabPage3.Size = new System.Drawing.Size(475, 313);
            this.xtraTabPage3.Text = "xtraTabPage3";
            // 
            // lblErpBridgeServicePort
            // 
            this.lblErpBridgeServicePort.Location = new System.Drawing.Point(36, 209);
            this.lblErpBridgeServicePort.Name = "lblErpBridgeServicePort";
            this.lblErpBridgeServicePort.Size = new System.Drawing.Size(97, 13);
            this.lblErpBridgeServicePort.TabIndex = 16;
            this.lblErpBridgeServicePort.Text = "Bridge Servis Port'u:";
            // 
            // edtErpBridgeServicePort
            // 
            this.edtErpBridgeServicePort.EditValue = "5101";
            this.edtErpBridgeServicePort.Location = new System.Drawing.Point(138, 206);
            this.edtErpBridgeServicePort.Name = "edtErpBridgeServicePort";
            this.edtErpBridgeServicePort.Properties.EditFormat.FormatString = "f0";
            this.edtErpBridgeServicePort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtErpBridgeServicePort.Properties.Mask.EditMask = "f0";
            this.edtErpBridgeServicePort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtErpBridgeServicePort.Properties.MaxLength = 5;
            this.edtErpBridgeServicePort.Size = new System.Drawing.Size(323, 20);
            this.edtErpBridgeServicePort.TabIndex = 15;
            // 
            // edtUrlSchema
            // 
            this.edtUrlSchema.EditValue = "http://";
            this.edtUrlSchema.Enabled = false;
            this.edtUrlSchema.Location = new System.Drawing.Point(138, 51);
            this.edtUrlSchema.Name = "edtUrlSchema";
            this.edtUrlSchema.Size = new System.Drawing.Size(55, 20);
            this.edtUrlSchema.TabIndex = 13;
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(386, 268);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(75, 23);
            this.btnCheck.TabIndex = 2;
            this.btnCheck.Text = "Kontrol Et";
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // btnReadCertificate
            // 
            this.btnReadCertificate.Enabled = false;
            this.btnReadCertificate.Location = new System.Drawing.Point(421, 108);
            this.btnReadCertificate.Name = "btnReadCertificate";
            this.btnReadCertificate.Size = new System.Drawing.Size(40, 23);
            this.btnReadCertificate.TabIndex = 12;
            this.btnReadCertificate.Text = "Oku";
            this.btnReadCertificate.Click += new System.EventHandler(this.btnReadCertificate_Click);
            // 
            // edtIssuedBy
            // 
            this.edtIssuedBy.Enabled = false;
            this.edtIssuedBy.Location = new System.Drawing.Point(138, 174);
            this.edtIssuedBy.Name = "edtIssuedBy";
            this.edtIssuedBy.Size = new System.Drawing.Size(323, 20);
            this.edtIssuedBy.TabIndex = 11;
            // 
            // edtIssuedTo
            // 
            this.edtIssuedTo.Enabled = false;
            this.edtIssuedTo.Location = new System.Drawing.Point(138, 141);
            this.edtIssuedTo.Name = "edtIssuedTo";
            this.edtIssuedTo.Size = new System.Drawing.Size(323, 20);
            this.edtIssuedTo.TabIndex = 10;
            // 
            // edtThumbprint
            // 
            this.edtThumbprint.Enabled = false;
            this.edtThumbprint.Location = new System.Drawing.Point(138, 110);
            this.edtThumbprint.Name = "edtThumbprint";
            this.edtThumbprint.Size = new System.Drawing.Size(277, 20);
            this.edtThumbprint.TabIndex = 9;
            this.edtThumbprint.EditValueChanged += new System.EventHandler(this.edtThumbprint_EditValueChanged);
            // 
            // edtPort
            // 
            this.edtPort.EditValue = "5100";
            this.edtPort.Location = new System.Drawing.Point(138, 80);
            this.edtPort.Name = "edtPort";
            this.edtPort.Properties.EditFormat.FormatString = "f0";
            this.edtPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtPort.Properties.Mask.EditMask = "f0";
            this.edtPort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtPort.Properties.MaxLength = 5;
            this.edtPort.Size = new System.Drawing.Size(323, 20);
            this.edtPort.TabIndex = 8;
            this.edtPort.EditValueChanged += new System.EventHandler(this.edtPort_EditValueChanged);
            // 
            // edtWebUrl
            // 
            this.edtWebUrl.EditValue = "localhost";
            this.edtWebUrl.Location = new System.Drawing.Point(199, 51);
            this.edtWebUrl.Name = "edtWebUrl";
            this.edtWebUrl.Size = new System.Drawing.Size(262, 20);
            this.edtWebUrl.TabIndex = 7;
            this.edtWebUrl.EditValueChanged += new System.EventHandler(this.edtWebUrl_EditValueChanged);
            // 
            // lblIssuedBy
            // 
            this.lblIssuedBy.Enabled = false;
            this.lblIssuedBy.Location = new System.Drawing.Point(36, 177);
            this.lblIssuedBy.Name = "lblIssuedBy";
            this.lblIssuedBy.Size = new System.Drawing.Size(32, 13);
            this.lblIssuedBy.TabIndex = 6;
            this.lblIssuedBy.Text = "Veren:";
            // 
            // lblIssuedTo
            // 
            this.lblIssuedTo.Enabled = false;
            this.lblIssuedTo.Location = new System.Drawing.Point(36, 144);
            this.lblIssuedTo.Name = "lblIssuedTo";
            this.lblIssuedTo.Size = new System.Drawing.Size(36, 13);
            this.lblIssuedTo.TabIndex = 5;
            this.lblIssuedTo.Text = "Verilen:";
            // 
            // lblThumbprint
            // 
            this.lblThumbprint.Enabled = false;
            this.lblThumbprint.Location = new System.Drawing.Point(36, 113);
            this.lblThumbprint.Name = "lblThumbprint";
            this.lblThumbprint.Size = new System.Drawing.Size(95, 13);
            this.lblThumbprint.TabIndex = 4;
            this.lblThumbprint.Text = "Sertifika Parmak İzi:";
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(36, 83);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(24, 13);
            this.lblPort.TabIndex = 3;
            this.lblPort.Text = "Port:";
            // 
            // lblWebUrl
            // 
            this.lblWebUrl.Location = new System.Drawing.Point(36, 54);
            this.lblWebUrl.Name = "lblWebUrl";
            this.lblWebUrl.Size = new System.Drawing.Size(42, 13);
            this.lblWebUrl.TabIndex = 2;
            this.lblWebUrl.Text = "Web Url:";
            // 
            // radioBtnHttps
            // 
            this.radioBtnHttps.AutoSize = true;
            this.radioBtnHttps.Location = new System.Drawing.Point(36, 19);
            this.radioBtnHttps.Name = "radioBtnHttps";
            this.radioBtnHttps.Size = new System.Drawing.Size(82, 17);
            this.radioBtnHttps.TabIndex = 1;
            this.radioBtnHttps.Text = "Https Kullan";
            this.radioBtnHttps.UseVisualStyleBackColor = true;
            this.radioBtnHttps.CheckedChanged += new System.EventHandler(this.radioBtnHttps_CheckedChanged);
            // 
            // radioBtnHttp
            // 
            this.radioBtnHttp.AutoSize = true;
            this.radioBtnHttp.Checked = true;
            this.radioBtnHttp.Location = new System.Drawing.Point(138, 19);
            this.radioBtnHttp.Name = "radioBtnHttp";
            this.radioBtnHttp.Size = new System.Drawing.Size(77, 17);
            this.radioBtnHttp.TabIndex = 0;
            this.radioBtnHttp.TabStop = true;
            this.radioBtnHttp.Text = "Http Kullan";
            this.radioBtnHttp.UseVisualStyleBackColor = true;
            this.radioBtnHttp.CheckedChanged += new System.EventHandler(this.radioBtnHttp_CheckedChanged);
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.edtErpDatabaseName);
            this.xtraTabPage4.Controls.Add(this.lblErpDatabaseName);
            this.xtraTabPage4.Controls.Add(this.edtErpPassword);
            this.xtraTabPage4.Controls.Add(this.edtErpUsername);
            this.xtraTabPage4.Controls.Add(this.btnCheckErpService);
            this.xtraTabPage4.Controls.Add(this.lblErpPassword);
            this.xtraTabPage4.Controls.Add(this.lblErpUsername);
            this.xtraTabPage4.Controls.Add(this.edtErpServiceAddress);
            this.xtraTabPage4.Controls.Add(this.edtErpFirmNumber);
            this.xtraTabPage4.Controls.Add(this.lblErpRestServiceAddress);
            this.xtraTabPage4.Controls.Add(this.lblErpFirmNumber);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.PageEnabled = false;
            this.xtraTabPage4.Size = new System.Drawing.Size(475, 313);
            this.xtraTabPage4.Text = "xtraTabPage4";
            // 
            // edtErpDatabaseName
            // 
            this.edtErpDatabaseName.Location = new System.Drawing.Point(132, 140);
            this.edtErpDatabaseName.Name = "edtErpDatabaseName";
            this.edtErpDatabaseName.Size = new System.Drawing.Size(315, 20);
            this.edtErpDatabaseName.TabIndex = 4;
            this.edtErpDatabaseName.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // lblErpDatabaseName
            // 
            this.lblErpDatabaseName.Location = new System.Drawing.Point(11, 143);
            this.lblErpDatabaseName.Name = "lblErpDatabaseName";
            this.lblErpDatabaseName.Size = new System.Drawing.Size(88, 13);
            this.lblErpDatabaseName.TabIndex = 26;
            this.lblErpDatabaseName.Text = "ERP Veritabanı Adı";
            // 
            // edtErpPassword
            // 
            this.edtErpPassword.Location = new System.Drawing.Point(132, 79);
            this.edtErpPassword.Name = "edtErpPassword";
            this.edtErpPassword.Properties.PasswordChar = '*';
            this.edtErpPassword.Size = new System.Drawing.Size(315, 20);
            this.edtErpPassword.TabIndex = 2;
            this.edtErpPassword.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // edtErpUsername
            // 
            this.edtErpUsername.Location = new System.Drawing.Point(132, 48);
            this.edtErpUsername.Name = "edtErpUsername";
            this.edtErpUsername.Size = new System.Drawing.Size(315, 20);
            this.edtErpUsername.TabIndex = 1;
            this.edtErpUsername.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // btnCheckErpService
            // 
            this.btnCheckErpService.Enabled = false;
            this.btnCheckErpService.Location = new System.Drawing.Point(386, 275);
            this.btnCheckErpService.Name = "btnCheckErpService";
            this.btnCheckErpService.Size = new System.Drawing.Size(75, 23);
            this.btnCheckErpService.TabIndex = 5;
            this.btnCheckErpService.Text = "Kontrol Et";
            this.btnCheckErpService.Click += new System.EventHandler(this.btnCheckErpService_Click);
            // 
            // lblErpPassword
            // 
            this.lblErpPassword.Location = new System.Drawing.Point(11, 82);
            this.lblErpPassword.Name = "lblErpPassword";
            this.lblErpPassword.Size = new System.Drawing.Size(91, 13);
            this.lblErpPassword.TabIndex = 24;
            this.lblErpPassword.Text = "ERP Kullanıcı Şifresi";
            // 
            // lblErpUsername
            // 
            this.lblErpUsername.Location = new System.Drawing.Point(11, 51);
            this.lblErpUsername.Name = "lblErpUsername";
            this.lblErpUsername.Size = new System.Drawing.Size(77, 13);
            this.lblErpUsername.TabIndex = 22;
            this.lblErpUsername.Text = "ERP Kullanıcı Adı";
            // 
            // edtErpServiceAddress
            // 
            this.edtErpServiceAddress.Location = new System.Drawing.Point(132, 17);
            this.edtErpServiceAddress.Name = "edtErpServiceAddress";
            this.edtErpServiceAddress.Size = new System.Drawing.Size(315, 20);
            this.edtErpServiceAddress.TabIndex = 0;
            // 
            // edtErpFirmNumber
            // 
            this.edtErpFirmNumber.Location = new System.Drawing.Point(132, 110);
            this.edtErpFirmNumber.Name = "edtErpFirmNumber";
            this.edtErpFirmNumber.Properties.EditFormat.FormatString = "f0";
            this.edtErpFirmNumber.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtErpFirmNumber.Size = new System.Drawing.Size(315, 20);
            this.edtErpFirmNumber.TabIndex = 3;
            this.edtErpFirmNumber.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // lblErpRestServiceAddress
            // 
            this.lblErpRestServiceAddress.Location = new System.Drawing.Point(11, 20);
            this.lblErpRestServiceAddress.Name = "lblErpRestServiceAddress";
            this.lblErpRestServiceAddress.Size = new System.Drawing.Size(109, 13);
            this.lblErpRestServiceAddress.TabIndex = 18;
            this.lblErpRestServiceAddress.Text = "ERP Rest Servis Adresi";
            // 
            // lblErpFirmNumber
            // 
            this.lblErpFirmNumber.Location = new System.Drawing.Point(11, 113);
            this.lblErpFirmNumber.Name = "lblErpFirmNumber";
            this.lblErpFirmNumber.Size = new System.Drawing.Size(95, 13);
            this.lblErpFirmNumber.TabIndex = 17;
            this.lblErpFirmNumber.Text = "ERP Firma Numarası";
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.edtDorlevelPassword);
            this.xtraTabPage5.Controls.Add(this.lblDorlevelPassword);
            this.xtraTabPage5.Controls.Add(this.edtDorlevelUsername);
            this.xtraTabPage5.Controls.Add(this.lblDorlevelUsername);
            this.xtraTabPage5.Controls.Add(this.edtDorlevelDatabasePassword);
            this.xtraTabPage5.Controls.Add(this.lblDorlevelDatabasePassword);
            this.xtraTabPage5.Controls.Add(this.edtDorlevelDatabaseName);
            this.xtraTabPage5.Controls.Add(this.edtDorlevelBranchCode);
            this.xtraTabPage5.Controls.Add(this.btnCheckDorlevelService);
            this.xtraTabPage5.Controls.Add(this.lblDorlevelDatabaseName);
            this.xtraTabPage5.Controls.Add(this.lblDorlevelBranchCode);
            this.xtraTabPage5.Controls.Add(this.edtDorlevelServiceAddress);
            this.xtraTabPage5.Controls.Add(this.edtDorlevelDatabaseUser);
            this.xtraTabPage5.Controls.Add(this.lblDorlevelServiceAddress);
            this.xtraTabPage5.Controls.Add(this.lblDorlevelDatabaseUser);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.PageEnabled = false;
            this.xtraTabPage5.PageVisible = false;
            this.xtraTabPage5.Size = new System.Drawing.Size(475, 313);
            this.xtraTabPage5.Text = "xtraTabPage5";
            // 
            // edtDorlevelPassword
            // 
            this.edtDorlevelPassword.Location = new System.Drawing.Point(133, 196);
            this.edtDorlevelPassword.Name = "edtDorlevelPassword";
            this.edtDorlevelPassword.Properties.PasswordChar = '*';
            this.edtDorlevelPassword.Size = new System.Drawing.Size(315, 20);
            this.edtDorlevelPassword.TabIndex = 33;
            this.edtDorlevelPassword.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // lblDorlevelPassword
            // 
            this.lblDorlevelPassword.Location = new System.Drawing.Point(12, 199);
            this.lblDorlevelPassword.Name = "lblDorlevelPassword";
            this.lblDorlevelPassword.Size = new System.Drawing.Size(91, 13);
            this.lblDorlevelPassword.TabIndex = 41;
            this.lblDorlevelPassword.Text = "ERP Kullanıcı Şifresi";
            // 
            // edtDorlevelUsername
            // 
            this.edtDorlevelUsername.Location = new System.Drawing.Point(133, 166);
            this.edtDorlevelUsername.Name = "edtDorlevelUsername";
            this.edtDorlevelUsername.Size = new System.Drawing.Size(315, 20);
            this.edtDorlevelUsername.TabIndex = 32;
            this.edtDorlevelUsername.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // lblDorlevelUsername
            // 
            this.lblDorlevelUsername.Location = new System.Drawing.Point(12, 169);
            this.lblDorlevelUsername.Name = "lblDorlevelUsername";
            this.lblDorlevelUsername.Size = new System.Drawing.Size(77, 13);
            this.lblDorlevelUsername.TabIndex = 40;
            this.lblDorlevelUsername.Text = "ERP Kullanıcı Adı";
            // 
            // edtDorlevelDatabasePassword
            // 
            this.edtDorlevelDatabasePassword.Location = new System.Drawing.Point(133, 136);
            this.edtDorlevelDatabasePassword.Name = "edtDorlevelDatabasePassword";
            this.edtDorlevelDatabasePassword.Properties.PasswordChar = '*';
            this.edtDorlevelDatabasePassword.Size = new System.Drawing.Size(315, 20);
            this.edtDorlevelDatabasePassword.TabIndex = 31;
            this.edtDorlevelDatabasePassword.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // lblDorlevelDatabasePassword
            // 
            this.lblDorlevelDatabasePassword.Location = new System.Drawing.Point(12, 139);
            this.lblDorlevelDatabasePassword.Name = "lblDorlevelDatabasePassword";
            this.lblDorlevelDatabasePassword.Size = new System.Drawing.Size(67, 13);
            this.lblDorlevelDatabasePassword.TabIndex = 37;
            this.lblDorlevelDatabasePassword.Text = "ERP DB Şifresi";
            // 
            // edtDorlevelDatabaseName
            // 
            this.edtDorlevelDatabaseName.Location = new System.Drawing.Point(133, 76);
            this.edtDorlevelDatabaseName.Name = "edtDorlevelDatabaseName";
            this.edtDorlevelDatabaseName.Size = new System.Drawing.Size(315, 20);
            this.edtDorlevelDatabaseName.TabIndex = 29;
            this.edtDorlevelDatabaseName.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // edtDorlevelBranchCode
            // 
            this.edtDorlevelBranchCode.Location = new System.Drawing.Point(133, 46);
            this.edtDorlevelBranchCode.Name = "edtDorlevelBranchCode";
            this.edtDorlevelBranchCode.Properties.EditFormat.FormatString = "f0";
            this.edtDorlevelBranchCode.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtDorlevelBranchCode.Size = new System.Drawing.Size(315, 20);
            this.edtDorlevelBranchCode.TabIndex = 28;
            this.edtDorlevelBranchCode.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // btnCheckDorlevelService
            // 
            this.btnCheckDorlevelService.Enabled = false;
            this.btnCheckDorlevelService.Location = new System.Drawing.Point(387, 274);
            this.btnCheckDorlevelService.Name = "btnCheckDorlevelService";
            this.btnCheckDorlevelService.Size = new System.Drawing.Size(75, 23);
            this.btnCheckDorlevelService.TabIndex = 34;
            this.btnCheckDorlevelService.Text = "Kontrol Et";
            this.btnCheckDorlevelService.Click += new System.EventHandler(this.btnCheckErpService_Click);
            // 
            // lblDorlevelDatabaseName
            // 
            this.lblDorlevelDatabaseName.Location = new System.Drawing.Point(12, 79);
            this.lblDorlevelDatabaseName.Name = "lblDorlevelDatabaseName";
            this.lblDorlevelDatabaseName.Size = new System.Drawing.Size(53, 13);
            this.lblDorlevelDatabaseName.TabIndex = 36;
            this.lblDorlevelDatabaseName.Text = "ERP DB Adı";
            // 
            // lblDorlevelBranchCode
            // 
            this.lblDorlevelBranchCode.Location = new System.Drawing.Point(12, 49);
            this.lblDorlevelBranchCode.Name = "lblDorlevelBranchCode";
            this.lblDorlevelBranchCode.Size = new System.Drawing.Size(61, 13);
            this.lblDorlevelBranchCode.TabIndex = 35;
            this.lblDorlevelBranchCode.Text = "Branch Code";
            // 
            // edtDorlevelServiceAddress
            // 
            this.edtDorlevelServiceAddress.Location = new System.Drawing.Point(133, 16);
            this.edtDorlevelServiceAddress.Name = "edtDorlevelServiceAddress";
            this.edtDorlevelServiceAddress.Size = new System.Drawing.Size(315, 20);
            this.edtDorlevelServiceAddress.TabIndex = 27;
            this.edtDorlevelServiceAddress.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // edtDorlevelDatabaseUser
            // 
            this.edtDorlevelDatabaseUser.Location = new System.Drawing.Point(133, 106);
            this.edtDorlevelDatabaseUser.Name = "edtDorlevelDatabaseUser";
            this.edtDorlevelDatabaseUser.Size = new System.Drawing.Size(315, 20);
            this.edtDorlevelDatabaseUser.TabIndex = 30;
            this.edtDorlevelDatabaseUser.EditValueChanged += new System.EventHandler(this.ErpServiceNecessaryFieldsChanged);
            // 
            // lblDorlevelServiceAddress
            // 
            this.lblDorlevelServiceAddress.Location = new System.Drawing.Point(12, 19);
            this.lblDorlevelServiceAddress.Name = "lblDorlevelServiceAddress";
            this.lblDorlevelServiceAddress.Size = new System.Drawing.Size(109, 13);
            this.lblDorlevelServiceAddress.TabIndex = 34;
            this.lblDorlevelServiceAddress.Text = "ERP Rest Servis Adresi";
            // 
            // lblDorlevelDatabaseUser
            // 
            this.lblDorlevelDatabaseUser.Location = new System.Drawing.Point(12, 109);
            this.lblDorlevelDatabaseUser.Name = "lblDorlevelDatabaseUser";
            this.lblDorlevelDatabaseUser.Size = new System.Drawing.Size(82, 13);
            this.lblDorlevelDatabaseUser.TabIndex = 33;
            this.lblDorlevelDatabaseUser.Text = "ERP DB Kullanıcısı";
            // 
            // frmDbCnfg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 383);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.pnlFooter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmDbCnfg.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDbCnfg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bağlantı Ayarları";
            this.Load += new System.EventHandler(this.frmDbCnfg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpCtrlPivot)).EndInit();
            this.grpCtrlPivot.ResumeLayout(false);
            this.grpCtrlPivot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPivotUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPivotUseDifferentUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPivotPwd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCtrlServer)).EndInit();
            this.grpCtrlServer.ResumeLayout(false);
            this.grpCtrlServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEdtCreateDbObj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSqlServerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDbName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveReportsOnDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoSyncBackupProcess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpBridgeServicePort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUrlSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtIssuedBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtIssuedTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtThumbprint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWebUrl.Properties)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            this.xtraTabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpDatabaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpServiceAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtErpFirmNumber.Properties)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            this.xtraTabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelDatabasePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelDatabaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelBranchCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelServiceAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDorlevelDatabaseUser.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.PanelControl pnlFooter;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.LabelControl lblSqlServerName;
        private DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraEditors.TextEdit edtPassword;
        private DevExpress.XtraEditors.TextEdit edtUserName;
        private DevExpress.XtraEditors.TextEdit edtDbName;
        private DevExpress.XtraEditors.TextEdit edtSqlServerName;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.LabelControl lblUserName;
        private DevExpress.XtraEditors.LabelControl lblDbName;
        private DevExpress.XtraEditors.CheckEdit chkEdtCreateDbObj;
        private DevExpress.XtraEditors.GroupControl grpCtrlServer;
        private DevExpress.XtraEditors.GroupControl grpCtrlPivot;
        private DevExpress.XtraEditors.TextEdit edtPivotPwd;
        private DevExpress.XtraEditors.LabelControl lblPivotPwd1;
        private DevExpress.XtraEditors.LabelControl lblPivotUser;
        private DevExpress.XtraEditors.CheckEdit chkPivotUseDifferentUser;
        private DevExpress.XtraEditors.ComboBoxEdit cmbPivotUser;
        private DevExpress.XtraEditors.CheckEdit chkAutoSyncBackupProcess;
        private DevExpress.XtraEditors.CheckEdit chkSaveReportsOnDatabase;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private System.Windows.Forms.RadioButton radioBtnHttps;
        private System.Windows.Forms.RadioButton radioBtnHttp;
        private DevExpress.XtraEditors.LabelControl lblIssuedBy;
        private DevExpress.XtraEditors.LabelControl lblIssuedTo;
        private DevExpress.XtraEditors.LabelControl lblThumbprint;
        private DevExpress.XtraEditors.LabelControl lblPort;
        private DevExpress.XtraEditors.LabelControl lblWebUrl;
        private DevExpress.XtraEditors.TextEdit edtIssuedBy;
        private DevExpress.XtraEditors.TextEdit edtIssuedTo;
        private DevExpress.XtraEditors.TextEdit edtThumbprint;
        private DevExpress.XtraEditors.TextEdit edtPort;
        private DevExpress.XtraEditors.TextEdit edtWebUrl;
        private DevExpress.XtraEditors.SimpleButton btnReadCertificate;
        private DevExpress.XtraEditors.SimpleButton btnCheck;
        private DevExpress.XtraEditors.TextEdit edtUrlSchema;
        private DevExpress.XtraEditors.TextEdit edtErpBridgeServicePort;
        private DevExpress.XtraEditors.LabelControl lblErpBridgeServicePort;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraEditors.TextEdit edtErpPassword;
        private DevExpress.XtraEditors.TextEdit edtErpUsername;
        private DevExpress.XtraEditors.SimpleButton btnCheckErpService;
        private DevExpress.XtraEditors.LabelControl lblErpPassword;
        private DevExpress.XtraEditors.LabelControl lblErpUsername;
        private DevExpress.XtraEditors.TextEdit edtErpServiceAddress;
        private DevExpress.XtraEditors.TextEdit edtErpFirmNumber;
        private DevExpress.XtraEditors.LabelControl lblErpRestServiceAddress;
        private DevExpress.XtraEditors.LabelControl lblErpFirmNumber;
        private DevExpress.XtraEditors.TextEdit edtErpDatabaseName;
        private DevExpress.XtraEditors.LabelControl lblErpDatabaseName;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraEditors.TextEdit edtDorlevelDatabasePassword;
        private DevExpress.XtraEditors.LabelControl lblDorlevelDatabasePassword;
        private DevExpress.XtraEditors.TextEdit edtDorlevelDatabaseName;
        private DevExpress.XtraEditors.TextEdit edtDorlevelBranchCode;
        private DevExpress.XtraEditors.SimpleButton btnCheckDorlevelService;
        private DevExpress.XtraEditors.LabelControl lblDorlevelDatabaseName;
        private DevExpress.XtraEditors.LabelControl lblDorlevelBranchCode;
        private DevExpress.XtraEditors.TextEdit edtDorlevelServiceAddress;
        private DevExpress.XtraEditors.TextEdit edtDorlevelDatabaseUser;
        private DevExpress.XtraEditors.LabelControl lblDorlevelServiceAddress;
        private DevExpress.XtraEditors.LabelControl lblDorlevelDatabaseUser;
        private DevExpress.XtraEditors.TextEdit edtDorlevelPassword;
        private DevExpress.XtraEditors.LabelControl lblDorlevelPassword;
        private DevExpress.XtraEditors.TextEdit edtDorlevelUsername;
        private DevExpress.XtraEditors.LabelControl lblDorlevelUsername;
    }
}
