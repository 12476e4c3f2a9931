/*
 * Dispatches a tool strip item to a handler chosen by its concrete type, so callers can treat menu
 * items and buttons alike.
 */
using System.Windows.Forms;
using System;
using Utilities;

namespace FormsUtilities
{
   public static class FormsUtilitiesSet
   {
      public static void ActOnToolStripItem(ToolStripItem item, Action<ToolStripMenuItem> menuActivity, Action<ToolStripButton> buttonActivity)
      {
         var asMenuItem = item as ToolStripMenuItem;
         // Only one handler runs, and an item of any other type, or null, reaches neither handler.
         if (asMenuItem != null)
         {
            menuActivity(asMenuItem);
            return;
         }

         var asButtonItem = item as ToolStripButton;
         if (asButtonItem != null)
         {
            buttonActivity(asButtonItem);
         }
      }
   }
}
