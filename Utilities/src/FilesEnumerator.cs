/*
 * Keeps path entries keyed by absolute path and expands them into a flat list of file paths. Add
 * and Remove only edit the entries; PrepareFileList must run afterwards to rebuild Paths, which
 * until then holds the previous result, or nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Utilities
{
    public class FilesEnumerator
    {
        /// <summary>
        /// List of paths from which to generate file paths.
        /// </summary>
        private readonly Dictionary<string, PathEntryAttributes> m_pathEntries = new Dictionary<string, PathEntryAttributes>();

        /// <summary>
        /// Result of the last PrepareFileList call; Add and Remove leave it unchanged.
        /// </summary>
        private readonly List<string> m_paths = new List<string>();

        #region Methods

        public void Add(string path, PathEntryAttributes pathAttributes)
        {
            if (pathAttributes == null) throw new ArgumentNullException("pathAttributes");
            var absolutePath = Path.GetFullPath(path);

            if (m_pathEntries.ContainsKey(absolutePath))
            {
                var item = m_pathEntries[absolutePath];
                // A repeated path keeps its first attributes object and appends the new pattern,
                // e.g. "*.txt" then "*.log" gives "*.txt;*.log"; the new IsDirectory and
                // IsRecursive values are ignored, and the caller's first object is the one
                // changed.
                item.FilePattern += PathEntryAttributes.FilePatternsSeparator + pathAttributes.FilePattern;
            }
            else
            {
                m_pathEntries.Add(absolutePath, pathAttributes);
            }
        }

        public void Remove(string path)
        {
            // Normalized the same way as in Add, so relative and absolute forms of a path find the
            // same entry.
            var absolutePath = Path.GetFullPath(path);
            if (!m_pathEntries.ContainsKey(absolutePath))
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "There's no path entry for '{0}' to remove.", path));

            m_pathEntries.Remove(absolutePath);
        }

        public void PrepareFileList()
        {
            m_paths.Clear();
            // A file entry gives its own path, a directory entry the files that its patterns
            // match; a file that several entries or patterns match is listed once.
            m_paths.AddRange(m_pathEntries.SelectMany(entry => !entry.Value.IsDirectory ? new[] { entry.Key } :
                entry.Value.FilePattern.Split(PathEntryAttributes.FilePatternsSeparator).SelectMany(pattern =>
                    Directory.GetFiles(entry.Key, pattern, entry.Value.IsRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)))
                .Distinct());
        }
        #endregion

        #region Properties

        public IEnumerable<string> Paths
        {
            get { return m_paths; }
        }

        #endregion
    }
}
