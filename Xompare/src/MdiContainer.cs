/*
 * Hosts each XML comparison as a tab in one main window, wires menu items to shared UI commands,
 * and runs the command line after the window loads. The constructor registers menu items under
 * command names. The three ignore options become checkable commands, and each toggle is pushed to
 * every open comparison tab. CreateFileDiffTab reads the current option states when it builds a
 * page, and makes Save visible once a page is added. Closing tabs goes through CloseTab, which
 * tells the page whether it is the last tab before removing and disposing it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CLAP;
using FormsUtilities;

namespace Xompare
{
    /// <summary>
    /// The main window: a tab of each XML comparison, the commands that act on them, and the
    /// command line, run once the window has loaded.
    /// </summary>
    public partial class MdiContainer : Form
    {
        public MdiContainer()
        {
            InitializeComponent();
            Text = "Xompare " + Controller.VersionNumber;

            UiCommand.RegisterUiToolItem(FormsUtilities.UiCommandNames.NewComparison, newComparisonToolStripMenuItem);
            UiCommand.RegisterUiToolItem(FormsUtilities.UiCommandNames.Save, saveToolStripMenuItem);
            // Refresh and Close are both registered under TabCommon, so they share one command's
            // state.
            UiCommand.RegisterUiToolItem(FormsUtilities.UiCommandNames.TabCommon, refreshToolStripMenuItem);
            UiCommand.RegisterUiToolItem(FormsUtilities.UiCommandNames.TabCommon, closeToolStripMenuItem);
            UiCommand.RegisterUiToolItem(FormsUtilities.UiCommandNames.TabCloseAllButThis, closeAllButThisToolStripMenuItem);
            RegisterIgnoreOption(FormsUtilities.UiCommandNames.IgnoreNameCase, ignoreNameCaseToolStripMenuItem, (page, value) => page.OnIgnoreNameCaseChange(value));
            RegisterIgnoreOption(FormsUtilities.UiCommandNames.IgnoreValueCase, ignoreValueCaseToolStripMenuItem, (page, value) => page.OnIgnoreValueCaseChange(value));
            RegisterIgnoreOption(FormsUtilities.UiCommandNames.IgnoreWhiteSpaces, ignoreWhiteSpacesToolStripMenuItem, (page, value) => page.OnIgnoreWhiteSpacesChange(value));

            // Shown once a comparison tab is open.
            UiCommand.GetUiCommand(FormsUtilities.UiCommandNames.Save).Visible = false;
        }

        /// <summary>
        /// Opens a comparison tab with the current ignore options, unless the two files can't be
        /// attached.
        /// </summary>
        public void CreateFileDiffTab(Func<Helpers.NameAndLabel> getOriginalFilePath, Func<Helpers.NameAndLabel> getTargetFilePath)
        {
            var page = new XmlComparisonTabPage("Comparison");
            // The checked states are read only here, so a new tab starts with the options as they
            // stand now; later toggles reach it through the click handler added in
            // RegisterIgnoreOption.
            if (!page.AttachXmlComparison(getOriginalFilePath, getTargetFilePath,
                    UiCommand.GetUiCommand(FormsUtilities.UiCommandNames.IgnoreNameCase).Checked,
                    UiCommand.GetUiCommand(FormsUtilities.UiCommandNames.IgnoreValueCase).Checked,
                    UiCommand.GetUiCommand(FormsUtilities.UiCommandNames.IgnoreWhiteSpaces).Checked))
            {
                // A page that fails to attach is never added to the tab control, so it is disposed
                // here and Save's visibility is left as it was.
                page.Dispose();
                return;
            }

            tabControl.TabPages.Add(page);
            tabControl.SelectedTab = page;
            UiCommand.GetUiCommand(FormsUtilities.UiCommandNames.Save).Visible = true;
        }

        /// <summary>
        /// The option starts unchecked; a change goes to every open comparison tab.
        /// </summary>
        private void RegisterIgnoreOption(FormsUtilities.UiCommandNames commandName, ToolStripMenuItem item, Action<IXmlComparisonTabPage, bool> onChange)
        {
            UiCommand.RegisterUiToolItem(commandName, item);
            UiCommand.SetUiCommandCheckable(commandName);
            IUiCommand command = UiCommand.GetUiCommand(commandName);
            command.Checked = false;
            // Added after the command's own handler, so the command is already toggled here.
            item.Click += (sender, e) =>
            {
                // OfType skips pages that don't implement IXmlComparisonTabPage; every matching
                // page gets the same new Checked value.
                foreach (IXmlComparisonTabPage page in tabControl.TabPages.OfType<IXmlComparisonTabPage>())
                    onChange(page, command.Checked);
            };
        }

        /// <summary>
        /// The flag passed to OnRemoval is computed before Remove, so TabCount == 1 means this page
        /// is the last one; the page is disposed only after the tab control no longer holds it.
        /// </summary>
        private void CloseTab(TabPage page)
        {
            ((ITabPageBehavior)page).OnRemoval(tabControl.TabCount == 1);
            tabControl.TabPages.Remove(page);
            page.Dispose();
        }

        #region Event Handling
        private void MdiContainer_Load(object sender, EventArgs e)
        {
            try
            {
                // Only ArgumentException is caught and logged; any other exception leaves the Load
                // handler.
                Parser.Run<XompareCliParser>(Controller.CliArguments);
            }
            catch (ArgumentException ex)
            {
                LogUi.LogError("Command line error: {0}", ex.Message);
            }

            if (!String.IsNullOrEmpty(Controller.CliHelpMessage))
            {
                LogUi.LogInfo("{0}", Controller.CliHelpMessage);
                // Cleared after logging so the same help text isn't logged a second time.
                Controller.CliHelpMessage = null;
            }
        }

        private void newComparisonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // New Comparison reuses XompareCliParser.FileDiff with no arguments instead of
            // building a tab here.
            XompareCliParser.FileDiff();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save acts only on the selected tab; no selection, or a tab of another type, does
            // nothing.
            var page = tabControl.SelectedTab as XmlComparisonTabPage;
            if (page == null)
                return;

            using (var dialog = new SaveFileDialog { Title = "Save the differences", Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    page.SaveDifferences(dialog.FileName);
            }
        }

        /// <summary>
        /// The right-button test is in the loop condition, so a left click never enters the loop;
        /// on a right click, the tab whose header rectangle holds the point becomes selected before
        /// the context menu opens.
        /// </summary>
        private void tabControl_MouseDown(object sender, MouseEventArgs e)
        {
            // The tab context menu acts on the tab under the mouse.
            for (int index = 0; index < tabControl.TabCount && e.Button == MouseButtons.Right; index++)
            {
                if (tabControl.GetTabRect(index).Contains(e.Location))
                    tabControl.SelectedIndex = index;
            }
        }

        private void tabContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling when nothing is selected keeps Refresh and Close from acting on a null
            // SelectedTab, as with a right click while no tabs are open.
            e.Cancel = tabControl.SelectedTab == null;
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ((ITabPageBehavior)tabControl.SelectedTab).RefreshTabPage();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseTab(tabControl.SelectedTab);
        }

        private void closeAllButThisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ToList takes a snapshot first because CloseTab removes pages from TabPages during
            // the loop. With tabs A, B, C and B selected, A and C are closed; when C closes,
            // TabCount is 2, so it gets OnRemoval(false).
            foreach (TabPage page in tabControl.TabPages.Cast<TabPage>().Where(page => page != tabControl.SelectedTab).ToList())
                CloseTab(page);
        }
        #endregion
    }
}
