using System;
using System.IO;

namespace Utilities.FileChangesTracking
{
    /// <summary>
    /// Represents a file change notification from <see cref="FileSystemWatcher"/>.
    /// </summary>
    public class FileChangeNotification : IEquatable<FileChangeNotification>
    {
        /// <summary>
        /// Initializes a new instance of the FileChangeNotification class.
        /// </summary>
        /// <param name="filePath">Result of <see cref="FileSystemEventArgs.FullPath"/> or <see cref="RenamedEventArgs.OldFullPath"/>.</param>
        /// <param name="changeEssence">Type of change.</param>
        /// <param name="newPath"><see cref="RenamedEventArgs.FullPath"/>, specify null if not used.</param>
        public FileChangeNotification(string filePath, FileChangeType changeEssence, string newPath = null)
        {
            // FilePath must not be null, since Equals and GetHashCode call members on it.
            FilePath = filePath;
            ChangeEssence = changeEssence;
            NewPath = newPath;
        }

        /// <summary>
        /// Gets the <see cref="FileSystemEventArgs.FullPath"/> (or <see cref="RenamedEventArgs.OldFullPath"/>) of the modified file.
        /// </summary>
        /// <value>The full path.</value>
        public string FilePath { get; private set; }
        /// <summary>
        /// Gets the change essence.
        /// </summary>
        /// <value>The change essence.</value>
        public FileChangeType ChangeEssence { get; private set; }
        /// <summary>
        /// Gets the <see cref="RenamedEventArgs.FullPath"/> will null if <see cref="ChangeEssence"/> is not 
        /// <see cref="FileChangeType.FileRenamed"/>.
        /// </summary>
        /// <value>The new path.</value>
        public string NewPath { get; private set; }

        #region IEquatable Members

        /// <summary>
        /// Determines whether the specified <see cref="FileChangeNotification" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="FileChangeNotification" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="FileChangeNotification" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FileChangeNotification other)
        {
            if (other == null)
                return false;
            // NewPath is left out, so two renames of the same file to different targets compare
            // equal and only one is kept in a set.
            return FilePath.Equals(other.FilePath) &&
                   ChangeEssence.Equals(other.ChangeEssence);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var notif2 = obj as FileChangeNotification;
            if (notif2 != null)
                return this.Equals(notif2);
            // Reached only for other types, where this falls back to reference equality.
            return object.ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, so equal notifications always hash alike.
            return FilePath.GetHashCode() ^
                   ChangeEssence.GetHashCode();
        }

        #endregion
    }
}
