/*
 * Shows one side of an XML comparison as a TreeView. A chosen path is validated, and the file is
 * loaded into an XDocument and a ParsedXmlTree; then the tree is rebuilt recursively with one node
 * per element and per attribute. Each node carries a NodeInformation tag. Its XML path is looked
 * up in XmlOnlyHere, XmlOnlyThere and XmlDifferences to set a comparison type, and ColorNode turns
 * that type plus three flags into colours. Those dictionaries and FileViewerRole are read only
 * while the tree is built, so they take effect if set before FilePath is assigned or
 * RefreshXmlTree runs. Selecting a node raises OnDiffNodeSelected so a counterpart view can call
 * EnsureNodeVisibleByXmlPath. The diff buttons and Find walk the tree lazily from the selected
 * node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Utilities;
using Xompare.Helpers;

namespace Xompare
{
    public partial class XmlFileTreeControl : UserControl
    {
        /// <summary>
        /// Fixed palette read only by ColorNode: foreground colours show a node's comparison type,
        /// and background colours show group variance, counterpart selection, search hits and the
        /// removed or added side of a block change.
        /// </summary>
        private static readonly Color s_naturalForeColor = Color.Black;
        private static readonly Color s_naturalBackColor = Color.White;
        private static readonly Color s_groupVarianceColor = Color.FromArgb(0xFF, 0xCA, 0xFA, 0xFF);
        private static readonly Color s_onlyOriginalColor = Color.Red;
        private static readonly Color s_onlyTargetColor = Color.FromArgb(0xFF, 0x00, 0xD0, 0x00);
        private static readonly Color s_differentColor = Color.MediumPurple;
        private static readonly Color s_counterPartDiffColor = Color.Yellow;
        private static readonly Color s_searchMark = Color.DarkOrange;
        private static readonly Color s_blockAdded = Color.FromArgb(0xFF, 0xEB, 0xFF, 0xE3);
        private static readonly Color s_blockRemoved = Color.FromArgb(0xFF, 0xFF, 0xE2, 0xE2);

        #region Properties

        /// <summary>
        /// Raised after a valid new path is stored but before the tree is rebuilt, so subscribers
        /// run while the old tree is still shown.
        /// </summary>
        public event Action OnFilePathChanged;
        /// <summary>
        /// Raised from treeXml_AfterSelect with the selected node's XML path, not its displayed
        /// tree path.
        /// </summary>
        public event Action<string> OnDiffNodeSelected;

        /// <summary>
        /// Nodes highlighted by EnsureNodeVisibleByXmlPath as counterparts of a selection
        /// elsewhere; the list is emptied on the next such call and on any selection in this tree.
        /// </summary>
        private readonly List<TreeNode> m_markedNodes = new List<TreeNode>();
        /// <summary>
        /// Every next-difference, previous-difference and Find action clears this list before
        /// adding at most one hit, so at most one node is search-marked at a time.
        /// </summary>
        private readonly List<TreeNode> m_searchResult = new List<TreeNode>();

        /// <summary>
        /// Starts with an empty name so the getter never returns null and
        /// labeledTextFilePath_Validated can compare against it before any file is loaded.
        /// </summary>
        private NameAndLabel m_filePath = new NameAndLabel(String.Empty);
        private XDocument m_xmlDoc;
        /// <summary>
        /// Pre-parse of m_xmlDoc using the default key for the file's extension; KeyedXmlRecord
        /// uses it to build record paths during tree population and marking.
        /// </summary>
        private ParsedXmlTree m_records;

        /// <summary>
        /// Shared by the two recursive search iterators: false until the walk passes the start
        /// node, so the criteria are tested only on nodes after it in the search direction.
        /// </summary>
        private bool m_searchHitStartPoint = false;

        /// <summary>
        /// Assigning null is ignored; otherwise the path is validated before anything is stored.
        /// </summary>
        public NameAndLabel FilePath
        {
            get { return m_filePath; }
            set
            {
                if (value == null)
                    return;

                // ValidateFilePath returns the absolute path on success and, as a side effect, has
                // already set FileXmlDocument and PreParseInformation, which RefreshXmlTree below
                // depends on.
                string filePath = ValidateFilePath(value.Name);
                if (String.IsNullOrEmpty(filePath))
                {
                    // On an empty result the text box is put back to the stored path and no event
                    // is raised, so an invalid entry leaves the previous file displayed.
                    labeledTextFilePath.InternalText = m_filePath.Name;
                    labeledTextFilePath.Refresh();
                    return;
                }

                // Stores the absolute path from validation, not the typed text, together with the
                // caller's label.
                m_filePath = new NameAndLabel(filePath, value.Label);
                OnFilePathChanged(); // Notify subscribers
                labeledTextFilePath.InternalText = m_filePath.Name;
                labeledTextFilePath.Label = m_filePath.Label;
                labeledTextFilePath.Refresh();

                // Rebuild comes last so the notification and label update happen before the
                // potentially long tree population.
                RefreshXmlTree();
            }
        }

        public XDocument FileXmlDocument { get { return m_xmlDoc; } private set { m_xmlDoc = value; } }
        /// <summary>
        /// Filled by ValidateFilePath; MarkNode and PopulateTreeElement pass it to every
        /// KeyedXmlRecord they create.
        /// </summary>
        public ParsedXmlTree PreParseInformation { get { return m_records; } internal set { m_records = value; } }
        /// <summary>
        /// Decides colours for OnlyHere and block-change nodes, the file dialog title, and which
        /// record counts as removed in attribute block detection.
        /// </summary>
        public FileComparisonRole FileViewerRole { get; set; }
        /// <summary>
        /// Records found only in this file, keyed by path; a node counts as OnlyHere when its path
        /// is a key here and its record is in the set.
        /// </summary>
        public IReadOnlyDictionary<string, ComparableSet<KeyedXmlRecord>> XmlOnlyHere { get; set; }
        /// <summary>
        /// Read only by the attribute block detection in PopulateTreeElement, where it is paired
        /// with XmlOnlyHere.
        /// </summary>
        public IReadOnlyDictionary<string, ComparableSet<KeyedXmlRecord>> XmlOnlyThere { get; set; }
        /// <summary>
        /// Paths whose records differ between the files; for attribute comparison Item1 is taken as
        /// the removed and Item2 as the added record.
        /// </summary>
        public IReadOnlyDictionary<string, Tuple<ComparableSet<KeyedXmlRecord>, ComparableSet<KeyedXmlRecord>>> XmlDifferences { get; set; }
        #endregion

        /// <summary>
        /// Builds the designer layout, then attaches the node icons.
        /// </summary>
        public XmlFileTreeControl()
        {
            InitializeComponent();

            // Load embedded resources
            Assembly current = Assembly.GetExecutingAssembly();

            treeXml.PathSeparator = "/";
            treeXml.ImageList = new ImageList();
            // Image index 0 must be the element icon and index 1 the attribute icon, because
            // element nodes are created with image 0 and attribute nodes with image 1; the order
            // of these two Add calls matters.
            treeXml.ImageList.Images.Add(Image.FromStream(AssemblyInfo.GetEmbeddedObjectStream(current, XompareResourceNames.CElementImageName)));
            treeXml.ImageList.Images.Add(Image.FromStream(AssemblyInfo.GetEmbeddedObjectStream(current, XompareResourceNames.CAttributeImageName)));
        }

        #region Methods

        /// <summary>
        /// Highlights the nodes matching an XML path from the other view. It tries the exact path
        /// first, then the path with its first key removed. That key-free fallback is used only
        /// when it yields exactly one node. The first match is scrolled into view; otherwise a
        /// warning is traced.
        /// </summary>
        internal void EnsureNodeVisibleByXmlPath(string xmlPath)
        {
            List<TreeNode> foundNodes = new List<TreeNode>();
            FindNodeByXmlPath(xmlPath, foundNodes);

            // If there were no results, try to guess the key-free path
            if(!foundNodes.Any())
            {
                FindNodeByXmlPath(KeyedXmlRecord.GetElementPathWithoutFirstKey(xmlPath), foundNodes);

                // If more than 1 node found, using the key-free path is not safe, clear the list
                if (foundNodes.Count > 1)
                    foundNodes.Clear();
            }

            // Old counterpart marks are cleared even when nothing is found, so a stale highlight
            // never stays after a new selection on the other side.
            ClearNodeCollection(m_markedNodes, node => node.IsCounterChosen = false);

            if (foundNodes.Any())
            {
                NodeInformation info;
                foreach (TreeNode node in foundNodes)
                {
                    info = node.Tag as NodeInformation;
                    if (info != null)
                    {
                        info.IsCounterChosen = true;
                        ColorNode(node);
                        m_markedNodes.Add(node);
                    }
                }

                foundNodes.First().EnsureVisible(); // Bring the first node into view
            }
            else
            {
                Trace.TraceWarning("Could not find tree nodes in {0} tree, XML path {1}", FileViewerRole, xmlPath);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from FileXmlDocument; a document without a root leaves the
        /// current nodes untouched. The root is marked before its children are built, and
        /// PopulateTreeElement may later change it to GroupVariance once its descendants are known.
        /// </summary>
        internal void RefreshXmlTree()
        {
            if(FileXmlDocument.Root == null)
                return;

            treeXml.Nodes.Clear();

            // The root path is a single combined segment from the root's qualified name;
            // FindNodeByXmlPath compares the first segment of searched paths against it.
            TreeNode rootNode = new TreeNode(FileXmlDocument.Root.Name.LocalName, 0, 0)
            {
                Tag = new NodeInformation()
                {
                    XmlPath = ParsedXmlTree.CombinePath(new[] { FileXmlDocument.Root.Name.ToString() })
                }
            };

            MarkNode(rootNode, FileXmlDocument.Root);
            treeXml.Nodes.Add(rootNode);
            PopulateTreeElement(rootNode, FileXmlDocument.Root);
        }

        /// <summary>
        /// Returns the absolute path when the file exists, is not reported as a directory, and
        /// parses as XML; otherwise it logs why and returns an empty string. Parsing is part of the
        /// check: a successful load replaces FileXmlDocument and PreParseInformation.
        /// </summary>
        internal string ValidateFilePath(string filePath)
        {
            // Validate Path
            if (String.IsNullOrEmpty(filePath))
                return String.Empty;

            string fileFullPath;
            try
            {
                // GetFullPath throws on malformed paths, for example ones with invalid characters,
                // which is turned into a logged error and an empty result.
                fileFullPath = Path.GetFullPath(filePath);
            }
            catch(Exception ex)
            {
                LogUi.LogError("Given file name '{0}' is not valid, Error: {1}", filePath, ex.Message);
                return String.Empty;
            }

            if(!File.Exists(fileFullPath))
            {
                LogUi.LogError("File '{0}' does not exist.", fileFullPath);
                return String.Empty;
            }

            if(File.GetAttributes(fileFullPath) == FileAttributes.Directory)
            {
                LogUi.LogError("Path '{0}' is a directory.", fileFullPath);
                return String.Empty;
            }

            // Validate XML content
            try
            {
                // DTDs are parsed, but with a null XmlResolver no external DTD or entity is
                // fetched; whitespace-only text is skipped so it does not appear as element
                // values.
                System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings
                {
                    DtdProcessing = System.Xml.DtdProcessing.Parse,
                    XmlResolver = null,
                    IgnoreWhitespace = true
                };
                using (FileStream fileStream = File.OpenRead(fileFullPath))
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fileStream, readerSettings))
                {
                    FileXmlDocument = XDocument.Load(reader);
                }
                string fileExtension = Path.GetExtension(fileFullPath);
                // The default key is looked up by an extension pattern; for example a path ending
                // in ".xml" gives "*.xml".
                PreParseInformation = new ParsedXmlTree(FileXmlDocument, Controller.GetDefaultKey("*" + fileExtension));
            }
            catch(System.Xml.XmlException ex)
            {
                LogUi.LogError("XML file '{0}' is invalid: {1}", fileFullPath, ex.Message);
                return String.Empty;
            }
            catch(Exception ex)
            {
                LogUi.LogFatal(ex.Message);
                return String.Empty;
            }

            return fileFullPath;
        }

        /// <summary>
        /// Entry point for path lookup, with results added to matchedNodes. The path is split into
        /// a head segment and a remainder at element 1. Only when the head equals the root's first
        /// segment and a remainder exists does matching continue among the root's children at depth
        /// 1. A path naming only the root matches nothing.
        /// </summary>
        private void FindNodeByXmlPath(string xmlPath, List<TreeNode> matchedNodes)
        {
            // Only the first top-level node is searched.
            TreeNode root = treeXml.Nodes[0]; // Simple XML file with single root node
            string[] xmlPathSeparated = ParsedXmlTree.SplitPath(xmlPath, 2);
            string rootXmlPath = ((NodeInformation)root.Tag).XmlPath;

            // If root nodes match, start searching. The root nodes themselves are never matched
            if (xmlPathSeparated.First().Equals(ParsedXmlTree.SplitPath(rootXmlPath).First()) 
                && xmlPathSeparated.Count() > 1)
            {
                FindNodeByXmlPath(root, xmlPathSeparated[1], 1, matchedNodes);
            }
        }

        /// <summary>
        /// One recursion level over root's direct children. A child is a candidate when the segment
        /// at index depth of its own stored XmlPath equals the head of the remaining path, either
        /// as-is or with its first key stripped. If the remainder is a single segment, all
        /// candidates are results; otherwise each candidate is searched one level deeper with the
        /// rest.
        /// </summary>
        private void FindNodeByXmlPath(TreeNode root, string xmlPath, int depth, List<TreeNode> result)
        {
            string[] xmlPathSeparated = ParsedXmlTree.SplitPath(xmlPath, 2);
            if (!xmlPathSeparated.Any())
                return;

            IEnumerable<TreeNode> nodes = root.Nodes.Cast<TreeNode>();
            if (!nodes.Any())
            {
                // A node with no children is itself added as a result, even if path segments
                // remain, so lookup resolves to the deepest existing node on that branch.
                result.Add(root);
                return;
            }

            // Node level inspection
            Func<TreeNode, bool> potentialMatch = node =>
            {
                string[] nodePathSeparated = ParsedXmlTree.SplitPath(((NodeInformation)node.Tag).XmlPath);
                // A child whose stored path has only depth segments or fewer has no segment at
                // this depth; for example, at depth 2 a child needs at least three segments, and
                // its third is compared.
                if (nodePathSeparated.Count() <= depth)
                    return false;

                string potentialPath = nodePathSeparated[depth];
                if (potentialPath.Equals(xmlPathSeparated.First()))
                    return true;

                // Only the tree node's segment has its key stripped; the searched segment is
                // compared unchanged.
                potentialPath = KeyedXmlRecord.GetElementPathWithoutFirstKey(potentialPath);

                return potentialPath.Equals(xmlPathSeparated.First());
            };

            IEnumerable<TreeNode> potentialMatches = nodes.Where(potentialMatch);

            // If we've searched through the entire XML path, accept the matched nodes
            if (xmlPathSeparated.Count() == 1)
            {
                result.AddRange(potentialMatches);
                return;
            }

            // Otherwise continue recursively
            foreach (TreeNode matchedNode in potentialMatches)
            {
                FindNodeByXmlPath(matchedNode, xmlPathSeparated[1], depth + 1, result);
            }
        }

        /// <summary>
        /// For each node with a NodeInformation tag, resets the given flag and recolours the node
        /// so the highlight disappears. The list is then emptied, and nodes without a tag are
        /// dropped without recolouring.
        /// </summary>
        private void ClearNodeCollection(List<TreeNode> nodeCollection, Action<NodeInformation> nodeClearAction)
        {
            NodeInformation info;
            foreach (TreeNode markedNode in nodeCollection)
            {
                info = markedNode.Tag as NodeInformation;
                if (info != null)
                {
                    nodeClearAction(info);
                    ColorNode(markedNode);
                }
            }
            nodeCollection.Clear();
        }

        /// <summary>
        /// Titles the file dialog by side and assigns the chosen file to FilePath, which validates
        /// and rebuilds. A cancelled dialog leaves FileName empty, so nothing changes.
        /// </summary>
        private void UserChooseFileInput()
        {
            // Create new and instantiate
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                switch (FileViewerRole)
                {
                    case FileComparisonRole.OriginSide:
                        fileDialog.Title = "Choose the original XML file";
                        break;
                    case FileComparisonRole.TargetSide:
                        fileDialog.Title = "Choose the target XML file";
                        break;
                    default:
                        // An unknown role is logged but the dialog is still shown, just without a
                        // side-specific title.
                        LogUi.LogFatal("There's no such role '{0}'", FileViewerRole);
                        break;
                }

                fileDialog.ShowDialog();

                if (!String.IsNullOrEmpty(fileDialog.FileName))
                    FilePath = new NameAndLabel(fileDialog.FileName);
            }
        }

        /// <summary>
        /// Adds attribute nodes, then child element nodes, under node, recursing depth-first. Each
        /// child is marked before it is populated. Afterwards a Natural node with any non-Natural
        /// direct child becomes GroupVariance. Because the check runs after all children are
        /// complete, variance rises level by level: a changed leaf turns its parent GroupVariance,
        /// that parent then turns the grandparent, up to the root.
        /// </summary>
        private void PopulateTreeElement(TreeNode node, XElement xNode)
        {
            NodeInformation parentInformation = (NodeInformation)node.Tag;
            string xmlPath = parentInformation.XmlPath;

            KeyedXmlRecord removedXmlRecord;
            KeyedXmlRecord addedXmlRecord;

            // Handle the parent's attribute list
            if (xNode.HasAttributes)
            {
                // Sift out changes to child attributes
                bool immediateAttributeChange = XmlDifferences != null && XmlDifferences.ContainsKey(xmlPath);

                string potentialPath = KeyedXmlRecord.GetElementPathWithoutFirstKey(xmlPath);
                List<KeyValuePair<string, ComparableSet<KeyedXmlRecord>>> removedRecordInfo; 
                List<KeyValuePair<string, ComparableSet<KeyedXmlRecord>>> addedRecordInfo;

                // Node may have changed attribute locations, detect this common case to avoid breaking blocks
                bool attributeBlockChange = false;
                // Detects an element whose record appears as one removal plus one addition under
                // the same key-free path, with a key matching either of them; the pair is then
                // compared attribute by attribute below.
                if (XmlOnlyHere != null && XmlOnlyThere != null)
                {
                    // Is the key the same for both
                    string key = KeyedXmlRecord.GetKeyFromElementPath(xmlPath);

                    removedRecordInfo = XmlOnlyHere.Where(item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key)
                                                                    .Equals(potentialPath)).ToList();
                    addedRecordInfo = XmlOnlyThere.Where(item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key)
                                                                    .Equals(potentialPath)).ToList();

                    // For example, exactly one here-only and one there-only record with the same
                    // key-free path, where the element's key equals the here-only key, gives true;
                    // two candidates on either side give false.
                    attributeBlockChange = (removedRecordInfo.Count == 1 && addedRecordInfo.Count == 1 &&
                                            (key.Equals(KeyedXmlRecord.GetKeyFromElementPath(removedRecordInfo.First().Key))
                                            || key.Equals(KeyedXmlRecord.GetKeyFromElementPath(addedRecordInfo.First().Key))));
                }

                // Populate Different{Attribute} Set
                CollectionComparer<XName, string> attributeSetInformation = null;
                if (immediateAttributeChange)
                {
                    // Only the first record of each side's set is compared.
                    removedXmlRecord = XmlDifferences[xmlPath].Item1.First();
                    addedXmlRecord = XmlDifferences[xmlPath].Item2.First();

                    // Attribute name to value maps for each record; XML forbids duplicate
                    // attribute names on one element, so ToDictionary sees unique keys.
                    attributeSetInformation = new CollectionComparer<XName, string>(
                        removedXmlRecord.Element.Attributes().ToDictionary(recordAttribute => recordAttribute.Name, recordAttribute => recordAttribute.Value),
                            addedXmlRecord.Element.Attributes().ToDictionary(recordAttribute => recordAttribute.Name, recordAttribute => recordAttribute.Value));
                }

                // Populate Only{Attribute} Set
                CollectionComparer<XName, string> immediateReplacementInformation = null;
                if (attributeBlockChange)
                {
                    // On the origin side the here-only record is the removed one; on the target
                    // side it is the added one. This keeps OnlyOriginal and OnlyTarget in MarkNode
                    // aligned with FileViewerRole.
                    if(FileViewerRole == FileComparisonRole.OriginSide)
                    {
                        removedXmlRecord = XmlOnlyHere.Where(item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key)
                                                                    .Equals(potentialPath)).First().Value.First();
                        addedXmlRecord = XmlOnlyThere.Where(item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key)
                                                                    .Equals(potentialPath)).First().Value.First();
                    }
                    else
                    {
                        addedXmlRecord = XmlOnlyHere.Where(item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key)
                                                                    .Equals(potentialPath)).First().Value.First();
                        removedXmlRecord = XmlOnlyThere.Where(item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key)
                                                                    .Equals(potentialPath)).First().Value.First();
                    }

                    immediateReplacementInformation = new CollectionComparer<XName, string>(
                        removedXmlRecord.Element.Attributes().ToDictionary(recordAttribute => recordAttribute.Name, recordAttribute => recordAttribute.Value),
                        addedXmlRecord.Element.Attributes().ToDictionary(recordAttribute => recordAttribute.Name, recordAttribute => recordAttribute.Value));
                }

                foreach (XAttribute attribute in xNode.Attributes())
                {
                    // Attribute nodes use image 1 and display "name => value".
                    TreeNode attributeNode = new TreeNode(attribute.Name.LocalName + " => " + attribute.Value, 1, 1)
                    {
                        Tag = new NodeInformation()
                        {
                            XmlPath = ParsedXmlTree.CombinePath(new[] { xmlPath, attribute.Name.ToString() }),
                            IsInBlockChange = parentInformation.IsInBlockChange // Inherit the block state, no need to process a parent if change has ocurred
                        }
                    };

                    // Both markings can apply to one attribute; the second call can upgrade the
                    // type to OnlyHere or Difference but never resets it to Natural.
                    if(immediateAttributeChange)
                    {
                        MarkNode(attributeNode, attribute.Name, attributeSetInformation);
                    }

                    if(attributeBlockChange)
                    {
                        MarkNode(attributeNode, attribute.Name, immediateReplacementInformation);
                    }

                    if(!immediateAttributeChange && !attributeBlockChange)
                    {
                        // Unchanged attributes are still coloured so an inherited block-change
                        // background is shown.
                        ColorNode(attributeNode);
                    }

                    node.Nodes.Add(attributeNode);
                }
            }

            // Handle child element list
            foreach (XElement childNode in xNode.Elements())
            {
                // Only leaf elements with text show a value: an element with text 5 and no
                // children shows "name => 5", while an element with child elements shows only its
                // name.
                string childNodeText = String.Format("{0}{1}", childNode.Name.LocalName,
                    childNode.HasElements || String.IsNullOrEmpty(childNode.Value) ? String.Empty : " => " + childNode.Value);

                string xmlFullPath = ParsedXmlTree.CombinePath(new[] { xmlPath, childNode.Name.ToString() });

                TreeNode childTreeNode = new TreeNode(childNodeText, 0, 0)
                {
                    Tag = new NodeInformation()
                    {
                        XmlPath = KeyedXmlRecord.IsRecord(childNode) ? new KeyedXmlRecord(PreParseInformation, xmlFullPath, childNode).RecordPath : xmlFullPath,
                        IsInBlockChange = parentInformation.IsInBlockChange // Inherit the block state, no need to process a parent if change has ocurred
                    }
                };

                // Marking must precede population because MarkNode can set IsInBlockChange, and
                // the grandchildren created inside PopulateTreeElement copy that flag from this
                // node.
                MarkNode(childTreeNode, childNode);
                node.Nodes.Add(childTreeNode);
                PopulateTreeElement(childTreeNode, childNode);
            }

            // Mark parent nodes with variant children
            if (parentInformation.ComparisonType == NodeRepresentation.Natural)
            {
                // Every child added above has a NodeInformation tag, so the direct cast holds.
                bool notAllNodesNatural = node.Nodes.Cast<TreeNode>().Any(child => ((NodeInformation)child.Tag).ComparisonType != NodeRepresentation.Natural);
                if (notAllNodesNatural)
                {
                    parentInformation.ComparisonType = NodeRepresentation.GroupVariance;
                    ColorNode(node);
                }
            }
        }

        /// <summary>
        /// Marks an attribute node from a CollectionComparer. It becomes OnlyHere when the
        /// attribute exists only on this view's side, or Difference when its value differs;
        /// otherwise its type is left as is. The node is recoloured in every case.
        /// </summary>
        private void MarkNode(TreeNode node, XName attributeName, CollectionComparer<XName, string> comparer)
        {
            NodeInformation information = node.Tag as NodeInformation;
            if (information == null)
            {
                Trace.TraceError("Cannot mark XML attribute tree-node {0}.", node.FullPath);
                return;
            }

            // && binds tighter than ||, so each side-only check is paired with its own role.
            if(comparer.OnlyOriginal.ContainsKey(attributeName) && FileViewerRole == FileComparisonRole.OriginSide
                || comparer.OnlyTarget.ContainsKey(attributeName) && FileViewerRole == FileComparisonRole.TargetSide)
            {
                information.ComparisonType = NodeRepresentation.OnlyHere;
                ColorNode(node);
                return;
            }

            if(comparer.Differences.ContainsKey(attributeName))
                information.ComparisonType = NodeRepresentation.Difference;
            
            ColorNode(node);
        }

        /// <summary>
        /// Marks an element node from the comparison dictionaries. It becomes OnlyHere when its
        /// path is in XmlOnlyHere and its record is in that set, or when no element is given;
        /// Difference wins when the path is in XmlDifferences. Only the OnlyHere outcome sets
        /// IsInBlockChange, which descendants created later inherit.
        /// </summary>
        private void MarkNode(TreeNode node, XElement xmlNode)
        {
            NodeInformation information = node.Tag as NodeInformation;
            if (information == null)
            {
                Trace.TraceError("Cannot mark XML element tree-node {0}.", node.FullPath);
                return;
            }

            string xmlPath = information.XmlPath;
            // Built only for the membership test against the here-only set.
            KeyedXmlRecord localRecord = xmlNode == null ? null : new KeyedXmlRecord(PreParseInformation, xmlPath, xmlNode);

            if (XmlOnlyHere != null && XmlOnlyHere.ContainsKey(xmlPath) && (xmlNode == null || XmlOnlyHere[xmlPath].Contains(localRecord)))
            {
                if (XmlDifferences != null && XmlDifferences.ContainsKey(xmlPath))
                    information.ComparisonType = NodeRepresentation.Difference;
                else
                {
                    information.ComparisonType = NodeRepresentation.OnlyHere;
                    information.IsInBlockChange = true;
                }
            }

            // Covers differing paths that are not here-only, and applies after the OnlyHere branch
            // so Difference always wins.
            if (XmlDifferences != null && XmlDifferences.ContainsKey(xmlPath))
                information.ComparisonType = NodeRepresentation.Difference;
                
            ColorNode(node);
        }

        /// <summary>
        /// Sets the foreground from the comparison type; GroupVariance sets a background instead.
        /// The final background follows this priority: counterpart choice, search hit, block change
        /// (removed colour on the origin side, added on the target side), kept group-variance
        /// colour, then white.
        /// </summary>
        private void ColorNode(TreeNode node)
        {
            NodeInformation information = node.Tag as NodeInformation;
            if (information == null)
            {
                Trace.TraceError("Could not colorize node '{0}', no information.", node.Text);
                return;
            }

            // Node Color
            switch (information.ComparisonType)
            {
                case NodeRepresentation.Natural:
                    node.ForeColor = s_naturalForeColor;
                    break;
                case NodeRepresentation.OnlyHere:
                    switch (FileViewerRole)
                    {
                        case FileComparisonRole.OriginSide:
                            node.ForeColor = s_onlyOriginalColor;
                            break;
                        case FileComparisonRole.TargetSide:
                            node.ForeColor = s_onlyTargetColor;
                            break;
                        default:
                            LogUi.LogFatal("Unrecognized 'FileComparisonRole' value '{0}'", FileViewerRole);
                            break;
                    }
                    break;
                case NodeRepresentation.Difference:
                    node.ForeColor = s_differentColor;
                    break;
                case NodeRepresentation.GroupVariance:
                    // Setting this before the background chain lets a GroupVariance node regain
                    // its colour when a search or counterpart flag is cleared, since the chain
                    // then keeps it.
                    node.BackColor = s_groupVarianceColor;
                    break;
                default:
                    LogUi.LogFatal("Unrecognized 'NodeRepresentation' value '{0}'", information);
                    break;
            }

            // Node Background
            node.BackColor = information.IsCounterChosen ? s_counterPartDiffColor
                : information.IsSearchResult ? s_searchMark
                : information.IsInBlockChange ? FileViewerRole == FileComparisonRole.OriginSide ? s_blockRemoved : s_blockAdded
                // Don't override the group variance color
                : node.BackColor != s_groupVarianceColor ? s_naturalBackColor
                : node.BackColor;
        }

        /// <summary>
        /// Starts a lazy walk from the first root node. The flag starts true only when the search
        /// begins at the root. The iterators change m_searchHitStartPoint as they are enumerated,
        /// and callers take only the first item.
        /// </summary>
        private IEnumerable<TreeNode> FindNodeByCriteria(SearchDirection direction, TreeNode startNode, Predicate<TreeNode> criteria)
        {
            TreeNode rootNode = treeXml.Nodes[0];
            m_searchHitStartPoint = (rootNode == startNode);

            return direction == SearchDirection.Forward ? FindNextNodeByCriteria(rootNode, startNode, criteria)
                : FindPrevNodeByCriteria(rootNode, startNode, criteria);
        }

        /// <summary>
        /// Pre-order walk: the flag turns on when the start node is reached, so the start node is
        /// never returned but every later node is tested. For example, tree R(A(A1),B) started at A
        /// tests A1, then B.
        /// </summary>
        private IEnumerable<TreeNode> FindNextNodeByCriteria(TreeNode rootNode, TreeNode startNode, Predicate<TreeNode> criteria)
        {
            if (rootNode == startNode)
            {
                // We try to find a node that matches the criteria, but we search forward!
                m_searchHitStartPoint = true;
            }
            else
            {
                if (m_searchHitStartPoint && criteria(rootNode))
                    yield return rootNode;
            }

            foreach (TreeNode childNode in rootNode.Nodes
                .Cast<TreeNode>()
                .SelectMany(node => FindNextNodeByCriteria(node, startNode, criteria)))
            {
                yield return childNode;
            }
        }

        /// <summary>
        /// Visits children last to first before the node itself, which is the exact reverse of the
        /// pre-order walk. For R(A(A1),B) started at A, B, A1 and A are passed untested and R is
        /// tested. Started at the root, the flag is already set, so the whole tree is scanned from
        /// its last node.
        /// </summary>
        private IEnumerable<TreeNode> FindPrevNodeByCriteria(TreeNode rootNode, TreeNode startNode, Predicate<TreeNode> criteria)
        {
            foreach (TreeNode childNode in rootNode.Nodes
                .Cast<TreeNode>()
                .Reverse()
                .SelectMany(node => FindPrevNodeByCriteria(node, startNode, criteria)))
            {
                yield return childNode;
            }

            if (rootNode == startNode)
            {
                // We try to find a node that matches the criteria, but we search backward!
                m_searchHitStartPoint = true;
            }
            else
            {
                if (m_searchHitStartPoint && criteria(rootNode))
                    yield return rootNode;
            }
        }
        #endregion

        #region Event Handling
        private void buttonChooseFile_Click(object sender, EventArgs e)
        {
            UserChooseFileInput();
        }

        /// <summary>
        /// Reassigns only when the text actually changed, so leaving the box without editing does
        /// not reload the file; invalid text is reverted by the setter.
        /// </summary>
        private void labeledTextFilePath_Validated(object sender, EventArgs e)
        {
            if (!labeledTextFilePath.InternalText.Equals(FilePath.Name))
                FilePath = new NameAndLabel(labeledTextFilePath.InternalText);
        }

        /// <summary>
        /// Menu actions apply to the selected node and do nothing when no node is selected.
        /// </summary>
        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = treeXml.SelectedNode;
            if (selectedNode != null)
            {
                selectedNode.ExpandAll();
                selectedNode.EnsureVisible();
            }
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = treeXml.SelectedNode;
            if (selectedNode != null)
            {
                // Collapse recursively
                selectedNode.Collapse();
                selectedNode.EnsureVisible();
            }
        }

        private void expandHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = treeXml.SelectedNode;
            if (selectedNode != null)
            {
                // Expand current node
                selectedNode.Expand();
                selectedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Logs both the display path, built from node texts joined by "/", and the stored XML
        /// path; the two differ for attributes (shown as "name =&gt; value") and can differ for
        /// record elements.
        /// </summary>
        private void showPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = treeXml.SelectedNode;
            if(selectedNode != null)
            {
                LogUi.LogInfo("Tree representation path: {0}{1}XML path: {2}",
                    selectedNode.FullPath, Environment.NewLine, ((NodeInformation)selectedNode.Tag).XmlPath);
            }
        }

        /// <summary>
        /// Notifies listeners with the selected node's XML path, then clears counterpart marks in
        /// this tree, since the user has now chosen a node here.
        /// </summary>
        private void treeXml_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = treeXml.SelectedNode;
            if (selectedNode != null)
            {
                NodeInformation information = selectedNode.Tag as NodeInformation;
                if (information != null)
                {
                    OnDiffNodeSelected(information.XmlPath);
                }
            }

            ClearNodeCollection(m_markedNodes, node => node.IsCounterChosen = false);
        }

        private void treeXml_Leave(object sender, EventArgs e)
        {
            // Null node selection event
            treeXml.SelectedNode = null;
        }

        /// <summary>
        /// Clears the previous hit and searches forward from the selected node, or from the root
        /// when none is selected. It stops at the first node whose own type is OnlyHere or
        /// Difference; GroupVariance ancestors are skipped.
        /// </summary>
        private void buttonNextDiff_Click(object sender, EventArgs e)
        {
            if (treeXml.Nodes.Count > 0)
            {
                // Unmark old nodes
                ClearNodeCollection(m_searchResult, node => node.IsSearchResult = false);

                TreeNode startNode = treeXml.SelectedNode ?? treeXml.Nodes[0];
                IEnumerator<TreeNode> nodes = FindNodeByCriteria(SearchDirection.Forward, startNode,
                    node => (((NodeInformation)node.Tag).ComparisonType != NodeRepresentation.Natural) && ((((NodeInformation)node.Tag).ComparisonType != NodeRepresentation.GroupVariance))).GetEnumerator();
                if (nodes.MoveNext())
                {
                    // Selecting the node raises AfterSelect, which notifies listeners and clears
                    // counterpart marks before the hit is flagged and recoloured.
                    treeXml.SelectedNode = nodes.Current;
                    ((NodeInformation)nodes.Current.Tag).IsSearchResult = true;
                    m_searchResult.Add(nodes.Current);
                    ColorNode(nodes.Current);
                }
                else
                {
                    LogUi.LogInfo("Reached the end of the XML tree, there are no more differences.");
                }
            }
        }

        /// <summary>
        /// Mirror of buttonNextDiff_Click using the backward walk, with the same criteria.
        /// </summary>
        private void buttonPrevDiff_Click(object sender, EventArgs e)
        {
            if (treeXml.Nodes.Count > 0)
            {
                // Unmark old nodes
                ClearNodeCollection(m_searchResult, node => node.IsSearchResult = false);

                TreeNode startNode = treeXml.SelectedNode ?? treeXml.Nodes[0];
                IEnumerator<TreeNode> nodes = FindNodeByCriteria(SearchDirection.Backward, startNode,
                    node => ((NodeInformation)node.Tag).ComparisonType != NodeRepresentation.Natural && ((NodeInformation)node.Tag).ComparisonType != NodeRepresentation.GroupVariance).GetEnumerator();
                if (nodes.MoveNext())
                {
                    treeXml.SelectedNode = nodes.Current;
                    ((NodeInformation)nodes.Current.Tag).IsSearchResult = true;
                    m_searchResult.Add(nodes.Current);
                    ColorNode(nodes.Current);
                }
                else
                {
                    LogUi.LogInfo("Reached the start of the XML tree, there are no more differences.");
                }
            }
        }

        /// <summary>
        /// Prompts for text and selects the first node after the start node whose displayed text
        /// contains it, using a case-sensitive ordinal match; the search always runs forward.
        /// </summary>
        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The start node is captured before the dialog opens, and an empty or cancelled search
            // leaves the current hit marked.
            TreeNode startNode = treeXml.SelectedNode ?? treeXml.Nodes[0];

            using (FindForm searchDialog = new FindForm())
            {
                if (searchDialog.ShowDialog() != DialogResult.OK || String.IsNullOrEmpty(searchDialog.textSearch.Text))
                    return;

                // Unmark old nodes
                ClearNodeCollection(m_searchResult, node => node.IsSearchResult = false);

                IEnumerator<TreeNode> nodes = FindNodeByCriteria(SearchDirection.Forward, startNode, node => node.Text.Contains(searchDialog.textSearch.Text)).GetEnumerator();
                if(nodes.MoveNext())
                {
                    treeXml.SelectedNode = nodes.Current;
                    ((NodeInformation)nodes.Current.Tag).IsSearchResult = true;
                    m_searchResult.Add(nodes.Current);
                    ColorNode(nodes.Current);
                }
                else
                {
                    LogUi.LogInfo("Reached the start of the XML tree, there are no more results.");
                }
            }
        }
        #endregion
    }
}
