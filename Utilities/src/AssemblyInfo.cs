using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Utilities
{
    /// <summary>
    /// Contains utility methods to work with assemblies.
    /// </summary>
    public static class AssemblyInfo
    {
        /// <summary>
        /// Gets the stream of embedded resource from assembly.
        /// </summary>
        /// <param name="containerAssembly">Assembly containing the resource.</param>
        /// <param name="embeddedObjectName">Path to the embedded object.</param>
        /// <returns>Stream pointing to embedded resource.</returns>
        public static Stream GetEmbeddedObjectStream(Assembly containerAssembly, string embeddedObjectName)
        {
            string assemblyName = containerAssembly.GetName().Name,
                resourceName = string.Join(".", assemblyName, embeddedObjectName);

            Stream embeddedObjectStream = containerAssembly.GetManifestResourceStream(resourceName);
            if (embeddedObjectStream == null)
                throw new InvalidOperationException(
                    string.Format(CultureInfo.InvariantCulture,
                                  "Embedded resource '{0}' does not exist.",
                                  resourceName));

            return embeddedObjectStream;
        }

    }
}
