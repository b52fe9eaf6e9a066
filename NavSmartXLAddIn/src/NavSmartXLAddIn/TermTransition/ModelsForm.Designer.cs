namespace NavSmartXLAddIn.TermTransition
{
    partial class ModelsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavSmartXLAddIn.TermTransition.ModelsForm));
            this.tabPaneStdModels = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabPaneUserModels = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.treeListUserModels = new DevExpress.XtraTreeList.TreeList();
            this.imgCollectionUserModels = new DevExpress.Utils.ImageCollection(this.components);
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.txtUserModelFilter = new DevExpress.XtraEditors.TextEdit();
            this.tabNavigationPage2 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.treeListModels = new DevExpress.XtraTreeList.TreeList();
            this.lblDBs = new DevExpress.XtraEditors.LabelControl();
            this.lblPeriod = new DevExpress.XtraEditors.LabelControl();
            this.cmbStandartModelsFirm = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblFirm = new DevExpress.XtraEditors.LabelControl();
            this.cmbStandartModelsDb = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.tabNavigationPage1 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.imgFlt2 = new DevExpress.XtraEditors.PictureEdit();
            this.txtStdModelFilter = new DevExpress.XtraEditors.TextEdit();
            this.cmbStdModelPeriod = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.cmbStdModelFirm = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.cmbStdModelDb = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lbl_Period = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Firm = new DevExpress.XtraEditors.LabelControl();
            this.lbl_DB = new DevExpress.XtraEditors.LabelControl();
            this.treeListStdModels = new DevExpress.XtraTreeList.TreeList();
            this.imgCollectionStdModels = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneStdModels)).BeginInit();
            this.tabPaneStdModels.SuspendLayout();
            this.tabPaneUserModels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListUserModels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgCollectionUserModels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserModelFilter.Properties)).BeginInit();
            this.tabNavigationPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListModels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStandartModelsFirm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStandartModelsDb.Properties)).BeginInit();
            this.tabNavigationPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFlt2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStdModelFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStdModelPeriod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStdModelFirm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStdModelDb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListStdModels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgCollectionStdModels)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPaneStdModels
            // 
            this.tabPaneStdModels.Controls.Add(this.tabPaneUserModels);
            this.tabPaneStdModels.Controls.Add(this.tabNavigationPage2);
            this.tabPaneStdModels.Controls.Add(this.tabNavigationPage1);
            this.tabPaneStdModels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPaneStdModels.Location = new System.Drawing.Point(0, 0);
            this.tabPaneStdModels.Name = "tabPaneStdModels";
            this.tabPaneStdModels.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabPaneUserModels,
            this.tabNavigationPage1});
            this.tabPaneStdModels.RegularSize = new System.Drawing.Size(333, 471);
            this.tabPaneStdModels.SelectedPage = this.tabPaneUserModels;
            this.tabPaneStdModels.Size = new System.Drawing.Size(333, 471);
            this.tabPaneStdModels.TabIndex = 0;
            // 
            // tabPaneUserModels
            // 
            this.tabPaneUserModels.Caption = "Kullanıcı Tanımlı Modeller";
            this.tabPaneUserModels.Controls.Add(this.treeListUserModels);
            this.tabPaneUserModels.Controls.Add(this.pictureEdit1);
            this.tabPaneUserModels.Controls.Add(this.txtUserModelFilter);
            this.tabPaneUserModels.Name = "tabPaneUserModels";
            this.tabPaneUserModels.Size = new System.Drawing.Size(333, 442);
            // 
            // treeListUserModels
            // 
            this.treeListUserModels.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeListUserModels.Location = new System.Drawing.Point(2, 27);
            this.treeListUserModels.LookAndFeel.SkinName = "Office 2010 Silver";
            this.treeListUserModels.LookAndFeel.UseDefaultLookAndFeel = false;
            this.treeListUserModels.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.treeListUserModels.Name = "treeListUserModels";
            this.treeListUserModels.OptionsBehavior.Editable = false;
            this.treeListUserModels.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            this.treeListUserModels.OptionsFind.AllowIncrementalSearch = true;
            this.treeListUserModels.OptionsFind.ExpandNodesOnIncrementalSearch = true;
            this.treeListUserModels.OptionsView.ShowColumns = false;
            this.treeListUserModels.OptionsView.ShowHorzLines = false;
            this.treeListUserModels.OptionsView.ShowIndicator = false;
            this.treeListUserModels.Size = new System.Drawing.Size(311, 396);
            this.treeListUserModels.StateImageList = this.imgCollectionUserModels;
            this.treeListUserModels.TabIndex = 39;
            this.treeListUserModels.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeListUserModels_GetStateImage);
            this.treeListUserModels.Click += new System.EventHandler(this.treeListUserModels_Click);
            // 
            // imgCollectionUserModels
            // 
            this.imgCollectionUserModels.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imgCollectionUserModels.ImageStream")));
            this.imgCollectionUserModels.Images.SetKeyName(0, "18dosya.png");
            this.imgCollectionUserModels.Images.SetKeyName(1, "18mavirapor.png");
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureEdit1.EditValue = ((object)(resources.GetObject("pictureEdit1.EditValue")));
            this.pictureEdit1.Location = new System.Drawing.Point(0, 5);
            this.pictureEdit1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.NullText = " ";
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.pictureEdit1.Size = new System.Drawing.Size(17, 18);
            this.pictureEdit1.TabIndex = 38;
            // 
            // txtUserModelFilter
            // 
            this.txtUserModelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserModelFilter.Location = new System.Drawing.Point(22, 3);
            this.txtUserModelFilter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtUserModelFilter.Name = "txtUserModelFilter";
            this.txtUserModelFilter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtUserModelFilter.Size = new System.Drawing.Size(291, 18);
            this.txtUserModelFilter.TabIndex = 37;
            this.txtUserModelFilter.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtUserModelFilter_EditValueChanging);
            // 
            // tabNavigationPage2
            // 
            this.tabNavigationPage2.Caption = "tabNavigationPage2";
            this.tabNavigationPage2.Controls.Add(this.treeListModels);
            this.tabNavigationPage2.Controls.Add(this.lblDBs);
            this.tabNavigationPage2.Controls.Add(this.lblPeriod);
            this.tabNavigationPage2.Controls.Add(this.cmbStandartModelsFirm);
            this.tabNavigationPage2.Controls.Add(this.lblFirm);
            this.tabNavigationPage2.Controls.Add(this.cmbStandartModelsDb);
            this.tabNavigationPage2.Name = "tabNavigationPage2";
            this.tabNavigationPage2.Size = new System.Drawing.Size(315, 426);
            // 
            // treeListModels
            // 
            this.treeListModels.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeListModels.Location = new System.Drawing.Point(0, 106);
            this.treeListModels.LookAndFeel.SkinName = "Office 2010 Silver";
            this.treeListModels.LookAndFeel.UseDefaultLookAndFeel = false;
            this.treeListModels.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.treeListModels.Name = "treeListModels";
            this.treeListModels.OptionsBehavior.Editable = false;
            this.treeListModels.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            this.treeListModels.OptionsFind.AllowIncrementalSearch = true;
            this.treeListModels.OptionsFind.ExpandNodesOnIncrementalSearch = true;
            this.treeListModels.OptionsView.ShowColumns = false;
            this.treeListModels.OptionsView.ShowHorzLines = false;
            this.treeListModels.OptionsView.ShowIndicator = false;
            this.treeListModels.Size = new System.Drawing.Size(266, 280);
            this.treeListModels.TabIndex = 20;
            // 
            // lblDBs
            // 
            this.lblDBs.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblDBs.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(170)))));
            this.lblDBs.Appearance.Options.UseFont = true;
            this.lblDBs.Appearance.Options.UseForeColor = true;
            this.lblDBs.Location = new System.Drawing.Point(0, 13);
            this.lblDBs.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lblDBs.Name = "lblDBs";
            this.lblDBs.Size = new System.Drawing.Size(63, 13);
            this.lblDBs.TabIndex = 19;
            this.lblDBs.Text = "Veri Tabanı";
            // 
            // lblPeriod
            // 
            this.lblPeriod.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPeriod.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(170)))));
            this.lblPeriod.Appearance.Options.UseFont = true;
            this.lblPeriod.Appearance.Options.UseForeColor = true;
            this.lblPeriod.Location = new System.Drawing.Point(0, 60);
            this.lblPeriod.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(40, 13);
            this.lblPeriod.TabIndex = 22;
            this.lblPeriod.Text = "Dönem";
            // 
            // cmbStandartModelsFirm
            // 
            this.cmbStandartModelsFirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStandartModelsFirm.Location = new System.Drawing.Point(56, 38);
            this.cmbStandartModelsFirm.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cmbStandartModelsFirm.Name = "cmbStandartModelsFirm";
            this.cmbStandartModelsFirm.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmbStandartModelsFirm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStandartModelsFirm.Size = new System.Drawing.Size(190, 18);
            this.cmbStandartModelsFirm.TabIndex = 24;
            // 
            // lblFirm
            // 
            this.lblFirm.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblFirm.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(170)))));
            this.lblFirm.Appearance.Options.UseFont = true;
            this.lblFirm.Appearance.Options.UseForeColor = true;
            this.lblFirm.Location = new System.Drawing.Point(2, 40);
            this.lblFirm.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lblFirm.Name = "lblFirm";
            this.lblFirm.Size = new System.Drawing.Size(32, 13);
            this.lblFirm.TabIndex = 21;
            this.lblFirm.Text = "Firma";
            // 
            // cmbStandartModelsDb
            // 
            this.cmbStandartModelsDb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStandartModelsDb.Location = new System.Drawing.Point(62, 11);
            this.cmbStandartModelsDb.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cmbStandartModelsDb.Name = "cmbStandartModelsDb";
            this.cmbStandartModelsDb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmbStandartModelsDb.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStandartModelsDb.Size = new System.Drawing.Size(190, 18);
            this.cmbStandartModelsDb.TabIndex = 23;
            // 
            // tabNavigationPage1
            // 
            this.tabNavigationPage1.Caption = "Standart Modeller";
            this.tabNavigationPage1.Controls.Add(this.imgFlt2);
            this.tabNavigationPage1.Controls.Add(this.txtStdModelFilter);
            this.tabNavigationPage1.Controls.Add(this.cmbStdModelPeriod);
            this.tabNavigationPage1.Controls.Add(this.cmbStdModelFirm);
            this.tabNavigationPage1.Controls.Add(this.cmbStdModelDb);
            this.tabNavigationPage1.Controls.Add(this.lbl_Period);
            this.tabNavigationPage1.Controls.Add(this.lbl_Firm);
            this.tabNavigationPage1.Controls.Add(this.lbl_DB);
            this.tabNavigationPage1.Controls.Add(this.treeListStdModels);
            this.tabNavigationPage1.Name = "tabNavigationPage1";
            this.tabNavigationPage1.Size = new System.Drawing.Size(333, 444);
            // 
            // imgFlt2
            // 
            this.imgFlt2.Cursor = System.Windows.Forms.Cursors.Default;
            this.imgFlt2.EditValue = ((object)(resources.GetObject("imgFlt2.EditValue")));
            this.imgFlt2.Location = new System.Drawing.Point(0, 75);
            this.imgFlt2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.imgFlt2.Name = "imgFlt2";
            this.imgFlt2.Properties.AllowFocused = false;
            this.imgFlt2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.imgFlt2.Properties.Appearance.Options.UseBackColor = true;
            this.imgFlt2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.imgFlt2.Properties.NullText = " ";
            this.imgFlt2.Properties.ReadOnly = true;
            this.imgFlt2.Properties.ShowMenu = false;
            this.imgFlt2.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.imgFlt2.Size = new System.Drawing.Size(17, 18);
            this.imgFlt2.TabIndex = 36;
            // 
            // txtStdModelFilter
            // 
            this.txtStdModelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStdModelFilter.Location = new System.Drawing.Point(22, 73);
            this.txtStdModelFilter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtStdModelFilter.Name = "txtStdModelFilter";
            this.txtStdModelFilter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtStdModelFilter.Size = new System.Drawing.Size(309, 18);
            this.txtStdModelFilter.TabIndex = 35;
            this.txtStdModelFilter.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtModelFilter_EditValueChanging_1);
            // 
            // cmbStdModelPeriod
            // 
            this.cmbStdModelPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStdModelPeriod.Location = new System.Drawing.Point(103, 49);
            this.cmbStdModelPeriod.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cmbStdModelPeriod.Name = "cmbStdModelPeriod";
            this.cmbStdModelPeriod.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmbStdModelPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStdModelPeriod.Size = new System.Drawing.Size(226, 18);
            this.cmbStdModelPeriod.TabIndex = 34;
            this.cmbStdModelPeriod.SelectedIndexChanged += new System.EventHandler(this.cmbStdModelPeriod_SelectedIndexChanged);
            // 
            // cmbStdModelFirm
            // 
            this.cmbStdModelFirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStdModelFirm.Location = new System.Drawing.Point(103, 26);
            this.cmbStdModelFirm.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cmbStdModelFirm.Name = "cmbStdModelFirm";
            this.cmbStdModelFirm.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmbStdModelFirm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStdModelFirm.Size = new System.Drawing.Size(226, 18);
            this.cmbStdModelFirm.TabIndex = 33;
            this.cmbStdModelFirm.SelectedIndexChanged += new System.EventHandler(this.cmbStdModelFirm_SelectedIndexChanged);
            // 
            // cmbStdModelDb
            // 
            this.cmbStdModelDb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStdModelDb.Location = new System.Drawing.Point(103, 3);
            this.cmbStdModelDb.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cmbStdModelDb.Name = "cmbStdModelDb";
            this.cmbStdModelDb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmbStdModelDb.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStdModelDb.Size = new System.Drawing.Size(226, 18);
            this.cmbStdModelDb.TabIndex = 32;
            this.cmbStdModelDb.SelectedIndexChanged += new System.EventHandler(this.cmdStdModelDb_SelectedIndexChanged);
            // 
            // lbl_Period
            // 
            this.lbl_Period.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lbl_Period.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(170)))));
            this.lbl_Period.Appearance.Options.UseFont = true;
            this.lbl_Period.Appearance.Options.UseForeColor = true;
            this.lbl_Period.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_Period.Location = new System.Drawing.Point(4, 52);
            this.lbl_Period.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lbl_Period.Name = "lbl_Period";
            this.lbl_Period.Size = new System.Drawing.Size(94, 14);
            this.lbl_Period.TabIndex = 31;
            this.lbl_Period.Text = "Dönem";
            // 
            // lbl_Firm
            // 
            this.lbl_Firm.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lbl_Firm.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(170)))));
            this.lbl_Firm.Appearance.Options.UseFont = true;
            this.lbl_Firm.Appearance.Options.UseForeColor = true;
            this.lbl_Firm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_Firm.Location = new System.Drawing.Point(4, 28);
            this.lbl_Firm.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lbl_Firm.Name = "lbl_Firm";
            this.lbl_Firm.Size = new System.Drawing.Size(95, 14);
            this.lbl_Firm.TabIndex = 30;
            this.lbl_Firm.Text = "Firma";
            // 
            // lbl_DB
            // 
            this.lbl_DB.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lbl_DB.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(170)))));
            this.lbl_DB.Appearance.Options.UseFont = true;
            this.lbl_DB.Appearance.Options.UseForeColor = true;
            this.lbl_DB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_DB.Location = new System.Drawing.Point(4, 4);
            this.lbl_DB.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lbl_DB.Name = "lbl_DB";
            this.lbl_DB.Size = new System.Drawing.Size(95, 14);
            this.lbl_DB.TabIndex = 28;
            this.lbl_DB.Text = "Veri Tabanı";
            // 
            // treeListStdModels
            // 
            this.treeListStdModels.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeListStdModels.Location = new System.Drawing.Point(2, 97);
            this.treeListStdModels.LookAndFeel.SkinName = "Office 2010 Silver";
            this.treeListStdModels.LookAndFeel.UseDefaultLookAndFeel = false;
            this.treeListStdModels.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.treeListStdModels.Name = "treeListStdModels";
            this.treeListStdModels.OptionsBehavior.Editable = false;
            this.treeListStdModels.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            this.treeListStdModels.OptionsFind.AllowIncrementalSearch = true;
            this.treeListStdModels.OptionsFind.ExpandNodesOnIncrementalSearch = true;
            this.treeListStdModels.OptionsView.ShowColumns = false;
            this.treeListStdModels.OptionsView.ShowHorzLines = false;
            this.treeListStdModels.OptionsView.ShowIndicator = false;
            this.treeListStdModels.Size = new System.Drawing.Size(311, 329);
            this.treeListStdModels.StateImageList = this.imgCollectionStdModels;
            this.treeListStdModels.TabIndex = 29;
            this.treeListStdModels.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeListStdModels_GetStateImage);
            this.treeListStdModels.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListStdModels_FocusedNodeChanged);
            // 
            // imgCollectionStdModels
            // 
            this.imgCollectionStdModels.ImageSize = new System.Drawing.Size(18, 18);
            this.imgCollectionStdModels.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imgCollectionStdModels.ImageStream")));
            this.imgCollectionStdModels.Images.SetKeyName(0, "18dosya.png");
            this.imgCollectionStdModels.Images.SetKeyName(1, "SubGroup.png");
            this.imgCollectionStdModels.Images.SetKeyName(2, "18mavirapor.png");
            this.imgCollectionStdModels.Images.SetKeyName(3, "Module.png");
            // 
            // ModelsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(333, 471);
            this.Controls.Add(this.tabPaneStdModels);
            this.IconOptions.ShowIcon = false;
            this.Name = "ModelsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Model Seçimi";
            this.Load += new System.EventHandler(this.ModelsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneStdModels)).EndInit();
            this.tabPaneStdModels.ResumeLayout(false);
            this.tabPaneUserModels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListUserModels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgCollectionUserModels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserModelFilter.Properties)).EndInit();
            this.tabNavigationPage2.ResumeLayout(false);
            this.tabNavigationPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListModels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStandartModelsFirm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStandartModelsDb.Properties)).EndInit();
            this.tabNavigationPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgFlt2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStdModelFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStdModelPeriod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStdModelFirm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStdModelDb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListStdModels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgCollectionStdModels)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraBars.Navigation.TabPane tabPaneStdModels;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabPaneUserModels;
        private DevExpress.Utils.ImageCollection imgCollectionStdModels;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage2;
        private DevExpress.XtraTreeList.TreeList treeListModels;
        private DevExpress.XtraEditors.LabelControl lblDBs;
        private DevExpress.XtraEditors.LabelControl lblPeriod;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbStandartModelsFirm;
        private DevExpress.XtraEditors.LabelControl lblFirm;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbStandartModelsDb;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage1;
        private DevExpress.XtraEditors.PictureEdit imgFlt2;
        private DevExpress.XtraEditors.TextEdit txtStdModelFilter;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbStdModelPeriod;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbStdModelFirm;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbStdModelDb;
        private DevExpress.XtraEditors.LabelControl lbl_Period;
        private DevExpress.XtraEditors.LabelControl lbl_Firm;
        private DevExpress.XtraEditors.LabelControl lbl_DB;
        private DevExpress.XtraTreeList.TreeList treeListStdModels;
        private DevExpress.XtraTreeList.TreeList treeListUserModels;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.TextEdit txtUserModelFilter;
        private DevExpress.Utils.ImageCollection imgCollectionUserModels;
    }
}
