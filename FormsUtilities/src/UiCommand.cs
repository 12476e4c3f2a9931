/*
 * Groups tool strip items under named commands held in a static registry, so one call can enable,
 * hide or check every menu item and button tied to a command. Items and sub-commands are
 * registered by name, and a command is created the first time its name is used. Items walks a
 * command's own items and then, depth-first, those of its sub-commands. Setters push state to that
 * whole set, while getters read the first own item or a stored flag. SetUiCommandCheckable must
 * run after registration, because it wires only the items present at that time.
 */
using System.Linq;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FormsUtilities
{
   public class UiCommand : IUiCommand
   {
      private List<ToolStripItem> m_items = new List<ToolStripItem>();
      private List<IUiCommand> m_subCommands = new List<IUiCommand>();

      /// <summary>
      /// Lazy, so each enumeration reflects the lists as they are at that moment: own items first,
      /// then each sub-command's items in registration order.
      /// </summary>
      public IEnumerable<ToolStripItem> Items
      {
         get
         {
            foreach (ToolStripItem item in m_items)
            {
               yield return item;
            }

            foreach (IUiCommand subCommands in m_subCommands)
            {
               foreach (ToolStripItem item in subCommands.Items)
               {
                  yield return item;
               }
            }
         }
      }

      public IEnumerable<IUiCommand> SubCommands { get { return m_subCommands; } }

      public bool Enabled
      {
         // Reads only the first own item, so a command that has only sub-commands reports false
         // even when its sub-items are enabled.
         get { return m_items.Any() ? m_items[0].Enabled : false; }
         set { foreach (ToolStripItem item in Items) item.Enabled = value; }
      }

      /// <summary>
      /// Kept here rather than read from an item, so it holds even with no items; the setter
      /// changes sub-command items but not sub-commands' own flags.
      /// </summary>
      bool m_isChecked = false;
      public bool Visible
      {
         get { return m_items.Any() ? m_items[0].Visible : false; }
         set { foreach (ToolStripItem item in Items) item.Visible = value; }
      }
      public bool Checked
      {
         get { return m_isChecked; }
         set 
         {
            m_isChecked = value;
            foreach (ToolStripItem item in Items)
            {
               FormsUtilitiesSet.ActOnToolStripItem(item,
                  menuItem => menuItem.Checked = value,
                  buttonItem => buttonItem.Checked = value);
            }
         }
      }

      public void RegisterUiItem(ToolStripItem newItem)
      {
         m_items.Add(newItem);
      }

      public void RegisterSubUiCommand(IUiCommand subUiCommand)
      {
         m_subCommands.Add(subUiCommand); 
      }

      /// <summary>
      /// Entries are added on demand, and this class never removes them.
      /// </summary>
      static Dictionary<UiCommandNames, IUiCommand> s_uiCommands = new Dictionary<UiCommandNames, IUiCommand>();

      public static void RegisterUiToolItem(UiCommandNames commandName, ToolStripItem uiItem)
      {
         if (!s_uiCommands.ContainsKey(commandName)) s_uiCommands.Add(commandName, new UiCommand());
         s_uiCommands[commandName].RegisterUiItem(uiItem);
      }

      public static void RegisterUiSubCommand(UiCommandNames parentCommandName, UiCommandNames subCommandName)
      {
         if (!s_uiCommands.ContainsKey(parentCommandName)) s_uiCommands.Add(parentCommandName, new UiCommand());
         if (!s_uiCommands.ContainsKey(subCommandName)) s_uiCommands.Add(subCommandName, new UiCommand());
         // Either name may be new; both are created so the parent can be linked before the
         // sub-command has any items.
         s_uiCommands[parentCommandName].RegisterSubUiCommand(s_uiCommands[subCommandName]);
      }

      public static void ActOnUiCommand(UiCommandNames commandName, Action<ToolStripItem> activity)
      {
         // An unknown name throws here, whereas GetUiCommand shows a fatal dialog and returns null
         // instead.
         if (!s_uiCommands.ContainsKey(commandName))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "There's no registered UI command by the name '{0}'", commandName));
         }

         foreach (ToolStripItem item in s_uiCommands[commandName].Items)
         {
            activity(item);
         }
      }

      public static IUiCommand GetUiCommand(UiCommandNames commandName)
      {
         if (!s_uiCommands.ContainsKey(commandName))
         {
            LogUi.LogFatal("Requested UI Command '{0}' was not registered yet.", commandName);
            return null;
         }
         return s_uiCommands[commandName];
      }

      /// <summary>
      /// Call this after all items are registered: only the items present now get CheckOnClick and,
      /// when it is enabled, the toggle handler; a second call attaches the handler again.
      /// </summary>
      public static void SetUiCommandCheckable(UiCommandNames commandName, bool enableCheckOnClick = true)
      {
         if (!s_uiCommands.ContainsKey(commandName))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "UI command '{0}' is not registered.", commandName));
         }

         IUiCommand uiCommand = s_uiCommands[commandName];
         foreach (ToolStripItem item in uiCommand.Items)
         {
            // CheckOnClick flips the clicked item itself, and the added handler toggles the
            // command's flag and copies it to every item, so the other items under the command
            // follow the clicked one.
            FormsUtilitiesSet.ActOnToolStripItem(item,
               menuItem =>
               {
                  menuItem.CheckOnClick = enableCheckOnClick;
                  if (enableCheckOnClick)
                     menuItem.Click += (sender, e) => uiCommand.Checked = !uiCommand.Checked;
               },
               buttonItem =>
               {
                  buttonItem.CheckOnClick = enableCheckOnClick;
                  if (enableCheckOnClick)
                     buttonItem.Click += (sender, e) => uiCommand.Checked = !uiCommand.Checked;
               });
         }
      }

   }

   public enum UiCommandNames
   {
      NewComparison,
      TabCommon,
      TabXml,
      TabXmlComparison,
      TabCloseAllButThis,
      IgnoreNameCase,
      IgnoreValueCase,
      IgnoreWhiteSpaces,
      ViewXmlSyntax,
      Save,
   }
}
