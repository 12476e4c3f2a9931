using System.Windows.Forms;
using System.Xml.XPath;

namespace Xompare
{
    /// <summary>
    /// Per-node comparison state for one side of the side-by-side view. A new instance starts as
    /// Natural with all three flags false; XmlPath stays null until it is assigned.
    /// </summary>
    public class NodeInformation
    {
        private NodeRepresentation comparisonType;
        private string xmlPath;
        private bool isCounterChosen;
        private bool isSearchResult;
        private bool isInBlockChange;

        public NodeInformation()
        {
            // These assignments only restate the field defaults, so removing them changes nothing.
            ComparisonType = NodeRepresentation.Natural;
            IsCounterChosen = false;
            IsSearchResult = false;
            IsInBlockChange = false;
        }

        public NodeRepresentation ComparisonType
        {
            get { return comparisonType; }
            set { comparisonType = value; }
        }
        public string XmlPath
        {
            get { return xmlPath; }
            set { xmlPath = value; }
        }
        public bool IsCounterChosen
        {
            get { return isCounterChosen; }
            set { isCounterChosen = value; }
        }
        public bool IsSearchResult
        {
            get { return isSearchResult; }
            set { isSearchResult = value; }
        }
        public bool IsInBlockChange
        {
            get { return isInBlockChange; }
            set { isInBlockChange = value; }
        }
    }

    /// <summary>
    /// The explicit values 0 and 1 let a side double as an index into two-element, per-side
    /// storage.
    /// </summary>
    public enum FileComparisonRole
    {
        OriginSide = 0,
        TargetSide = 1
    }
    public enum NodeRepresentation
    {
        // ComparisonType is Natural for nodes that don't carry the semantic meaning of a comparison.
        Natural,
        // ... OnlyHere for nodes that exist on one side but not the other
        OnlyHere,
        // ... Difference for leaf nodes in the TargetFile that don't compare equal to
        // their origin element counterparts
        Difference,
        // ... GroupVariance for container nodes that are not equivalent despite their equal name path
        // (e.g. because two containers with the same node name have different child nodes).
        GroupVariance
    }
    /// <summary>
    /// Forward and Backward are fixed at 0 and 1, so a stored or cast value keeps its meaning if
    /// the members are reordered.
    /// </summary>
    public enum SearchDirection
    {
        Forward = 0,
        Backward = 1
    }
}
