/*
 * Describes one configuration entry that pairs a required pattern with an optional key.
 */
namespace Xompare.Configuration {
  using System;
  using System.Configuration;

  public class KnownExtensionConfigElement : ConfigurationElement {
    private const string c_pattern = "pattern";

    [ConfigurationProperty(c_pattern, IsRequired = true)]
    public String Pattern {
      get {
        return (String)this[c_pattern];
      }
    }

    private const string c_defaultKey = "defaultKey";

    /// <summary>
    /// Empty when omitted, which Controller.GetDefaultKey treats as unset and replaces with the
    /// section-wide key.
    /// </summary>
    [ConfigurationProperty(c_defaultKey, IsRequired = false, DefaultValue = "")]
    public String DefaultKey {
      get {
        return (String)this[c_defaultKey];
      }
    }
  }
}
