using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Utilities;
using Xompare.Helpers;

namespace Xompare
{
    /// <summary>
    /// Shows two XML files side by side (origin left, target right), marks the differences of
    /// their records, and shows the values of a selected path of both sides under the trees.
    /// </summary>
    public partial class XmlFilesCompareControl : UserControl
    {
        public delegate void ComparedFilesChanged(string newName);
        public event ComparedFilesChanged OnComparedFilesChanged;

        private bool m_ignoreNameCase;
        private bool m_ignoreValueCase;
        private bool m_ignoreWhiteSpaces;

        /// <summary>
        /// Each side's XML objects by the path its tree gives their nodes, indexed by
        /// FileComparisonRole.
        /// </summary>
        private readonly Dictionary<string, XObject>[] m_xmlObjects = { new Dictionary<string, XObject>(), new Dictionary<string, XObject>() };

        public XmlFilesCompareControl()
        {
            InitializeComponent();
            // The value pane shows nothing until a node is selected.
            valuesCompare.OriginText = String.Empty;
            valuesCompare.TargetText = String.Empty;
        }

        public NameAndLabel OriginalXmlPath
        {
            get { return originTree.FilePath; }
            set { originTree.FilePath = value; }
        }

        public NameAndLabel TargetXmlPath
        {
            get { return targetTree.FilePath; }
            set { targetTree.FilePath = value; }
        }

        /// <summary>
        /// The records of the last comparison: only in the origin file, only in the target file,
        /// and the differing pairs (origin first).
        /// </summary>
        public ICollectionComparer<string, ComparableSet<KeyedXmlRecord>> Comparison { get; private set; }

        public void SetComparisonProps(bool ignoreNameCase, bool ignoreValueCase, bool ignoreWhiteSpaces)
        {
            m_ignoreNameCase = ignoreNameCase;
            m_ignoreValueCase = ignoreValueCase;
            m_ignoreWhiteSpaces = ignoreWhiteSpaces;
        }

        /// <summary>
        /// A null option keeps its stored value; a full reload reads both files from disk again.
        /// </summary>
        public void Reload(bool fullReload, bool? ignoreNameCase, bool? ignoreValueCase, bool? ignoreWhiteSpaces)
        {
            SetComparisonProps(ignoreNameCase ?? m_ignoreNameCase, ignoreValueCase ?? m_ignoreValueCase, ignoreWhiteSpaces ?? m_ignoreWhiteSpaces);
            if (fullReload)
            {
                originTree.ValidateFilePath(originTree.FilePath.Name);
                targetTree.ValidateFilePath(targetTree.FilePath.Name);
            }
            CompareFiles();
        }

        public void OnRemoval()
        {
            Comparison = null;
            foreach (Dictionary<string, XObject> xmlObjects in m_xmlObjects)
                xmlObjects.Clear();
        }

        private void CompareFiles()
        {
            if (originTree.FileXmlDocument == null || targetTree.FileXmlDocument == null)
                return;

            var comparer = new CollectionComparer<string, ComparableSet<KeyedXmlRecord>>(ParseFile(originTree).TreeRecords, ParseFile(targetTree).TreeRecords);
            MarkTree(originTree, comparer);
            comparer.SwitchSides();
            MarkTree(targetTree, comparer);
            comparer.SwitchSides();
            Comparison = comparer;

            if (OnComparedFilesChanged != null)
                OnComparedFilesChanged(String.Format("{0} vs {1}",
                    NameAndLabel.GetSafeName(OriginalXmlPath).ToShortenedNotation(),
                    NameAndLabel.GetSafeName(TargetXmlPath).ToShortenedNotation()));
        }

