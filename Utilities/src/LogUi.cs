/*
 * Formats a message with the invariant culture, writes it to the trace listeners at a matching
 * severity, then shows it in a modal message box. All four methods follow these steps; only the
 * information box adds a copy hint, and the fatal one prefixes its format string.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace Utilities
{
	public static class LogUi
	{
		public static void LogInfo(string messageFormat, params object[] args)
		{
			string message = String.Format(CultureInfo.InvariantCulture, messageFormat, args);
			// The copy hint follows two line breaks and goes only into the box text, not the trace
			// output.
			string messageBoxText = String.Format("{0}{1}{1}(Hit Ctrl+C to copy this message contents)", message, Environment.NewLine);
			Trace.TraceInformation(message);
			MessageBox.Show(messageBoxText, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		public static void LogWarning(string messageFormat, params object[] args)
		{
			string message = String.Format(CultureInfo.InvariantCulture, messageFormat, args);
			Trace.TraceWarning(message);
			MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void LogError(string messageFormat, params object[] args)
		{
			string message = String.Format(CultureInfo.InvariantCulture, messageFormat, args);
			Trace.TraceError(message);
			MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void LogFatal(string messageFormat, params object[] args)
		{
			// The prefix joins the format string before formatting, so "disk {0}" with "full"
			// yields "FATAL :disk full".
			string message = String.Format(CultureInfo.InvariantCulture, "FATAL :" + messageFormat, args);
			Trace.TraceError(message);
			MessageBox.Show(message, "Fatal", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
