/*
 * Text box control that shows Label while idle and the real value, kept in InternalText, while
 * being edited; a click swaps in the real value, and validation saves the edit before restoring
 * the label.
 */
using System;
using System.Windows.Forms;

namespace Xompare {
  public partial class LabeledTextBox : UserControl {
    public LabeledTextBox() {
      InitializeComponent();
    }

    private string m_Label;
    public string Label {
      get { return m_Label; }
      set { m_Label = value; }
    }

    private string m_InternalText;
    public string InternalText {
      get { return m_InternalText; }
      set { m_InternalText = value; }
    }
    /// <summary>
    /// Passes straight to the inner box, so it may return the label rather than the stored value.
    /// </summary>
    public override string Text {
      get {
        return innerTextBox.Text;
      }
      set {
        innerTextBox.Text = value;
      }
    }

    private void LabeledTextBox_Load(object sender, EventArgs e) {
      this.Height = innerTextBox.Height;
      innerTextBox.Text = string.IsNullOrEmpty(Label)? InternalText : Label;
    }

    private void innerTextBox_Click(object sender, EventArgs e) {
      if(!string.IsNullOrEmpty(Label)) {
        innerTextBox.Text = InternalText;
      }

      innerTextBox.SelectAll();
    }

    private void innerTextBox_Validated(object sender, EventArgs e) {
      // Saved before the label is put back, or the label would replace the entered value.
      this.InternalText = innerTextBox.Text;
      this.OnValidated(e);

      if(!string.IsNullOrEmpty(Label)) {
        innerTextBox.Text = Label;
      }
    }

    public override void Refresh() {
      if(!this.ContainsFocus && !string.IsNullOrEmpty(Label)) {
        Text = this.Label;
      } else {
        Text = this.InternalText;
      }

      base.Refresh();
    }
  }
}
