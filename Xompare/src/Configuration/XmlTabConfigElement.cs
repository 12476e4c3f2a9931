/*
 * Holds the single required boolean viewXmlSyntax attribute of the XmlTab configuration element.
 * The property reads and writes it through the base indexer, and IsReadOnly returning false keeps
 * it assignable after loading.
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
    public class XmlTabConfigElement : ConfigurationElement
    {
        #region Constants

        /// <summary>
        /// The application.config element name
        /// </summary>
        public const string CElementName = "XmlTab";

        private const string c_viewXmlSyntax = "viewXmlSyntax";

        #endregion Constants

        #region Overrides

        public override Boolean IsReadOnly()
        {
            return false;
        }

        #endregion Overrides

        #region Public Properties

        /// <summary>
        /// Required: a configuration file that omits viewXmlSyntax on this element fails to load.
        /// </summary>
        [ConfigurationProperty(c_viewXmlSyntax, IsRequired = true)]
        public Boolean ViewXmlSyntax
        {
            get
            {
                return (Boolean)this[c_viewXmlSyntax];
            }
            set
            {
                this[c_viewXmlSyntax] = value;
            }
        }

        #endregion Public Properties
    }
}
