namespace Drametix.Windows
{
    /// <summary>
    /// Shows the system dialog for picking files to open.
    /// </summary>
    public static class OpenFileDialog
    {
        /// <summary>
        /// Asks for one file.
        /// </summary>
        /// <param name="filter">The file filter, e.g. "AGS files (*.ags)|*.ags".</param>
        /// <returns>The chosen path, or an empty string when the dialog is cancelled.</returns>
        public static string GetFile(string filter)
        {
            string[] files = GetFiles(filter, false);
            return files.Length == 0 ? string.Empty : files[0];
        }

        /// <summary>
        /// Asks for one or more files.
        /// </summary>
        /// <param name="filter">The file filter.</param>
        /// <param name="multiselect">Whether more than one file may be chosen.</param>
        /// <returns>The chosen paths, or an empty array when the dialog is cancelled.</returns>
        public static string[] GetFiles(string filter, bool multiselect)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = filter;
                dialog.Multiselect = multiselect;
                dialog.CheckFileExists = true;

                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return new string[0];

                return dialog.FileNames;
            }
        }
    }
}
