/*
 * Maps the GuiDefinitions configuration element onto two required child elements, one holding the
 * comparison tab's options and one holding the XML tab's option. Both are read and written by
 * element name through the base ConfigurationElement indexer. IsReadOnly returns false, so the
 * properties can be assigned at run time as well as loaded.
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
    public class GuiDefinitionConfigElement : ConfigurationElement
    {
        #region Constants

        /// <summary>
        /// The application.config element name
        /// </summary>
        public const string CElementName = "GuiDefinitions";

        #endregion Constants

        #region Overrides

        /// <summary>
        /// Returning false lets both setters below store new child elements after the configuration
        /// has been loaded.
        /// </summary>
        public override Boolean IsReadOnly()
        {
            return false;
        }

        #endregion Overrides

        #region Public Properties

        /// <summary>
        /// IsRequired means loading the configuration fails when this child element is absent.
        /// </summary>
        [ConfigurationProperty("XmlComparisonTab", IsRequired = true)]
        public XmlComparisonTabConfigElement XmlComparisonTabConfig
        {
            get
            {
                return (XmlComparisonTabConfigElement)this["XmlComparisonTab"];
            }
            set
            {
                this["XmlComparisonTab"] = value;
            }
        }

        [ConfigurationProperty("XmlTab", IsRequired = true)]
        public XmlTabConfigElement XmlTabConfig
        {
            get
            {
                return (XmlTabConfigElement)this["XmlTab"];
            }
            set
            {
                this["XmlTab"] = value;
            }
        }

        #endregion Public Properties
    }
}
