/*
 * Reports messages both to Trace and to a modal message box, formatting arguments with the
 * invariant culture; each call blocks until the user closes the box.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace FormsUtilities
{
   public static class LogUi
   {
      public static void LogInfo(string messageFormat, params Object[] args)
      {
         string message = string.Format(CultureInfo.InvariantCulture, messageFormat, args);
         // Adds a blank line and a copy hint that only the dialog shows, while the trace keeps the
         // plain message.
         string actualMsgBoxMsg = string.Format("{0}{1}{1}(Hit Ctrl+C to copy this message contents)", message, Environment.NewLine);
         Trace.TraceInformation(message);
         MessageBox.Show(actualMsgBoxMsg, @"Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      public static void LogWarning(string messageFormat, params Object[] args)
      {
         string message = string.Format(CultureInfo.InvariantCulture, messageFormat, args);
         Trace.TraceWarning(message);
         MessageBox.Show(message, @"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      public static void LogError(string messageFormat, params Object[] args)
      {
         string message = string.Format(CultureInfo.InvariantCulture, messageFormat, args);
         Trace.TraceError(message);
         MessageBox.Show(message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      public static void LogFatal(string messageFormat, params Object[] args)
      {
         // The prefix is joined to the format string before formatting, so both the dialog and the
         // trace start with FATAL:.
         string message = string.Format(CultureInfo.InvariantCulture, "FATAL: " + messageFormat, args);
         Trace.TraceError(message);
         MessageBox.Show(message, @"Fatal", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      
      /// <summary>
      /// Returns the button the user pressed, and traces the question with its answer only after
      /// the dialog closes.
      /// </summary>
      public static DialogResult LogQuestion(MessageBoxButtons answerButtonSet, string messageFormat, params object[] args)
      {
         string message = string.Format(CultureInfo.InvariantCulture, messageFormat, args);
         DialogResult result = MessageBox.Show(message, @"Question", answerButtonSet, MessageBoxIcon.Question);
         Trace.TraceInformation("Question '{0}' answered by '{1}'.", message, result);
         return result;
      }
   }
}
