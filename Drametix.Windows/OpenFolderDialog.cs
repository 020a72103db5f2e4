namespace Drametix.Windows
{
    /// <summary>
    /// Shows the system dialog for picking a folder.
    /// </summary>
    public static class OpenFolderDialog
    {
        /// <summary>
        /// Asks for a folder.
        /// </summary>
        /// <returns>The chosen folder, or an empty string when the dialog is cancelled.</returns>
        public static string GetFolder()
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return string.Empty;

                return dialog.SelectedPath;
            }
        }
    }
}
