/*
 * Holds application-wide state in static members: the loaded configuration section, the
 * known-extension list, the main window and command-line data. The static constructor loads
 * configuration before any member is first used. Window operations go through AppMainForm, which
 * must be assigned before CreateFileDiffTab or SetApplicationTitle is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Utilities;
using Xompare.Configuration;
using Xompare.Helpers;

namespace Xompare {
  public static class Controller {
    static Controller() {
      RefreshConfiguration();
    }

    public const string VersionNumber = "0.9.9 Beta";

    private static XompareConfigSection m_configInfo;
    public static XompareConfigSection ConfigInfo {
      get { return m_configInfo; }
      private set { m_configInfo = value; }
    }

    private static IEnumerable<KnownExtensionConfigElement> m_knownExtensions;
    public static IEnumerable<KnownExtensionConfigElement> KnownExtensions {
      get { return m_knownExtensions; }
      private set { m_knownExtensions = value; }
    }

    private static MdiContainer m_AppMainForm;
    public static MdiContainer AppMainForm {
      // Only the setter is public, so other code can register the window but reaches it solely
      // through the methods here.
      private get { return m_AppMainForm; }
      set { m_AppMainForm = value; }
    }

    private static string[] m_CliArguments;
    public static string[] CliArguments {
      get {
        return m_CliArguments;
      }
      set {
        m_CliArguments = value;
      }
    }

    private static string m_CliHelpMessage;
    public static string CliHelpMessage {
      get {
        return m_CliHelpMessage;
      }
      set {
        m_CliHelpMessage = value;
      }
    }

    public static void CreateFileDiffTab(Func<NameAndLabel> getOriginalFilePath, Func<NameAndLabel> getTargetFilePath) {
      AppMainForm.CreateFileDiffTab(getOriginalFilePath, getTargetFilePath);
    }

    public static void SetApplicationTitle(string comparedNames) {
      AppMainForm.Text = string.Format(CultureInfo.InvariantCulture, "Xompare {0} - {1}", VersionNumber, comparedNames);
    }

    /// <summary>
    /// A pattern that matches an entry's Pattern exactly and has a non-empty key returns that key;
    /// otherwise the section key is used, as with a null pattern or a match whose key is empty.
    /// </summary>
    public static string GetDefaultKey(string pattern = null) {
      var extension = KnownExtensions.FirstOrDefault((candidate) => candidate.Pattern.Equals(pattern));
      return (extension != null && !string.IsNullOrEmpty(extension.DefaultKey)) ? extension.DefaultKey : ConfigInfo.DefaultKey;
    }

    public static void RefreshConfiguration() {
      ConfigInfo = new AppConfigManager<XompareConfigSection>(XompareConfigSection.SectionName).Configuration;
      // Cast is lazy, so each enumeration of KnownExtensions reads the collection held by the
      // loaded section.
      KnownExtensions = ConfigInfo.KnownExtensions.Cast<KnownExtensionConfigElement>();
    }
  }
}
