/*
 * Contract for a command that groups tool strip items and nested commands so their enabled,
 * visible and checked state can be set together.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FormsUtilities
{
   public interface IUiCommand
   {
      IEnumerable<ToolStripItem> Items { get; }
      IEnumerable<IUiCommand> SubCommands { get; }
      bool Enabled { get; set; }
      bool Visible { get; set; }
      bool Checked { get; set; }
      void RegisterUiItem(ToolStripItem newItem);
      void RegisterSubUiCommand(IUiCommand subUiCommand);
   }
}
