namespace Calvalin.Mbm
{
    /// <summary>
    /// Result of IUserMessage.ShowSaveFileDialog
    /// </summary>
    public class MbmFileDialogResult
    {
        /// <summary>
        /// Gets or sets the dialog result.
        /// </summary>
        /// <value>The dialog result.</value>
        public MbmDialogResult DialogResult { get; set; }
        /// <summary> 
        /// Gets the name of file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MbmFileDialogResult"/> class.
        /// </summary>
        public MbmFileDialogResult()
        {
            // FileName starts empty rather than null, so callers can read it without a null check
            // even when no file was chosen.
            FileName = "";
        }
    }
}
