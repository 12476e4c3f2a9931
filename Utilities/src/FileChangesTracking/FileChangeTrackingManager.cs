using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Utilities.FileChangesTracking
{
    /// <summary>
    /// A static class which provides an easier mechanism on file changes tracking.
    /// The handlers are not registered on the object but on absolute paths.
    /// A handler is attached to a folder (yet one watcher can register multiple handlers).
    /// The same handler can be subscribes to several folders.
    /// </summary>
    public static class FileChangeTrackingManager
    {
        /// <summary>
        /// Registers a filesystem change handler. A watcher is registered for the folder containing the file
        /// (if it doesn't exist). The action is registered for this watcher.
        /// Careful with handlers when used on file conflict based on last modified file property
        /// (the handler will be called every time a attribute is changed, so updating ModifiedTime property)
        /// Use the <see cref="GetLastChanges"/> to handle a more thorough read.
        /// </summary>
        /// <param name="filePath">File on which handler will be registered.</param>
        /// <param name="changeHandler">Action to take subscribe <see cref="FileSystemWatcher.Changed"/> event.</param>
        /// <returns>Handler Id, which allows to unsubscribe this particular handler.</returns>
        public static Guid RegisterFileHandler(string filePath, FileChangeHandler changeHandler)
        {
            // A path ending in a separator has no file name and is rejected before any watcher is
            // made.
            if (string.IsNullOrEmpty(Path.GetFileName(filePath)))
            {
                throw new ArgumentException("Given file-path does not correspond to a file.");
            }

            string fileName = Path.GetFileName(filePath),
                   dirName = Path.GetDirectoryName(filePath);

            // One watcher per folder; further files in that folder only add a handler entry.
            if (!s_watchers.ContainsKey(dirName))
            {
                var newWatcher = new FileSystemWatcher(Path.GetDirectoryName(filePath))
                {
                    IncludeSubdirectories = false,
                    Filter = string.Empty,
                    NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.LastAccess,
                    EnableRaisingEvents = false
                };

                // The shared static delegates are attached so the same instances can later be
                // detached in UnsubscribeWatcher.
                newWatcher.Changed += s_fileChangedHandler;
                newWatcher.Deleted += s_fileDeletedHandler;
                newWatcher.Renamed += s_fileRenamedHandler;
                // Events are turned on only after all three handlers are attached, so no early
                // event is lost.
                newWatcher.EnableRaisingEvents = true;
                s_watchers.Add(dirName, new FileChangeSubscription(newWatcher));
            }

            var handlerId = Guid.NewGuid();
            // Handlers keep only the file name; notifications are matched by name within the
            // folder.
            s_watchers[dirName].Handlers.Add(handlerId, new FileChangeHandlerInfo(fileName, changeHandler));

            return handlerId;
        }

        /// <summary>
        /// Unsubscribes the change handler.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="handlerId">Handler Id.</param>
        public static void UnsubscribeChangeHandler(string filePath, Guid handlerId)
        {
            if (string.IsNullOrEmpty(Path.GetFileName(filePath)))
            {
                throw new ArgumentException("Given file-path does not correspond to a file.");
            }

            // Throws KeyNotFoundException when no watcher exists for the folder.
            var watcher = s_watchers[Path.GetDirectoryName(filePath)];
            watcher.Handlers.Remove(handlerId);

            // The watcher is torn down once its last handler is gone.
            if (!watcher.Handlers.Any())
            {
                RemoveWathcer(filePath);
            }
        }

        /// <summary>
        /// Removes the wathcer for folder containing the specified folder or file.
        /// This action is not to be done manually normally, unless you want to kill a watcher on purpose. 
        /// The manager manages automatically its lifetime.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public static void RemoveWathcer(string filePath)
        {
            var path = Path.GetDirectoryName(filePath);
            // Must run before the dictionary removal, since UnsubscribeWatcher looks the watcher
            // up by key.
            UnsubscribeWatcher(path);
            s_watchers.Remove(path);
        }

        /// <summary>
        /// Removes all watchers. This action is not to be done manually normally, unless you want to kill a watcher on purpose. 
        /// The manager manages automatically its lifetime.
        /// </summary>
        public static void RemoveAllWatchers()
        {
            // Only detaches here; the dictionary is cleared after the loop so it is not changed
            // during enumeration.
            foreach (var watcher in s_watchers)
            {
                UnsubscribeWatcher(watcher.Key);
            }
            s_watchers.Clear();
        }

        /// <summary>
        /// Unsubscribes all handlers from watcher, stops it raising events and disposes it.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        private static void UnsubscribeWatcher(string folderPath)
        {
            if (!s_watchers.ContainsKey(folderPath))
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Trying to remove a non registered watcher for path {0}", folderPath));

            var watcher = s_watchers[folderPath].Watcher;
            // Events stop before the handlers are detached, so no late event arrives
            // half-unsubscribed.
            watcher.EnableRaisingEvents = false;
            watcher.Changed -= s_fileChangedHandler;
            watcher.Deleted -= s_fileDeletedHandler;
            watcher.Renamed -= s_fileRenamedHandler;
            watcher.Dispose();
        }

        /// <summary>
        /// A watcher is registered with folder path as key.
        /// </summary>
        private static readonly Dictionary<string, FileChangeSubscription> s_watchers = new Dictionary<string, FileChangeSubscription>();

        /// <summary>
        /// List of files and changes recorded by subscribed watchers.
        /// </summary>
        private static readonly HashSet<FileChangeNotification> s_changedFileEvents = new HashSet<FileChangeNotification>();

        /// <summary>
        /// Synchronization object for <see cref="s_changedFileEvents"/>.
        /// </summary>
        private static readonly object s_changesListSync = new object();

        private static readonly FileSystemEventHandler s_fileChangedHandler = (sender, args) =>
        {
            // Watcher events arrive on thread pool threads, so every access to the set takes this
            // lock.
            lock (s_changesListSync)
                s_changedFileEvents.Add(new FileChangeNotification(args.FullPath, FileChangeType.FileChanged));
        };

        private static readonly FileSystemEventHandler s_fileDeletedHandler = (sender, args) =>
        {
            lock (s_changesListSync)
                s_changedFileEvents.Add(new FileChangeNotification(args.FullPath, FileChangeType.FileDeleted));
        };

        private static readonly RenamedEventHandler s_fileRenamedHandler = (sender, args) =>
        {
            lock (s_changesListSync)
                s_changedFileEvents.Add(new FileChangeNotification(args.OldFullPath, FileChangeType.FileRenamed, args.FullPath));
        };

        /// <summary>
        /// Gets the last file changes byt the files subscribed through watchers.
        /// The list is automatically cleared.
        /// </summary>
        /// <returns>The recorded changes.</returns>
        public static List<FileChangeNotification> GetLastChanges()
        {
            lock (s_changesListSync)
            {
                // Copy and clear happen under one lock so no event is lost between them; repeated
                // events collapse in the set.
                var copy = s_changedFileEvents.ToList();
                s_changedFileEvents.Clear();
                return copy;
            }
        }

        /// <summary>
        /// Notifies subscribers by raising callbacks.
        /// </summary>
        public static void NotifySubscribers()
        {
            // Events are collected in the background and dispatched only when this is called, on
            // the caller's thread.
            foreach (var change in GetLastChanges())
            {
                var folderPath = Path.GetDirectoryName(change.FilePath);
                var fileName = Path.GetFileName(change.FilePath);
                // A change whose folder watcher was removed after the event was recorded has no
                // subscribers left, so it is skipped.
                FileChangeSubscription folderInfo;
                if (!s_watchers.TryGetValue(folderPath, out folderInfo))
                    continue;

                // Name comparison is ordinal and case-sensitive.
                foreach (var handlerInfo in folderInfo.Handlers.Values.Where(handlerInfo => handlerInfo.FileName.Equals(fileName)))
                {
                    handlerInfo.Handler(change.ChangeEssence, change.FilePath, change.NewPath);
                }
            }
        }
    }
}
