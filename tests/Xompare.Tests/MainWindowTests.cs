/*
 * Starts the main window with command-line arguments and checks the tabs, titles and boxes that
 * result, then drives its menus and the tab context menu. Ui.StartMainWindow stores the arguments
 * in Controller, shows the window and collects the text of each box it shows. The verbs reach
 * XompareCliParser through Parser.Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CLAP;
using Xunit;

namespace Xompare.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void FilesVerb_OpensATabOfTheNamedFiles_TitledByTheirLabels()
        {
            Ui.WriteFile("origin.xml", Ui.Origin);
            Ui.WriteFile("target.xml", Ui.Target);
            // The relative names resolve against the current directory; the arguments mix '=' with
            // ':' and '-' with '/', and the parser accepts all of these.
            Environment.CurrentDirectory = Ui.Folder;
            List<string> messages;
            using (var window = Ui.StartMainWindow(out messages, "files", "-ofn=origin.xml", "-tfn:target.xml", "-ol=Old", "/tl=New"))
            {
                Assert.Empty(messages);
                var trees = Ui.Trees(window);
                Assert.Equal(Path.Combine(Ui.Folder, "origin.xml"), trees[0].FilePath.Name);
                Assert.Equal(Path.Combine(Ui.Folder, "target.xml"), trees[1].FilePath.Name);
                Assert.Equal("Old vs New", Ui.Tabs(window).TabPages.Cast<TabPage>().Single().Text);
                Assert.Equal("Xompare " + Controller.VersionNumber + " - Old vs New", window.Text);
            }
        }

        [Fact]
        public void NoArguments_StoreTheHelpOfTheFilesVerb()
        {
            // With no arguments the parser runs the [Empty] method with the help text, which ends
            // up in Controller.CliHelpMessage, listing the verb and its parameter names.
            Parser.Run<XompareCliParser>(new string[0]);

            foreach (string name in new[] { "files", "-ofn", "-tfn", "-ol", "-tl" })
                Assert.Contains(name, Controller.CliHelpMessage);
        }

        [Fact]
        public void HelpSwitch_ShowsTheUsageOnce()
        {
            List<string> messages;
            // A help switch runs the [Help] method instead: the usage appears in one box and
            // CliHelpMessage is null.
            using (Ui.StartMainWindow(out messages, "-help"))
            {
                Assert.Contains("Compares given XML files", messages.Single());
                Assert.Null(Controller.CliHelpMessage);
            }
        }

        [Fact]
        public void UnknownVerbOrParameter_ShowsAnErrorNamingIt_AndTheWindowStays()
        {
            List<string> messages;
            // The parser's ArgumentException names the unknown verb or parameter and shows in one
            // box; in the second case no tab opens.
            using (var window = Ui.StartMainWindow(out messages, "nosuchverb"))
            {
                Assert.Contains("nosuchverb", messages.Single());
                Assert.True(window.Visible);
            }
            using (var window = Ui.StartMainWindow(out messages, "files", "-nosuchparameter=1"))
            {
                Assert.Contains("nosuchparameter", messages.Single());
                Assert.Equal(0, Ui.Tabs(window).TabCount);
            }
        }

        [Fact]
        public void NewComparison_CancelledAtItsFirstDialog_OpensNoTab()
        {
            using (var window = Ui.StartComparison())
            {
                // Closing every dialog cancels the command, so only the startup tab remains.
                Ui.Answering(dialog => dialog.Close(), () => Ui.Item(window.MainMenuStrip, "New Comparison").PerformClick());

                Assert.Equal(1, Ui.Tabs(window).TabCount);
            }
        }

        [Fact]
        public void Save_WritesTheRecordsOnlyOnOneSideAndTheDifferingPairs()
        {
            using (var window = Ui.StartComparison())
            {
                Assert.True(Ui.Item(window.MainMenuStrip, "Save").Available);
                string path = Path.Combine(Ui.Folder, "differences.txt");
                ((XmlComparisonTabPage)Ui.Tabs(window).SelectedTab).SaveDifferences(path);

                // The two headings split the file into three parts: the origin-only item(2), then
                // the target-only item(3), then the differing pairs with the origin value first.
                string[] parts = File.ReadAllText(path).Split(new[] { "Only in the target:", "Different:" }, StringSplitOptions.None);
                Assert.Contains("/root/item(2)", parts[0]);
                Assert.Contains("/root/item(3)", parts[1]);
                Assert.True(parts[2].IndexOf("name=a", StringComparison.Ordinal) < parts[2].IndexOf("name=A", StringComparison.Ordinal));
                Assert.DoesNotContain("item(2)", parts[2]);
            }
        }

        [Fact]
        public void IgnoreValueCase_GoesToEveryOpenTab_AndBack()
        {
            using (var window = Ui.StartComparison())
            {
                // A second tab shows that the option reaches every open tab; with case ignored, a
                // equals A.
                Ui.CompareAgain();
                var ignoreValueCase = Ui.Item(window.MainMenuStrip, "Ignore Value Case");

                ignoreValueCase.PerformClick();
                Assert.True(ignoreValueCase.Checked);
                Assert.All(ItemOneInEachTab(window), type => Assert.Equal(NodeRepresentation.Natural, type));

                ignoreValueCase.PerformClick();
                Assert.All(ItemOneInEachTab(window), type => Assert.Equal(NodeRepresentation.Difference, type));
            }
        }

        /// <summary>
        /// Ui.Trees reads the selected tab, so each tab is selected in turn, and the last one stays
        /// selected.
        /// </summary>
        private static List<NodeRepresentation> ItemOneInEachTab(MdiContainer window)
        {
            var tabs = Ui.Tabs(window);
            Assert.Equal(2, tabs.TabCount);
            var types = new List<NodeRepresentation>();
            for (int index = 0; index < tabs.TabCount; index++)
            {
                tabs.SelectedIndex = index;
                types.Add(Ui.Info(Ui.Node(Ui.Trees(window)[0], "/root/item(1)")).ComparisonType);
            }
            return types;
        }

        [Fact]
        public void Refresh_ShowsAFileEditedOnDisk()
        {
            using (var window = Ui.StartComparison())
            {
                // The target on disk gets name a; Refresh reads it again, so item(1) no longer
                // differs.
                Ui.WriteFile("target.xml", Ui.Target.Replace("\"A\"", "\"a\""));
                Ui.Item(Ui.Tabs(window).ContextMenuStrip, "Refresh").PerformClick();

                Assert.Equal(NodeRepresentation.Natural, Ui.Info(Ui.Node(Ui.Trees(window)[1], "/root/item(1)")).ComparisonType);
            }
        }

        [Fact]
        public void CloseAllButThis_LeavesTheSelectedTab_AndClosingTheLastHidesSave()
        {
            using (var window = Ui.StartComparison())
            {
                var tabs = Ui.Tabs(window);
                // Three tabs with the middle one kept; closing the last tab hides Save.
                Ui.CompareAgain();
                Ui.CompareAgain();
                tabs.SelectedIndex = 1;
                var kept = tabs.SelectedTab;

                Ui.Item(tabs.ContextMenuStrip, "Close All But This").PerformClick();
                Assert.Same(kept, tabs.TabPages.Cast<TabPage>().Single());

                Ui.Item(tabs.ContextMenuStrip, "Close").PerformClick();
                Assert.Equal(0, tabs.TabCount);
                Assert.False(Ui.Item(window.MainMenuStrip, "Save").Available);
            }
        }
    }
}
