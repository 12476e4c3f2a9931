using System;
using System.Configuration;

namespace Utilities
{
    /// <summary>
    /// Generic class to manage configuration sections.
    /// </summary>
    /// <typeparam name="TConfig">Type must override <see cref="ConfigurationSection"/>.</typeparam>
    public class AppConfigManager<TConfig>
        where TConfig : ConfigurationSection
    {
        #region Constructors

        /// <summary>
        /// Constructor with given configuration name.
        /// </summary>
        /// <param name="sectionName">The section name (given in App.Config).</param>
        public AppConfigManager(string sectionName)
        {
            // The "as" cast yields null both when the section is missing and when it is of another
            // type, so both cases raise the same error.
            var tempSection = ConfigurationManager.GetSection(sectionName) as TConfig;
            if (tempSection == null)
                throw new ConfigurationErrorsException("Wrong configuration section type.");
            // Assigned only after the check, so Configuration is never null once construction
            // succeeds.
            Configuration = tempSection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the configuration section.
        /// </summary>
        public TConfig Configuration { get; private set; }

        #endregion

    }
}
