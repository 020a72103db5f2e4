namespace ImportTool.Forms
{
    partial class OptionsForm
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
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.generalXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.generalSettingsControl = new ImportTool.Controls.GeneralSettingsControl();
            this.updateXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.updatesSettingsControl1 = new ImportTool.Controls.UpdatesSettingsControl();
            this.proxyXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.proxySettingsControl = new ImportTool.Controls.ProxySettingsControl();
            this.saveSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.setToDefaultSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.generalXtraTabPage.SuspendLayout();
            this.updateXtraTabPage.SuspendLayout();
            this.proxyXtraTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.generalXtraTabPage;
            this.xtraTabControl.Size = new System.Drawing.Size(350, 228);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.generalXtraTabPage,
            this.updateXtraTabPage,
            this.proxyXtraTabPage});
            // 
            // generalXtraTabPage
            // 
            this.generalXtraTabPage.Controls.Add(this.generalSettingsControl);
            this.generalXtraTabPage.Name = "generalXtraTabPage";
            this.generalXtraTabPage.Size = new System.Drawing.Size(343, 200);
            this.generalXtraTabPage.Text = "General";
            // 
            // generalSettingsControl
            // 
            this.generalSettingsControl.Location = new System.Drawing.Point(0, 0);
            this.generalSettingsControl.Name = "generalSettingsControl";
            this.generalSettingsControl.Size = new System.Drawing.Size(340, 150);
            this.generalSettingsControl.TabIndex = 0;
            // 
            // updateXtraTabPage
            // 
            this.updateXtraTabPage.Controls.Add(this.updatesSettingsControl1);
            this.updateXtraTabPage.Name = "updateXtraTabPage";
            this.updateXtraTabPage.Size = new System.Drawing.Size(343, 200);
            this.updateXtraTabPage.Text = "Updates";
            // 
            // updatesSettingsControl1
            // 
            this.updatesSettingsControl1.Location = new System.Drawing.Point(0, 0);
            this.updatesSettingsControl1.Name = "updatesSettingsControl1";
            this.updatesSettingsControl1.Size = new System.Drawing.Size(336, 150);
            this.updatesSettingsControl1.TabIndex = 0;
            // 
            // proxyXtraTabPage
            // 
            this.proxyXtraTabPage.Controls.Add(this.proxySettingsControl);
            this.proxyXtraTabPage.Name = "proxyXtraTabPage";
            this.proxyXtraTabPage.Size = new System.Drawing.Size(343, 200);
            this.proxyXtraTabPage.Text = "Proxy";
            // 
            // proxySettingsControl
            // 
            this.proxySettingsControl.Location = new System.Drawing.Point(0, 0);
            this.proxySettingsControl.LookAndFeel.SkinName = "Caramel";
            this.proxySettingsControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.proxySettingsControl.Name = "proxySettingsControl";
            this.proxySettingsControl.Size = new System.Drawing.Size(341, 178);
            this.proxySettingsControl.TabIndex = 0;
            // 
            // saveSimpleButton
            // 
            this.saveSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveSimpleButton.Image = global::ImportTool.Properties.Resources.ok;
            this.saveSimpleButton.Location = new System.Drawing.Point(177, 249);
            this.saveSimpleButton.Name = "saveSimpleButton";
            this.saveSimpleButton.Size = new System.Drawing.Size(85, 30);
            this.saveSimpleButton.TabIndex = 1;
            this.saveSimpleButton.Text = "Save";
            this.saveSimpleButton.Click += new System.EventHandler(this.saveSimpleButton_Click);
            // 
            // cancelSimpleButton
            // 
            this.cancelSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelSimpleButton.Image = global::ImportTool.Properties.Resources.cancel;
            this.cancelSimpleButton.Location = new System.Drawing.Point(272, 249);
            this.cancelSimpleButton.Name = "cancelSimpleButton";
            this.cancelSimpleButton.Size = new System.Drawing.Size(85, 30);
            this.cancelSimpleButton.TabIndex = 2;
            this.cancelSimpleButton.Text = "Cancel";
            this.cancelSimpleButton.Click += new System.EventHandler(this.cancelSimpleButton_Click);
            // 
            // setToDefaultSimpleButton
            // 
            this.setToDefaultSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.setToDefaultSimpleButton.Location = new System.Drawing.Point(12, 249);
            this.setToDefaultSimpleButton.Name = "setToDefaultSimpleButton";
            this.setToDefaultSimpleButton.Size = new System.Drawing.Size(89, 30);
            this.setToDefaultSimpleButton.TabIndex = 3;
            this.setToDefaultSimpleButton.Text = "Set to default";
            this.setToDefaultSimpleButton.Click += new System.EventHandler(this.setToDefaultSimpleButton_Click);
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 291);
            this.Controls.Add(this.setToDefaultSimpleButton);
            this.Controls.Add(this.cancelSimpleButton);
            this.Controls.Add(this.saveSimpleButton);
            this.Controls.Add(this.xtraTabControl);
            this.Name = "OptionsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.generalXtraTabPage.ResumeLayout(false);
            this.updateXtraTabPage.ResumeLayout(false);
            this.proxyXtraTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraEditors.SimpleButton saveSimpleButton;
        private DevExpress.XtraEditors.SimpleButton cancelSimpleButton;
        private DevExpress.XtraTab.XtraTabPage generalXtraTabPage;
        private DevExpress.XtraTab.XtraTabPage updateXtraTabPage;
        private DevExpress.XtraTab.XtraTabPage proxyXtraTabPage;
        private ImportTool.Controls.ProxySettingsControl proxySettingsControl;
        private ImportTool.Controls.GeneralSettingsControl generalSettingsControl;
        private DevExpress.XtraEditors.SimpleButton setToDefaultSimpleButton;
        private ImportTool.Controls.UpdatesSettingsControl updatesSettingsControl1;
    }
}
