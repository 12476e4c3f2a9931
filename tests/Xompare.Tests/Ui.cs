/*
 * Lets the tests drive the WinForms windows in-process. They write the fixture documents to a temp
 * folder, start the main window through Controller's static fields and find controls, tree nodes
 * and menu items by walking their hierarchies. While an action runs, they answer its modal dialogs
 * from a timer and collect what was traced meanwhile. As Controller and the Trace listeners are
 * process-wide, test parallelization is turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xompare;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Xompare.Tests
{
    /// <summary>
    /// Finds controls and menu items, and answers the modal dialogs that an action opens.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// The walk is depth-first: each child comes before its own descendants, and the root
        /// itself is never yielded.
        /// </summary>
        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in All<T>(child))
                    yield return found;
            }
        }

        public const string Origin = "<root><item id=\"1\" name=\"a\"/><item id=\"2\" name=\"b\"/></root>";
        public const string Target = "<root><item id=\"1\" name=\"A\"/><item id=\"3\" name=\"c\"/></root>";

        public static string Folder
        {
            // CreateDirectory also returns a folder that already exists, so each read gives the
            // same full path and makes sure the folder is there.
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "XompareTests")).FullName; }
        }

        public static string WriteFile(string name, string content)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Starts the main window the way the program does, closing the boxes that it shows.
        /// </summary>
        public static MdiContainer StartMainWindow(out List<string> messages, params string[] args)
        {
            // Show runs inside ClosingMessageBoxes, so each box shown during startup is closed and
            // its message returned.
            Controller.CliArguments = args;
            var window = new MdiContainer();
            Controller.AppMainForm = window;
            messages = ClosingMessageBoxes(window.Show);
            return window;
        }

        /// <summary>
        /// Starts the main window comparing the origin and target files of this class.
        /// </summary>
        public static MdiContainer StartComparison()
        {
            List<string> messages;
            // WriteFile returns full paths and rewrites both files on every start, which undoes
            // edits made by an earlier test.
            return StartMainWindow(out messages, "files", "-ofn=" + WriteFile("origin.xml", Origin), "-tfn=" + WriteFile("target.xml", Target));
        }

        /// <summary>
        /// Opens another tab of the files that StartComparison compares.
        /// </summary>
        public static void CompareAgain()
        {
            // Reads the files that StartComparison wrote, so it works only after that call.
            Controller.CreateFileDiffTab(() => new Helpers.NameAndLabel(Path.Combine(Folder, "origin.xml")),
                                         () => new Helpers.NameAndLabel(Path.Combine(Folder, "target.xml")));
        }

        public static TabControl Tabs(MdiContainer window)
        {
            return All<TabControl>(window).Single();
        }

        /// <summary>
        /// The selected tab's origin and target trees.
        /// </summary>
        public static XmlFileTreeControl[] Trees(MdiContainer window)
        {
            // Sorted by role, index 0 is used as the origin tree throughout the tests.
            return All<XmlFileTreeControl>(Tabs(window).SelectedTab).OrderBy(tree => tree.FileViewerRole).ToArray();
        }

        public static IEnumerable<TreeNode> Nodes(XmlFileTreeControl tree)
        {
            Func<TreeNodeCollection, IEnumerable<TreeNode>> flatten = null;
            // The lambda is declared before it is assigned so that it can call itself; each parent
            // comes before its children.
            flatten = nodes => nodes.Cast<TreeNode>().SelectMany(node => new[] { node }.Concat(flatten(node.Nodes)));
            return flatten(All<TreeView>(tree).Single().Nodes);
        }

        public static TreeNode Node(XmlFileTreeControl tree, string xmlPath)
        {
            return Nodes(tree).Single(node => Info(node).XmlPath == xmlPath);
        }

        public static NodeInformation Info(TreeNode node)
        {
            return (NodeInformation)node.Tag;
        }

        public static ToolStripMenuItem Item(ToolStrip strip, string text)
        {
            Func<ToolStripItemCollection, IEnumerable<ToolStripMenuItem>> flatten = null;
            flatten = items => items.OfType<ToolStripMenuItem>().SelectMany(item => new[] { item }.Concat(flatten(item.DropDownItems)));
            // Ampersands are removed, so "Save" matches "&Save"; Single throws if no caption
            // matches or two do.
            return flatten(strip.Items).Single(item => item.Text.Replace("&", string.Empty) == text);
        }

        /// <summary>
        /// Runs the action; each modal dialog that it opens is handed to answer. Returns what
        /// was traced meanwhile (LogUi traces a message before its box shows).
        /// </summary>
        public static List<string> Answering(Action<Form> answer, Action action)
        {
            var listener = new MessageListener();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The WinForms timer ticks on the UI thread inside the dialog's modal loop.
                // answered.Add is false for a dialog that was already handed over, so each dialog
                // is answered once. ToList takes a snapshot because answer may close forms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal && answered.Add(form)).ToList())
                    answer(dialog);
            };
            Trace.Listeners.Add(listener);
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Both are removed in finally, so an action that fails leaves no timer or listener
                // running for later tests.
                timer.Dispose();
                Trace.Listeners.Remove(listener);
            }
            return listener.Messages;
        }

        public static List<string> ClosingMessageBoxes(Action action)
        {
            return Answering(dialog => dialog.Close(), action);
        }

        private sealed class MessageListener : TraceListener
        {
            public readonly List<string> Messages = new List<string>();
            public override void Write(string message) { }
            /// <summary>
            /// Only WriteLine is collected, so each traced line is one message.
            /// </summary>
            public override void WriteLine(string message) { Messages.Add(message); }
        }
    }
}
