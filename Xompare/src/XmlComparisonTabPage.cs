/*
 * A tab page that hosts one XML file comparison control and passes tab-level commands on to it.
 * AttachXmlComparison builds the control, applies the three ignore options, and adds the control
 * to the page only when both requested paths were accepted. From then on, the tab text and the
 * application title follow the control's compared-file name. Refresh, option changes and soft
 * refresh all go through the control's Reload, and SaveDifferences writes the control's last
 * comparison to a text file.
 */
using System;
using System.Windows.Forms;
using Utilities;
using Xompare.Helpers;
using FormsUtilities;

namespace Xompare
{
    public class XmlComparisonTabPage : TabPage, IXmlComparisonTabPage
    {
        /// <summary>
        /// Null until AttachXmlComparison runs; only RefreshTabPage checks for null, so the other
        /// members expect AttachXmlComparison to have been called first.
        /// </summary>
        private XmlFilesCompareControl m_comparisonControl = null;

        public XmlComparisonTabPage(String text) : base(text)
        {
        }

        /// <summary>
        /// Returns true only when both paths are non-empty and the control, after being given each
        /// path, holds a name equal to that path's full path. The target callback is called only
        /// after the origin has passed this check.
        /// </summary>
        public Boolean AttachXmlComparison(Func<NameAndLabel> getOriginalFilePath, Func<NameAndLabel> getTargetFilePath,
                                    Boolean ignoreNameCase, Boolean ignoreValueCase, Boolean ignoreWhiteSpaces)
        {
            var result = false;
            m_comparisonControl = new XmlFilesCompareControl { Dock = DockStyle.Fill };
            m_comparisonControl.SetComparisonProps(ignoreNameCase, ignoreValueCase, ignoreWhiteSpaces);
            // Whenever the control's compared files change, the tab text and the application title
            // both take the new name.
            m_comparisonControl.OnComparedFilesChanged +=
                new XmlFilesCompareControl.ComparedFilesChanged(
                    (newName) =>
                    {
                        this.Text = newName;
                        Controller.SetApplicationTitle(newName);
                    }
                );

            NameAndLabel origin = getOriginalFilePath();
            if (!String.IsNullOrEmpty(origin.Name))
            {
                m_comparisonControl.OriginalXmlPath = origin;
                // The control counts as having accepted the file only if it now holds the full
                // path, compared case-sensitively. For example, passing "a.xml" with the current
                // directory C:\x succeeds only if the name becomes "C:\x\a.xml".
                if (!String.IsNullOrEmpty(m_comparisonControl.OriginalXmlPath.Name) && m_comparisonControl.OriginalXmlPath.Name.Equals(System.IO.Path.GetFullPath(origin.Name)))
                {
                    NameAndLabel target = getTargetFilePath();
                    if (!String.IsNullOrEmpty(target.Name))
                    {
                        m_comparisonControl.TargetXmlPath = target;
                        if (!String.IsNullOrEmpty(m_comparisonControl.TargetXmlPath.Name) && m_comparisonControl.TargetXmlPath.Name.Equals(System.IO.Path.GetFullPath(target.Name)))
                        {
                            // The control is added only on success, so after a failed attach the
                            // page stays empty while the field still refers to the new control.
                            Controls.Add(m_comparisonControl);
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        public void RefreshTabPage()
        {
            if (m_comparisonControl != null)
            {
                // Passes true as the first argument, where the option handlers and SoftRefreshTab
                // pass false, and gives no option values.
                m_comparisonControl.Reload(true, null, null, null);
            }
        }

        public void OnRemoval(Boolean isLastRemoved)
        {
            if (isLastRemoved)
            {
                // When the last tab is removed, the shared Save command is hidden before the
                // control cleans up.
                UiCommand.GetUiCommand(FormsUtilities.UiCommandNames.Save).Visible = false;
            }
            m_comparisonControl.OnRemoval();
        }

        /// <summary>
        /// Writes the last comparison's records, each as its ToString() writes it: those only in
        /// the original, those only in the target, and each differing pair (original first).
        /// </summary>
        public void SaveDifferences(String filePath)
        {
            var comparison = m_comparisonControl.Comparison;
            using (var writer = new System.IO.StreamWriter(filePath))
            {
                writer.WriteLine("Only in the original:");
                // Records are written without a separator of their own, so any line breaks come
                // from each record's ToString.
                foreach (var records in comparison.OnlyOriginal.Values)
                    writer.Write(records);
                writer.WriteLine();
                writer.WriteLine("Only in the target:");
                foreach (var records in comparison.OnlyTarget.Values)
                    writer.Write(records);
                writer.WriteLine();
                writer.WriteLine("Different:");
                foreach (var pair in comparison.Differences.Values)
                {
                    writer.Write(pair.Item1);
                    writer.Write(pair.Item2);
                    // A blank line ends each differing pair.
                    writer.WriteLine();
                }
            }
        }

        public void OnViewXmlSyntax(Boolean newValue)
        {
            // Do nothing for the Comparison Tab.
        }

        public void OnIgnoreNameCaseChange(Boolean newValue)
        {
            // Each option handler passes false as the first argument and only its own new value,
            // leaving the other two options null.
            m_comparisonControl.Reload(false, newValue, null, null);
        }

        public void OnIgnoreValueCaseChange(Boolean newValue)
        {
            m_comparisonControl.Reload(false, null, newValue, null);
        }

        public void OnIgnoreWhiteSpacesChange(Boolean newValue)
        {
            m_comparisonControl.Reload(false, null, null, newValue);
        }

        public void SoftRefreshTab(bool? ignoreNameCase = null, bool? ignoreValueCase = null, bool? ignoreWhiteSpaces = null)
        {
            m_comparisonControl.Reload(false, ignoreNameCase, ignoreValueCase, ignoreWhiteSpaces);
        }
    }
}
