/*
 * Defines the application's configuration section: a required fallback key and an optional list of
 * known-extension entries.
 */
namespace Xompare.Configuration {
  using System;
  using System.Configuration;

  public class XompareConfigSection : ConfigurationSection {
    /// <summary>
    /// Controller.RefreshConfiguration loads the section under this name.
    /// </summary>
    public const String SectionName = "XompareApplication";

    private const string c_defaultKey = "defaultKey";

    /// <summary>
    /// Used by Controller.GetDefaultKey whenever no extension entry supplies a non-empty key of its
    /// own.
    /// </summary>
    [ConfigurationProperty(c_defaultKey, IsRequired = true, DefaultValue = default(string))]
    public String DefaultKey {
      get {
        return (String)this[c_defaultKey];
      }
    }

    private const string c_knownExtensions = "KnownExtensions";

    [ConfigurationProperty(c_knownExtensions, IsRequired = false)]
    public KnownExtensionsConfigCollection KnownExtensions {
      get {
        return (KnownExtensionsConfigCollection)this[c_knownExtensions];
      }
    }
  }
}
