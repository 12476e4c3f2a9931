/*
 * Reads known-extension entries from configuration, one KnownExtensionConfigElement per Extension
 * child, keyed by pattern.
 */
namespace Xompare.Configuration {
  using System;
  using System.Configuration;

  public class KnownExtensionsConfigCollection : ConfigurationElementCollection {
    public KnownExtensionsConfigCollection() {
      // Child entries are read only under this element name.
      AddElementName = "Extension";
    }

    protected override ConfigurationElement CreateNewElement() {
      return new KnownExtensionConfigElement();
    }

    protected override object GetElementKey(ConfigurationElement element) {
      KnownExtensionConfigElement extension = element as KnownExtensionConfigElement;

      // Null or any other element type ends here with an exception.
      if(extension == null) {
        throw new ArgumentNullException("element");
      }

      return extension.Pattern;
    }
  }
}
