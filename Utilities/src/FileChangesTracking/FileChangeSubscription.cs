using System;
using System.Collections.Generic;
using System.IO;

namespace Utilities.FileChangesTracking
{
    /// <summary>
    /// A class to store the data relative to one subscription of a folder path.
    /// </summary>
    public class FileChangeSubscription
    {
        /// <summary>
        /// Initializes a new instance of the FileChangeSubscription class.
        /// </summary>
        /// <param name="watcher"><see cref="FileSystemWatcher"/> instance.</param>
        public FileChangeSubscription(FileSystemWatcher watcher)
        {
            // One subscription per watched folder; the watcher is shared by every handler in
            // Handlers.
            Watcher = watcher;
            // Keyed by the Guid returned from registration, so the same callback can be registered
            // more than once.
            Handlers = new Dictionary<Guid, FileChangeHandlerInfo>();
        }

        /// <summary>
        /// Gets the watcher.
        /// </summary>
        /// <value>The watcher.</value>
        public FileSystemWatcher Watcher { get; private set; }

        /// <summary>
        /// Gets the callback handlers.
        /// </summary>
        /// <value>The handlers.</value>
        public Dictionary<Guid, FileChangeHandlerInfo> Handlers { get; private set; }
    }
}
