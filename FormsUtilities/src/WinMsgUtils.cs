/*
 * Exposes the Win32 SendMessage call and the horizontal-scroll message values, so controls can be
 * scrolled by sending window messages.
 */
using System.Runtime.InteropServices;

namespace FormsUtilities
{
   public class WinMsgUtils
   {
      [DllImport("user32.dll", CharSet = CharSet.Auto)]
      public static extern int SendMessage(System.IntPtr hWnd, int wMsg, System.IntPtr wParam, System.IntPtr lParam);
      public const int WM_HSCROLL = 276;

      public enum ScrollBarCommands
      {
         /// <summary>
         /// Vertical and horizontal names share values (SB_LINEUP and SB_LINELEFT are both 0), so
         /// the message sent decides the axis.
         /// </summary>
         SB_LINEUP = 0,
         SB_LINELEFT = 0,
         SB_LINEDOWN = 1,
         SB_LINERIGHT = 1,
         SB_PAGEUP = 2,
         SB_PAGELEFT = 2,
         SB_PAGEDOWN = 3,
         SB_PAGERIGHT = 3,
         SB_THUMBPOSITION = 4,
         SB_THUMBTRACK = 5,
         SB_TOP = 6,
         SB_LEFT = 6,
         SB_BOTTOM = 7,
         SB_RIGHT = 7,
         SB_ENDSCROLL = 8
      }
   }
}
