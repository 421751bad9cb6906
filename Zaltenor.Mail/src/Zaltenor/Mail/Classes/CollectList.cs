using System.Collections.Generic;

namespace Zaltenor.Mail.Classes
{
    /// <summary>
    /// List of collected objects. 
    /// Can be used to retrieve amount of all objects.
    /// </summary>
    public class CollectList : IEnumerable<CollectPath>
    {
        /// <summary>
        /// Should be used in where an E-Mail is inside a PST. Value: 0
        /// </summary>
        public const long EmailInPST = 0;

        /// <summary>
        /// The list holds one entry per added path; m_count counts items separately and can differ
        /// from the number of paths.
        /// </summary>
        private List<CollectPath> m_list = new List<CollectPath>();
        private long m_count = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectList"/> class.
        /// </summary>
        public CollectList()
        {
        }

        /// <summary>
        /// Adds the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void Add(string path)
        {
            m_list.Add(new CollectPath(path));

            // Container paths are listed but not counted, because their contents are counted
            // through links.
            if (Helper.IsMailContainer(path))
                return;
            m_count++;
        }

        /// <summary>
        /// Adds the specified link.
        /// </summary>
        /// <param name="link">The link.</param>
        public void Add( MailLink link )
        {
            // Links with the same source path are merged into one CollectPath, so a PST is listed
            // once with all of its entry ids.
            CollectPath path = FindPath( link.SourcePath );

            // A new path created with an empty entry id has null entries, so LoadAll is true.
            if ( path == null )
                m_list.Add( new CollectPath( link.SourcePath, link.EntryId ) );
            else
                path.AddEntry( link.EntryId );

            // add count
            if ( link.SourceFormat != MailFileFormat.PST) 
                m_count++;
            else if (!string.IsNullOrEmpty(link.EntryId))
                m_count++;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            m_list.Clear();
            m_count = 0;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public long Count
        {
            get { return m_count; }
        }

        /// <summary>
        /// Finds the path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public CollectPath FindPath(string path)
        {
            CollectPath targetPath = null;
            // Matching uses ordinal, case-sensitive string equality, so paths that differ only in
            // case become separate entries.
            foreach (CollectPath cpath in m_list)
            {
                if (cpath.Path == path)
                {
                    targetPath = cpath;
                    break;
                }
            }
            return targetPath;
        }

        /// <summary>
        /// Returns an enumerator over the collected paths.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<CollectPath> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    /// <summary>
    /// Path and Entries, which are split of the path
    /// </summary>
    public class CollectPath
    {
        private string m_path;
        private List<string> m_entries;

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectPath"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public CollectPath(string path)
        {
            m_path = path;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectPath"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="entry">The entry.</param>
        public CollectPath(string path, string entry)
        {
            m_path = path;
            if (!string.IsNullOrEmpty(entry))
                m_entries = new List<string> { entry };
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            get { return m_path; }
        }

        /// <summary>
        /// Gets the entries.
        /// </summary>
        /// <value>The entries.</value>
        public string[] Entries
        {
            // Returns a copy, or null when all entries are to be loaded.
            get { return m_entries?.ToArray(); }
        }

        /// <summary>
        /// Gets a value indicating whether [load all].
        /// </summary>
        /// <value><c>true</c> if [load all]; otherwise, <c>false</c>.</value>
        public bool LoadAll
        {
            // A null list means the whole source is loaded, not just selected entries.
            get { return m_entries == null; }
        }

        /// <summary>
        /// Adds the entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public void AddEntry(string entry)
        {
            // An empty entry switches the path to load everything and drops any ids already
            // collected. Later ids leave it loading everything.
            if (string.IsNullOrEmpty(entry))
                m_entries = null;
            else if (m_entries != null)
                m_entries.Add(entry);
        }
    }
}
