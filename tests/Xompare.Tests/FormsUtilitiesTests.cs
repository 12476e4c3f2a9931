/*
 * Tests three parts of the forms library: the UiCommand registry, which ties named commands to
 * tool items and sub-commands, LabeledTextBox, and the image lookup in MiscResources.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FormsUtilities;
using Xunit;

namespace Xompare.Tests
{
    using LabeledTextBox = FormsUtilities.LabeledTextBox;
    using UiCommandNames = FormsUtilities.UiCommandNames;

    public class FormsUtilitiesTests
    {
        [Fact]
        public void UiCommand_SubCommandsFollowTheCommand_AndCheckableItemsToggleItTogether()
        {
            var item = new ToolStripMenuItem();
            var subItem = new ToolStripMenuItem();
            UiCommand.RegisterUiToolItem(UiCommandNames.TabXml, item);
            UiCommand.RegisterUiSubCommand(UiCommandNames.TabXml, UiCommandNames.ViewXmlSyntax);
            UiCommand.RegisterUiToolItem(UiCommandNames.ViewXmlSyntax, subItem);
            IUiCommand command = UiCommand.GetUiCommand(UiCommandNames.TabXml);

            // Once TabXml is checkable, a click on its item checks both the command and the
            // sub-command's item, while the sub-command's own Checked stays false.
            UiCommand.SetUiCommandCheckable(UiCommandNames.TabXml);
            item.PerformClick();
            Assert.True(command.Checked);
            Assert.True(subItem.Checked);
            Assert.False(UiCommand.GetUiCommand(UiCommandNames.ViewXmlSyntax).Checked);

            // Available is read because Visible stays false for any item whose strip is not shown.
            command.Enabled = false;
            command.Visible = false;
            Assert.False(subItem.Enabled);
            Assert.False(subItem.Available);

            // TabXmlComparison is never registered: acting on it or making it checkable throws,
            // while looking it up shows an error box and gives null.
            Assert.Throws<InvalidOperationException>(() => UiCommand.ActOnUiCommand(UiCommandNames.TabXmlComparison, registered => { }));
            Assert.Throws<InvalidOperationException>(() => UiCommand.SetUiCommandCheckable(UiCommandNames.TabXmlComparison));
            Assert.Contains("'TabXmlComparison' was not registered", Ui.ClosingMessageBoxes(() => Assert.Null(UiCommand.GetUiCommand(UiCommandNames.TabXmlComparison))).Single());
        }

        [Fact]
        public void LabeledTextBox_ShowsItsLabelInPlaceOfItsText()
        {
            using (var form = new Form())
            {
                var box = new LabeledTextBox { Label = "Old", InternalText = "/tmp/a.xml" };
                // The plain TextBox goes in ahead of the labeled box, and the asserts expect the
                // labeled box to show its label right after Show.
                form.Controls.Add(new TextBox());
                form.Controls.Add(box);
                form.Show();
                Assert.Equal("Old", box.Text);

                // Refreshed, it shows its label, or its value while it holds the focus.
                box.Refresh();
                Assert.Equal("Old", box.Text);
                // Giving the focus to the box's inner control counts as the box holding the focus.
                box.Controls[0].Focus();
                box.Refresh();
                Assert.Equal("/tmp/a.xml", box.Text);
                box.ShowLabel();
                Assert.Equal("Old", box.Text);
            }
        }

        [Fact]
        public void MiscResources_GivesOneImagePerEmbeddedResource()
        {
            var assembly = typeof(MdiContainer).Assembly;
            // The name is passed without a namespace; the error text shows it is looked up as
            // Xompare.NoSuchImage.bmp, and a second lookup returns the same Image.
            var image = MiscResources.GetImage(assembly, "XElementImage.bmp");

            Assert.Equal(16, image.Width);
            Assert.Same(image, MiscResources.GetImage(assembly, "XElementImage.bmp"));
            Assert.Contains("Xompare.NoSuchImage.bmp", Assert.Throws<InvalidOperationException>(() => MiscResources.GetImage(assembly, "NoSuchImage.bmp")).Message);
        }
    }
}
