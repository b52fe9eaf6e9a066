namespace NavSmartLib
{
    partial class WaitForm1
    {
        private void InitializeComponent()
        {
            this.lblCaption = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.Location = new System.Drawing.Point(20, 20);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Text = "Lütfen bekleyiniz...";
            // 
            // WaitForm1
            // 
            this.ClientSize = new System.Drawing.Size(220, 55);
            this.Controls.Add(this.lblCaption);
            this.Name = "WaitForm1";
            this.Text = "WaitForm1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl lblCaption;
    }
}
