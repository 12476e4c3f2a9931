/*
 * Describes one path entry: whether it is a directory, its ';'-separated file patterns, and
 * whether a directory search goes into subfolders.
 */
namespace Utilities
{
    public class PathEntryAttributes
    {
        public const char FilePatternsSeparator = ';';

        #region Constructors

        public PathEntryAttributes(bool isDirectory = false, string filePattern = "*.*", bool isRecursive = false)
        {
            IsDirectory = isDirectory;
            FilePattern = filePattern;
            IsRecursive = isRecursive;
        }

        #endregion

        #region Properties

        public bool IsDirectory { get; private set; }

        /// <summary>
        /// The internal setter lets FilesEnumerator append patterns when the same path is added
        /// again.
        /// </summary>
        public string FilePattern { get; internal set; }

        public bool IsRecursive { get; private set; }

        #endregion

    }
}
