namespace Drametix.Windows
{
    /// <summary>
    /// Shows the system dialog for choosing where to save a file.
    /// </summary>
    public static class SaveFileDialog
    {
        /// <summary>
        /// Asks for the path of a file to save.
        /// </summary>
        /// <param name="filter">The file filter.</param>
        /// <returns>The chosen path, or an empty string when the dialog is cancelled.</returns>
        public static string SaveFile(string filter)
        {
            return SaveFile(filter, string.Empty);
        }

        /// <summary>
        /// Asks for the path of a file to save, suggesting a name.
        /// </summary>
        /// <param name="filter">The file filter.</param>
        /// <param name="defaultName">The file name the dialog starts with.</param>
        /// <returns>The chosen path, or an empty string when the dialog is cancelled.</returns>
        public static string SaveFile(string filter, string defaultName)
        {
            using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.Filter = filter;
                dialog.FileName = defaultName;
                // The callers ask themselves when the file exists.
                dialog.OverwritePrompt = false;

                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return string.Empty;

                return dialog.FileName;
            }
        }
    }
}
