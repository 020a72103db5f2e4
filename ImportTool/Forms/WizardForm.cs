/*
 * Walks the user through choosing a project and then either importing one file or merging several,
 * and records each choice on a shared Project object. The page-changing handler reroutes or
 * cancels navigation based on the page being left and the direction. Two helper handlers open file
 * dialogs and fill in the project's file importer. One open-file dialog is shared by all steps.
 * The Finish handler reads the FileName that the project page's dialog left on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Drametix.Common;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.UserSkins;
using DevExpress.XtraWizard;
using System.IO;

namespace ImportTool.Forms
{
    /// <summary>
    /// Steps: project, then operation, then merge or import page, then completion. Opening an
    /// existing project skips straight to completion.
    /// </summary>
    public class WizardForm : baseForm
    {
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.WizardPage projectPage;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage;
        private DevExpress.XtraEditors.RadioGroup projectRadioGroup;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraWizard.WizardPage importerPage;
        private DevExpress.XtraEditors.RadioGroup importerRadioGroup;
        private DevExpress.XtraWizard.WizardPage actionPage;
        private DevExpress.XtraEditors.RadioGroup actionRadioGroup;
        private DevExpress.XtraWizard.WizardPage mergePage;
        private DevExpress.XtraEditors.RadioGroup filesRadioGroup;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shared wizard state. The handlers write the chosen project file, the importer or the
        /// merge file list here.
        /// </summary>
        public Project project;

        public WizardForm()
        {
            InitializeComponent();

            project = new Project();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.projectPage = new DevExpress.XtraWizard.WizardPage();
            this.projectRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.completionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.importerPage = new DevExpress.XtraWizard.WizardPage();
            this.importerRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.actionPage = new DevExpress.XtraWizard.WizardPage();
            this.actionRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.mergePage = new DevExpress.XtraWizard.WizardPage();
            this.filesRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.projectPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectRadioGroup.Properties)).BeginInit();
            this.importerPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.importerRadioGroup.Properties)).BeginInit();
            this.actionPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionRadioGroup.Properties)).BeginInit();
            this.mergePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filesRadioGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl.Controls.Add(this.projectPage);
            this.wizardControl.Controls.Add(this.completionWizardPage);
            this.wizardControl.Controls.Add(this.importerPage);
            this.wizardControl.Controls.Add(this.actionPage);
            this.wizardControl.Controls.Add(this.mergePage);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Image = ((System.Drawing.Image)(resources.GetObject("wizardControl.Image")));
            this.wizardControl.ImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.projectPage,
            this.actionPage,
            this.mergePage,
            this.importerPage,
            this.completionWizardPage});
            this.wizardControl.Size = new System.Drawing.Size(573, 324);
            this.wizardControl.Text = "Back";
            this.wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl_SelectedPageChanging);
            this.wizardControl.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl_FinishClick);
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.IntroductionText = "This wizard will help you through the process of importing data into GeODin Import Tool";
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.Size = new System.Drawing.Size(356, 168);
            this.welcomeWizardPage1.Text = "Welcome to the GeODin Import Tool wizard";
            // 
            // projectPage
            // 
            this.projectPage.Controls.Add(this.projectRadioGroup);
            this.projectPage.DescriptionText = "Please select existing project or create a new one.";
            this.projectPage.Name = "projectPage";
            this.projectPage.Size = new System.Drawing.Size(541, 179);
            this.projectPage.Text = "Create or open existing project";
            // 
            // projectRadioGroup
            // 
            this.projectRadioGroup.EditValue = true;
            this.projectRadioGroup.Location = new System.Drawing.Point(16, 35);
            this.projectRadioGroup.Name = "projectRadioGroup";
            this.projectRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.projectRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.projectRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.projectRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Create new project"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Open existing project")});
            this.projectRadioGroup.Size = new System.Drawing.Size(189, 93);
            this.projectRadioGroup.TabIndex = 0;
            // 
            // completionWizardPage
            // 
            this.completionWizardPage.Name = "completionWizardPage";
            this.completionWizardPage.Size = new System.Drawing.Size(356, 191);
            // 
            // importerPage
            // 
            this.importerPage.Controls.Add(this.importerRadioGroup);
            this.importerPage.DescriptionText = "Please select what kind of data would you like to import.";
            this.importerPage.Name = "importerPage";
            this.importerPage.Size = new System.Drawing.Size(541, 179);
            this.importerPage.Text = "Data import";
            // 
            // importerRadioGroup
            // 
            this.importerRadioGroup.EditValue = 2;
            this.importerRadioGroup.Location = new System.Drawing.Point(16, 35);
            this.importerRadioGroup.Name = "importerRadioGroup";
            this.importerRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.importerRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.importerRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.importerRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "AGS 3.1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "AGS 4.0")});
            this.importerRadioGroup.Size = new System.Drawing.Size(392, 88);
            this.importerRadioGroup.TabIndex = 0;
            this.importerRadioGroup.SelectedIndexChanged += new System.EventHandler(this.importerRadioGroup_SelectedIndexChanged);
            // 
            // actionPage
            // 
            this.actionPage.Controls.Add(this.actionRadioGroup);
            this.actionPage.DescriptionText = "Please select which operation would you like to perform.";
            this.actionPage.Name = "actionPage";
            this.actionPage.Size = new System.Drawing.Size(541, 179);
            this.actionPage.Text = "Operation type";
            // 
            // actionRadioGroup
            // 
            this.actionRadioGroup.EditValue = 1;
            this.actionRadioGroup.Location = new System.Drawing.Point(16, 35);
            this.actionRadioGroup.Name = "actionRadioGroup";
            this.actionRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.actionRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.actionRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.actionRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Import"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Merge (only for AGS4.0 files)")});
            this.actionRadioGroup.Size = new System.Drawing.Size(392, 88);
            this.actionRadioGroup.TabIndex = 1;
            // 
            // mergePage
            // 
            this.mergePage.Controls.Add(this.filesRadioGroup);
            this.mergePage.DescriptionText = "Please select folder or files you would like to merge";
            this.mergePage.Name = "mergePage";
            this.mergePage.Size = new System.Drawing.Size(541, 179);
            this.mergePage.Text = "AGS 4.0 file merging";
            // 
            // filesRadioGroup
            // 
            this.filesRadioGroup.EditValue = 1;
            this.filesRadioGroup.Location = new System.Drawing.Point(16, 35);
            this.filesRadioGroup.Name = "filesRadioGroup";
            this.filesRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.filesRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.filesRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.filesRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Entire folder"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Only selected files")});
            this.filesRadioGroup.Size = new System.Drawing.Size(392, 88);
            this.filesRadioGroup.TabIndex = 2;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // WizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 324);
            this.ControlBox = false;
            this.Controls.Add(this.wizardControl);
            this.Name = "WizardForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GeODin Import Tool wizard";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.projectPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.projectRadioGroup.Properties)).EndInit();
            this.importerPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.importerRadioGroup.Properties)).EndInit();
            this.actionPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionRadioGroup.Properties)).EndInit();
            this.mergePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filesRadioGroup.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the dialog only when "Open existing project" is selected. If the dialog is
        /// cancelled, the project is left as it was, so the page-changing check below cancels Next
        /// again.
        /// </summary>
        private void projectRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            openFileDialog.Filter = ImportTool.Properties.Resources.fileBrowser_projectfileFilter;
            // Cleared so that a name from an earlier pick is not offered as the default.
            openFileDialog.FileName = null;

            // EditValue holds a bool: true is "Create new project" and false is "Open existing
            // project".
            if (!(bool)projectRadioGroup.EditValue)
            {
                if (System.Windows.Forms.DialogResult.OK == openFileDialog.ShowDialog(this))
                {
                    project.IsNew = false;
                    project.ProjectFilePath = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// When a new project is chosen, nothing is loaded here and the project keeps what the
        /// earlier pages set.
        /// </summary>
        private void wizardControl_FinishClick(object sender, CancelEventArgs e)
        {
            // Loads from the dialog's last FileName, which the project page's dialog set.
            if(!(bool)projectRadioGroup.EditValue)
                project.Load(openFileDialog.FileName);
        }

        /// <summary>
        /// Each block reacts to one page being left in one direction. The two project-page forward
        /// blocks both run: the first may set Cancel, and the second may still set e.Page.
        /// </summary>
        private void wizardControl_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (e.PrevPage == projectPage && e.Direction == Direction.Forward)
            {
                // Choosing to open an existing project without a file yet picked keeps the user
                // here and shows the file dialog.
                if (!(bool)projectRadioGroup.EditValue && project.IsNew)
                {
                    e.Cancel = true;
                    projectRadioGroup_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }

            // For example, if "Open existing" is chosen and a file was already picked, IsNew is
            // false and Next jumps to the completion page. If "Create new" is chosen, IsNew is
            // reset and Next follows the normal page order to the operation page.
            if (e.PrevPage == projectPage && e.Direction == Direction.Forward)
            {
                // A project loaded from file needs no import step; choosing a new project drops a file
                // picked before.
                if ((bool)projectRadioGroup.EditValue)
                    project.IsNew = true;
                if (!project.IsNew)
                    e.Page = completionWizardPage;
            }

            if (e.PrevPage == importerPage && e.Direction == Direction.Forward)
            {
                // Tag is true only after a file was picked for the chosen format; until then, Next
                // stays on this page and reopens the dialog.
                if (importerPage.Tag == null || !(bool)importerPage.Tag)
                {
                    e.Cancel = true;
                    importerRadioGroup_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
            if (e.PrevPage == importerPage && e.Direction == Direction.Backward)
            {
                // Back goes to the operation page instead of the merge page listed before it.
                e.Page = actionPage;
            }

            // For example, choosing Import (index 0) goes to the importer page and skips the merge
            // page, which comes earlier in the page list.
            if (e.PrevPage == actionPage && e.Direction == Direction.Forward)
            {
                // Index 1 is "Merge", which holds only for AGS 4.0 files.
                if (actionRadioGroup.SelectedIndex == 1)
                    e.Page = mergePage;
                else
                    e.Page = importerPage;
            }

            if (e.PrevPage == mergePage && e.Direction == Direction.Forward)
            {
                // Stays cancelled unless at least two files are chosen.
                e.Cancel = true;

                // Stays null when either dialog is cancelled.
                string[] fileNames = null;
                if (filesRadioGroup.SelectedIndex == 0)
                {
                    // Lists only the top level of the chosen folder, not its subfolders.
                    if (System.Windows.Forms.DialogResult.OK == folderBrowserDialog.ShowDialog(this))
                        fileNames = Directory.GetFiles(folderBrowserDialog.SelectedPath, "*.ags");
                }
                else
                {
                    // Multiselect is left on for later uses of the shared dialog.
                    openFileDialog.Multiselect = true;
                    openFileDialog.Filter = ImportTool.Properties.Resources.fileBrowser_ags4fileFilter;
                    if (System.Windows.Forms.DialogResult.OK == openFileDialog.ShowDialog(this))
                        fileNames = openFileDialog.FileNames;
                }

                // A cancelled dialog leaves null; a single file is also rejected.
                if (fileNames == null || fileNames.Length < 2)
                {
                    XtraMessageBox.Show(
                        this,
                        "At least 2 files are needed for merging!",
                        ImportTool.Properties.Resources.file_merging,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    // The importer is built from the first file; every file is kept in
                    // ProjectFiles.
                    project.FileImporter = File.Importer.FileImporter.GetFileImporter(File.Importer.ImportType.AGS4, fileNames[0]);
                    project.ProjectFiles = fileNames;
                    e.Cancel = false;
                }

                // Set even when the move is cancelled. A cancelled change keeps the user on the
                // merge page.
                e.Page = completionWizardPage;
            }

            // If neither branch applies (a new project with Import chosen), Back follows the page
            // order to the importer page, which sits just before completion.
            if (e.PrevPage == completionWizardPage && e.Direction == Direction.Backward)
            {
                // Back goes to the page that led here: the project page for a project file, the
                // merge page for a merge.
                if (!project.IsNew)
                    e.Page = projectPage;
                else if (actionRadioGroup.SelectedIndex == 1)
                    e.Page = mergePage;
            }
        }

        /// <summary>
        /// Runs both when the format radio changes and when Next is pressed on the importer page
        /// without a file. Tag is reset first, so switching format voids an earlier pick until a
        /// new file is chosen.
        /// </summary>
        private void importerRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            openFileDialog.FileName = null;
            importerPage.Tag = false;
            // AGS 3.1 gets the AGS 3 filter; any other value gets the AGS 4 filter.
            openFileDialog.Filter = (File.Importer.ImportType.AGS3 == (File.Importer.ImportType)importerRadioGroup.EditValue) ? ImportTool.Properties.Resources.fileBrowser_ags3fileFilter : ImportTool.Properties.Resources.fileBrowser_ags4fileFilter;

            // If the dialog is cancelled, Tag stays false and FileImporter keeps any earlier
            // value.
            if (System.Windows.Forms.DialogResult.OK == openFileDialog.ShowDialog(this))
            {
                // EditValue 2 or 3 is cast directly to ImportType.
                project.FileImporter = File.Importer.FileImporter.GetFileImporter((File.Importer.ImportType)importerRadioGroup.EditValue, openFileDialog.FileName);
                importerPage.Tag = true;
            }
        }
    }
}
