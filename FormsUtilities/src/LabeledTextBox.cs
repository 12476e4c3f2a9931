/*
 * A text box that shows Label as a placeholder while idle, swaps in the stored value when clicked,
 * and writes edits back to InternalText on validation.
 */
using System;
using System.Windows.Forms;

namespace FormsUtilities
{
   public partial class LabeledTextBox : UserControl
   {
      public LabeledTextBox()
      {
         InitializeComponent();
      }

      public string Label { get; set; }
      public string InternalText { get; set; }

      public override string Text
      {
         get { return innerTextBox.Text; }
         set { innerTextBox.Text = value; }
      }

      private void LabeledTextBox_Load(object sender, EventArgs e)
      {
         // Sizes the control to the inner box's height, which the inner box's own settings
         // determine.
         Height = innerTextBox.Height;
         innerTextBox.Text = string.IsNullOrEmpty(Label) ? InternalText : Label;
      }

      private void innerTextBox_Click(object sender, EventArgs e)
      {
         if (!string.IsNullOrEmpty(Label))
         {
            innerTextBox.Text = InternalText;
         }
         innerTextBox.SelectAll();
      }

      private void innerTextBox_Validated(object sender, EventArgs e)
      {
         InternalText = innerTextBox.Text;
         // Raised before the label is put back, so Validated handlers still read the typed value
         // through Text.
         OnValidated(e);

         if (!string.IsNullOrEmpty(Label))
         {
            innerTextBox.Text = Label;
         }
      }

      /// <summary>
      /// With Label "Find" and InternalText "abc", an unfocused control shows "Find" and a focused
      /// one shows "abc"; an empty Label always shows InternalText.
      /// </summary>
      public override void Refresh()
      {
         if (!ContainsFocus && !string.IsNullOrEmpty(Label))
         {
            Text = Label;
         }
         else
         {
            Text = InternalText;
         }
         base.Refresh();
      }

      public void ShowLabel()
      {
         Text = Label;
         base.Refresh();
      }
   }
}
