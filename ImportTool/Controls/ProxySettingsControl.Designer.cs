namespace ImportTool.Controls
{
    partial class ProxySettingsControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.useProxyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.proxyPasswordTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.proxyUsernameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.proxyUseCredentialCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.proxyPortTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.proxyUrlTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.useProxyCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyPasswordTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyUsernameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyUseCredentialCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyPortTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyUrlTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // useProxyCheckEdit
            // 
            this.useProxyCheckEdit.Location = new System.Drawing.Point(20, 15);
            this.useProxyCheckEdit.Name = "useProxyCheckEdit";
            this.useProxyCheckEdit.Properties.Caption = "Use Proxy";
            this.useProxyCheckEdit.Size = new System.Drawing.Size(173, 19);
            this.useProxyCheckEdit.TabIndex = 29;
            this.useProxyCheckEdit.CheckedChanged += new System.EventHandler(this.useProxyCheckEdit_CheckedChanged);
            // 
            // proxyPasswordTextEdit
            // 
            this.proxyPasswordTextEdit.Location = new System.Drawing.Point(77, 128);
            this.proxyPasswordTextEdit.Name = "proxyPasswordTextEdit";
            this.proxyPasswordTextEdit.Properties.UseSystemPasswordChar = true;
            this.proxyPasswordTextEdit.Size = new System.Drawing.Size(247, 20);
            this.proxyPasswordTextEdit.TabIndex = 28;
            // 
            // proxyUsernameTextEdit
            // 
            this.proxyUsernameTextEdit.Location = new System.Drawing.Point(77, 103);
            this.proxyUsernameTextEdit.Name = "proxyUsernameTextEdit";
            this.proxyUsernameTextEdit.Size = new System.Drawing.Size(247, 20);
            this.proxyUsernameTextEdit.TabIndex = 27;
            // 
            // proxyUseCredentialCheckEdit
            // 
            this.proxyUseCredentialCheckEdit.Location = new System.Drawing.Point(75, 77);
            this.proxyUseCredentialCheckEdit.Name = "proxyUseCredentialCheckEdit";
            this.proxyUseCredentialCheckEdit.Properties.Caption = "Use credential";
            this.proxyUseCredentialCheckEdit.Size = new System.Drawing.Size(173, 19);
            this.proxyUseCredentialCheckEdit.TabIndex = 26;
            this.proxyUseCredentialCheckEdit.CheckedChanged += new System.EventHandler(this.proxyUseCredentialCheckEdit_CheckedChanged);
            // 
            // proxyPortTextEdit
            // 
            this.proxyPortTextEdit.EditValue = "80";
            this.proxyPortTextEdit.Location = new System.Drawing.Point(284, 51);
            this.proxyPortTextEdit.Name = "proxyPortTextEdit";
            this.proxyPortTextEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.proxyPortTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.proxyPortTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.proxyPortTextEdit.Properties.Mask.EditMask = "d";
            this.proxyPortTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.proxyPortTextEdit.Properties.NullText = "80";
            this.proxyPortTextEdit.Size = new System.Drawing.Size(40, 20);
            this.proxyPortTextEdit.TabIndex = 25;
            // 
            // proxyUrlTextEdit
            // 
            this.proxyUrlTextEdit.Location = new System.Drawing.Point(77, 51);
            this.proxyUrlTextEdit.Name = "proxyUrlTextEdit";
            this.proxyUrlTextEdit.Properties.Mask.AutoComplete = DevExpress.XtraEditors.Mask.AutoCompleteType.None;
            this.proxyUrlTextEdit.Properties.Mask.EditMask = "(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])";
            this.proxyUrlTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.proxyUrlTextEdit.Properties.Mask.ShowPlaceHolders = false;
            this.proxyUrlTextEdit.Properties.NullValuePrompt = "IP address";
            this.proxyUrlTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.proxyUrlTextEdit.Size = new System.Drawing.Size(171, 20);
            this.proxyUrlTextEdit.TabIndex = 24;
            this.proxyUrlTextEdit.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.proxyUrlTextEdit_InvalidValue);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(254, 54);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(24, 13);
            this.labelControl5.TabIndex = 23;
            this.labelControl5.Text = "Port:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(26, 54);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(45, 13);
            this.labelControl3.TabIndex = 22;
            this.labelControl3.Text = "Proxy IP:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(21, 131);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(50, 13);
            this.labelControl2.TabIndex = 21;
            this.labelControl2.Text = "Password:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(21, 106);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(52, 13);
            this.labelControl1.TabIndex = 20;
            this.labelControl1.Text = "Username:";
            // 
            // ProxySettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.useProxyCheckEdit);
            this.Controls.Add(this.proxyPasswordTextEdit);
            this.Controls.Add(this.proxyUsernameTextEdit);
            this.Controls.Add(this.proxyUseCredentialCheckEdit);
            this.Controls.Add(this.proxyPortTextEdit);
            this.Controls.Add(this.proxyUrlTextEdit);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Name = "ProxySettingsControl";
            this.Size = new System.Drawing.Size(340, 178);
            ((System.ComponentModel.ISupportInitialize)(this.useProxyCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyPasswordTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyUsernameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyUseCredentialCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyPortTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proxyUrlTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit useProxyCheckEdit;
        private DevExpress.XtraEditors.TextEdit proxyPasswordTextEdit;
        private DevExpress.XtraEditors.TextEdit proxyUsernameTextEdit;
        private DevExpress.XtraEditors.CheckEdit proxyUseCredentialCheckEdit;
        private DevExpress.XtraEditors.TextEdit proxyPortTextEdit;
        private DevExpress.XtraEditors.TextEdit proxyUrlTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}
