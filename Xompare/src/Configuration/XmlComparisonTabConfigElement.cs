/*
 * Holds the three required boolean comparison options of the XmlComparisonTab configuration
 * element: ignoring case in names, ignoring case in values, and ignoring white space. Each
 * property reads and writes its attribute through the base indexer, keyed by the same private
 * constant that names it in the ConfigurationProperty attribute.
 */
using System;
using System.Configuration;
using CLAP;
using Xompare;
using Xompare.Helpers;
using Utilities;
using FormsUtilities;

namespace Xompare.Configuration
{
    public class XmlComparisonTabConfigElement : ConfigurationElement
    {
        #region Constants

        /// <summary>
        /// The application.config element name
        /// </summary>
        public const string CElementName = "XmlComparisonTab";

        /// <summary>
        /// The same constant names the attribute and keys the indexer lookup, so the declaration
        /// and the accessors cannot refer to different attributes.
        /// </summary>
        private const string c_ignoreNameCase = "ignoreNameCase";
        private const string c_ignoreValueCase = "ignoreValueCase";
        private const string c_ignoreWhiteSpaces = "ignoreWhiteSpaces";

        #endregion Constants

        #region Overrides

        /// <summary>
        /// Returning false lets the setters store new values after the element has been loaded from
        /// the configuration file.
        /// </summary>
        public override Boolean IsReadOnly()
        {
            return false;
        }

        #endregion Overrides

        #region Public Properties

        [ConfigurationProperty(c_ignoreNameCase, IsRequired = true)]
        public Boolean IgnoreNameCase
        {
            get
            {
                // The stored value is boxed, and the cast unboxes it, so it must already be a
                // Boolean; the property's declared type determines the conversion when the
                // attribute is read.
                return (Boolean)this[c_ignoreNameCase];
            }
            set
            {
                this[c_ignoreNameCase] = value;
            }
        }

        [ConfigurationProperty(c_ignoreValueCase, IsRequired = true)]
        public Boolean IgnoreValueCase
        {
            get
            {
                return (Boolean)this[c_ignoreValueCase];
            }
            set
            {
                this[c_ignoreValueCase] = value;
            }
        }

        [ConfigurationProperty(c_ignoreWhiteSpaces, IsRequired = true)]
        public Boolean IgnoreWhiteSpaces
        {
            get
            {
                return (Boolean)this[c_ignoreWhiteSpaces];
            }
            set
            {
                this[c_ignoreWhiteSpaces] = value;
            }
        }

        #endregion Public Properties
    }
}