        /// <summary>
        /// The tree draws its node paths from this parse, so they match the compared records
        /// under the ignore options.
        /// </summary>
        private ParsedXmlTree ParseFile(XmlFileTreeControl tree)
        {
            tree.PreParseInformation = new ParsedXmlTree(tree.FileXmlDocument, new ParsedXmlTreeInitialSettings
            {
                DefaultKeyName = Controller.GetDefaultKey("*" + Path.GetExtension(tree.FilePath.Name)),
                IgnoreNameCase = m_ignoreNameCase,
                IgnoreValueCase = m_ignoreValueCase,
                IgnoreWhiteSpaces = m_ignoreWhiteSpaces
            });
            return tree.PreParseInformation;
        }

        /// <summary>
        /// The comparer's original side is the tree's own side.
        /// </summary>
        private void MarkTree(XmlFileTreeControl tree, ICollectionComparer<string, ComparableSet<KeyedXmlRecord>> comparer)
        {
            tree.XmlOnlyHere = comparer.OnlyOriginal;
            tree.XmlOnlyThere = comparer.OnlyTarget;
            tree.XmlDifferences = comparer.Differences;
            tree.RefreshXmlTree();

            Dictionary<string, XObject> xmlObjects = m_xmlObjects[(int)tree.FileViewerRole];
            xmlObjects.Clear();
            XElement root = tree.FileXmlDocument.Root;
            MapXmlObjects(tree.PreParseInformation, root, ParsedXmlTree.CombinePath(new[] { root.Name.ToString() }), xmlObjects);
        }

        /// <summary>
        /// Gives each element and attribute the path that the tree gives its node.
        /// </summary>
        private static void MapXmlObjects(ParsedXmlTree records, XElement element, string xmlPath, Dictionary<string, XObject> xmlObjects)
        {
            xmlObjects[xmlPath] = element;
            foreach (XAttribute attribute in element.Attributes())
                xmlObjects[ParsedXmlTree.CombinePath(new[] { xmlPath, attribute.Name.ToString() })] = attribute;

            foreach (XElement child in element.Elements())
            {
                string childPath = ParsedXmlTree.CombinePath(new[] { xmlPath, child.Name.ToString() });
                MapXmlObjects(records, child, KeyedXmlRecord.IsRecord(child) ? new KeyedXmlRecord(records, childPath, child).RecordPath : childPath, xmlObjects);
            }
        }

        private void ShowValues(string xmlPath)
        {
            XmlValueKind kind;
            string value = GetValue(FileComparisonRole.OriginSide, xmlPath, out kind);
            valuesCompare.OriginValueKind = kind;
            valuesCompare.OriginText = value;
            value = GetValue(FileComparisonRole.TargetSide, xmlPath, out kind);
            valuesCompare.TargetValueKind = kind;
            valuesCompare.TargetText = value;
        }

        /// <summary>
        /// A side that lacks the path gives an empty value of no kind.
        /// </summary>
        private string GetValue(FileComparisonRole side, string xmlPath, out XmlValueKind kind)
        {
            string value = String.Empty;
            XmlValueKind valueKind = XmlValueKind.None;
            XObject xmlObject;
            if (m_xmlObjects[(int)side].TryGetValue(xmlPath, out xmlObject))
            {
                MiscUtils.ExecuteOnXmlObject(xmlObject,
                    element =>
                    {
                        value = MiscUtils.GetElementSingleValue(element);
                        valueKind = XmlValueKind.ElementValue;
                    },
                    attribute =>
                    {
                        value = attribute.Value;
                        valueKind = XmlValueKind.AttributeValue;
                    });
            }
            kind = valueKind;
            return value;
        }

        #region Event Handling
        private void tree_OnFilePathChanged()
        {
            CompareFiles();
        }

        private void originTree_OnDiffNodeSelected(string xmlPath)
        {
            targetTree.EnsureNodeVisibleByXmlPath(xmlPath);
            ShowValues(xmlPath);
        }

        private void targetTree_OnDiffNodeSelected(string xmlPath)
        {
            originTree.EnsureNodeVisibleByXmlPath(xmlPath);
            ShowValues(xmlPath);
        }
        #endregion
    }
}
