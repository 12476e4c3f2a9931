/*
 * Declares the value-kind enum that selects the compare control's icons, and a chain of tab page
 * interfaces. Every tab refreshes and handles removal, XML tabs also react to the syntax-view
 * option, and comparison tabs also react to the three ignore options.
 */
using System;
using System.Windows.Forms;
using FormsUtilities;

namespace Xompare
{
    public enum XmlValueKind
    {
        None,
        ElementValue,
        AttributeValue
    }

    public interface ITabPageBehavior
    {
        void RefreshTabPage();
        void OnRemoval(Boolean isLastRemoved);
    }

    public interface IXmlTabPage : ITabPageBehavior
    {
        void OnViewXmlSyntax(Boolean newValue);
    }

    public interface IXmlComparisonTabPage : IXmlTabPage
    {
        void OnIgnoreNameCaseChange(Boolean newValue);
        void OnIgnoreValueCaseChange(Boolean newValue);
        void OnIgnoreWhiteSpacesChange(Boolean newValue);

        void SoftRefreshTab(bool? ignoreNameCase = null, bool? ignoreValueCase = null, bool? ignoreWhiteSpaces = null);
    }
}
