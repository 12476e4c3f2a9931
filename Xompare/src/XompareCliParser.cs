/*
 * Command-line entry points bound by CLAP attributes. An empty or help invocation stores the
 * generated help text on Controller. The files verb hands Controller.CreateFileDiffTab two
 * providers that each return a name and label, opening a file dialog when no name was given; the
 * dialog runs only when a provider is called.
 */
namespace Xompare {
    using CLAP;

    public class XompareCliParser {
        [Empty]
        [Help]
        public static void UpdateHelpString(string helpMessage) {
            Controller.CliHelpMessage = helpMessage;
        }

        [Verb(Aliases = "files", Description = "Compares given XML files")]
        public static void FileDiff(
            [Parameter(Aliases = "ofn", Description = "The original XML file name")] string originalFileName = null,
            [Parameter(Aliases = "tfn", Description = "The target XML file name")] string targetFileName = null,
            [Parameter(Aliases = "ol", Description = "A label describing the original XML file")]string labelForOriginal = null,
            [Parameter(Aliases = "tl", Description = "A label describing the target XML file")]string labelForTarget = null) {
                Controller.CreateFileDiffTab(
                    () => {
                        // The lambda captures this parameter, so once a file is chosen, later
                        // calls return it without asking again.
                        if(originalFileName == null) {
                            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog() { Title = "Choose the original XML file" };
                            // A cancel keeps no choice, so the name passed on is null and a
                            // later call asks again.
                            if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                originalFileName = dlg.FileName;
                        }
                        return new Helpers.NameAndLabel(originalFileName, labelForOriginal);
                    },
                    () => {
                        if(targetFileName == null) {
                            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog() { Title = "Choose the target XML file" };
                            if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                targetFileName = dlg.FileName;
                        }
                        // Labels may be null, in which case NameAndLabel.GetSafeName shows the
                        // file name.
                        return new Helpers.NameAndLabel(targetFileName, labelForTarget);
                    });
        }
    }
}
