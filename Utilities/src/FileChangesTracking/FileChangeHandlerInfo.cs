namespace Utilities.FileChangesTracking
{
    /// <summary>
    /// Class storing handler information for subscription to a tracker.
    /// </summary>
    public class FileChangeHandlerInfo
    {
        /// <summary>
        /// Initializes a new instance of the FileChangeHandlerInfo class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="handler">The handler.</param>
        public FileChangeHandlerInfo(string fileName, FileChangeHandler handler)
        {
            // Only the name is kept; the folder is given by the subscription holding this entry.
            FileName = fileName;
            Handler = handler;
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the handler.
        /// </summary>
        /// <value>The handler.</value>
        public FileChangeHandler Handler { get; private set; }
    }
}
