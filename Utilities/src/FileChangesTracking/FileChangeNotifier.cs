/*
 * Declares three kinds of file change and a callback that receives the change kind, the changed
 * path and a second path.
 */
using System.Collections.Concurrent;

namespace Utilities.FileChangesTracking
{
    public enum FileChangeType
    {
        FileChanged,
        FileDeleted,
        FileRenamed
    }

    public delegate void FileChangeHandler(FileChangeType changeType, string changedPath, string newPath);
}
