/*
 * Opens a comparison window on Ui.Origin and Ui.Target and checks several behaviours: how the
 * nodes of both trees are marked, how a selection marks its counterpart and fills the value pane,
 * how the next and previous buttons and Find move the selection, and how a missing file is
 * refused. Item 1 is in both documents with name a against A, item 2 is only in the origin and
 * item 3 only in the target.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xompare.Helpers;
using Xunit;

namespace Xompare.Tests
{
    public class ComparisonTests
    {
        [Fact]
        public void Comparison_MarksTheRecordsOfBothTrees()
        {
            using (var window = Ui.StartComparison())
            {
                var trees = Ui.Trees(window);
                // The root holds differing records, so it is a group variance; item(1) is matched
                // by id 1 and differs only in name, so it and its name differ while its id is
                // natural.
                Assert.Equal(NodeRepresentation.GroupVariance, Ui.Info(Ui.Node(trees[0], "/root")).ComparisonType);
                Assert.Equal(NodeRepresentation.Difference, Ui.Info(Ui.Node(trees[0], "/root/item(1)")).ComparisonType);
                Assert.Equal(NodeRepresentation.Difference, Ui.Info(Ui.Node(trees[0], "/root/item(1)/name")).ComparisonType);
                Assert.Equal(NodeRepresentation.Natural, Ui.Info(Ui.Node(trees[0], "/root/item(1)/id")).ComparisonType);
                Assert.Equal(NodeRepresentation.OnlyHere, Ui.Info(Ui.Node(trees[0], "/root/item(2)")).ComparisonType);
                Assert.Equal(NodeRepresentation.OnlyHere, Ui.Info(Ui.Node(trees[1], "/root/item(3)")).ComparisonType);
                Assert.Equal(NodeRepresentation.Difference, Ui.Info(Ui.Node(trees[1], "/root/item(1)/name")).ComparisonType);
            }
        }

        [Fact]
        public void SelectingANode_MarksItsCounterpart_AndShowsTheValuesOfBothSides()
        {
            using (var window = Ui.StartComparison())
            {
                var trees = Ui.Trees(window);
                var pane = Ui.All<HorizontalTextBoxCompareControl>(window).Single();

                // Setting SelectedNode is enough to run the selection handling: the target's
                // matching node gets marked, and the pane shows a from the origin and A from the
                // target.
                Ui.All<TreeView>(trees[0]).Single().SelectedNode = Ui.Node(trees[0], "/root/item(1)/name");
                Assert.True(Ui.Info(Ui.Node(trees[1], "/root/item(1)/name")).IsCounterChosen);
                Assert.Equal("a", pane.OriginText);
                Assert.Equal("A", pane.TargetText);
                Assert.Equal(XmlValueKind.AttributeValue, pane.TargetValueKind);

                // Item 3 has no counterpart in the origin, so the origin side of the pane is empty
                // and has no value kind.
                Ui.All<TreeView>(trees[1]).Single().SelectedNode = Ui.Node(trees[1], "/root/item(3)/name");
                Assert.Equal(string.Empty, pane.OriginText);
                Assert.Equal(XmlValueKind.None, pane.OriginValueKind);
                Assert.Equal("c", pane.TargetText);
            }
        }

        [Fact]
        public void NextAndPreviousDifference_WalkTheDifferences()
        {
            using (var window = Ui.StartComparison())
            {
                var origin = Ui.Trees(window)[0];
                var tree = Ui.All<TreeView>(origin).Single();
                Button next = Ui.All<Button>(origin).Single(button => button.Text == "V");
                Button previous = Ui.All<Button>(origin).Single(button => button.Text == "^");

                // From no selection, the first difference in tree order is item(1) itself, then
                // its name node.
                next.PerformClick();
                Assert.Equal("/root/item(1)", Ui.Info(tree.SelectedNode).XmlPath);
                next.PerformClick();
                Assert.Equal("/root/item(1)/name", Ui.Info(tree.SelectedNode).XmlPath);
                Assert.True(Ui.Info(tree.SelectedNode).IsSearchResult);
                previous.PerformClick();
                Assert.Equal("/root/item(1)", Ui.Info(tree.SelectedNode).XmlPath);
                // Nothing before item(1) counts as a difference, so a box appears;
                // ClosingMessageBoxes closes it and returns its traced text.
                List<string> messages = Ui.ClosingMessageBoxes(previous.PerformClick);
                Assert.Contains("no more differences", messages.Single());
            }
        }

        [Fact]
        public void MissingFile_ShowsAnError_AndKeepsTheOldFile()
        {
            using (var window = Ui.StartComparison())
            {
                var control = Ui.All<XmlFilesCompareControl>(window).Single();
                string old = control.OriginalXmlPath.Name;

                // A path that does not exist shows one error box, and the property keeps the old
                // file.
                List<string> messages = Ui.ClosingMessageBoxes(() => control.OriginalXmlPath = new NameAndLabel("missing.xml"));
                Assert.Contains("missing.xml' does not exist", messages.Single());
                Assert.Equal(old, control.OriginalXmlPath.Name);
            }
        }

        [Fact]
        public void Find_SelectsTheNextNodeShowingTheText_UntilThereAreNoMore()
        {
            using (var window = Ui.StartComparison())
            {
                var origin = Ui.Trees(window)[0];
                var tree = Ui.All<TreeView>(origin).Single();
                ToolStripMenuItem find = Ui.Item(tree.ContextMenuStrip, "Find...");
                string text = "name";
                List<string> messages = new List<string>();
                // Each call opens Find from the tree's context menu, types the current text into
                // the dialog's only TextBox and accepts it; any other dialog is closed, and
                // messages is replaced by what that call traced.
                System.Action findText = () => messages = Ui.Answering(dialog =>
                {
                    if (dialog is FindForm)
                    {
                        Ui.All<TextBox>(dialog).Single().Text = text;
                        dialog.AcceptButton.PerformClick();
                    }
                    else
                        dialog.Close();
                }, find.PerformClick);

                // The name nodes of item(1) and item(2) show the text, in that order; item(3) is
                // not in the origin tree.
                findText();
                Assert.Equal("/root/item(1)/name", Ui.Info(tree.SelectedNode).XmlPath);
                Assert.True(Ui.Info(tree.SelectedNode).IsSearchResult);
                findText();
                Assert.Equal("/root/item(2)/name", Ui.Info(tree.SelectedNode).XmlPath);
                findText();
                Assert.Contains("no more results", messages.Single());
                // An empty search text leaves the selection where it was.
                text = string.Empty;
                findText();
                Assert.Equal("/root/item(2)/name", Ui.Info(tree.SelectedNode).XmlPath);
            }
        }
    }
}
