/*
 * Runs the options dialog, whose tab pages hold settings controls derived from
 * baseSettingsControl. Save walks the tab pages in order, validating and then saving each such
 * control, and finally writes the shared Settings to the local settings path. The first invalid
 * control stops the walk and brings its tab to the front. Cancel, and any exception during save,
 * call Settings.RevertSettings. Reset loads defaults into Settings and then has each control
 * reload from them.
 */
using System;
using File.Core;
using Drametix.Logger;
using ImportTool.Controls;

namespace ImportTool.Forms
{
    public partial class OptionsForm : baseForm
    {
        public OptionsForm()
        {
            InitializeComponent();
        }

        private void cancelSimpleButton_Click(object sender, EventArgs e)
        {
            Settings.RevertSettings();

            Close();
        }

        private void saveSimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                //get settings controls
                foreach (DevExpress.XtraTab.XtraTabPage tabPage in xtraTabControl.TabPages)
                {
                    foreach (System.Windows.Forms.Control control in tabPage.Controls)
                    {
                        if (control is baseSettingsControl)
                        {
                            // When the walk stops, controls on earlier tabs have already run
                            // OnSaveSettings. Nothing here undoes that, and the dialog stays open.
                            if (((baseSettingsControl)control).OnValidateSettings())
                            {
                                ((baseSettingsControl)control).OnSaveSettings();
                            }
                            else
                            {
                                // Parent is the tab page being iterated, so this cast holds for
                                // direct children of a tab.
                                xtraTabControl.SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)control.Parent;
                                return;
                            }
                        }
                    }
                }

                // Reached only when every settings control has validated.
                Settings.SaveSettings(Application.LocalSettingsPath);
                Close();
            }
            catch (Exception ex)
            {
                Settings.RevertSettings();
                Log.Error(String.Format("Message: {0} StackTrace: {1}", ex.Message, ex.StackTrace));
                DevExpress.XtraEditors.XtraMessageBox.Show(this, ex.Message, "Error");
            }
        }

        private void setToDefaultSimpleButton_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.DialogResult.Yes != DevExpress.XtraEditors.XtraMessageBox.Show(this, "Are you sure you want to set settings to default values?", "Reset settings", System.Windows.Forms.MessageBoxButtons.YesNo))
            {
                return;
            }

            // The defaults must be in Settings before the controls reload; otherwise the controls
            // would show the old values.
            Settings.LoadDefaultSettings();

            //get settings controls
            foreach (DevExpress.XtraTab.XtraTabPage tabPage in xtraTabControl.TabPages)
            {
                foreach (System.Windows.Forms.Control control in tabPage.Controls)
                {
                    if (control is baseSettingsControl)
                    {
                        ((baseSettingsControl)control).OnLoadSettings();
                    }
                }
            }
        }
    }
}
