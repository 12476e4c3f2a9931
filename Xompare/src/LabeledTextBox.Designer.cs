namespace Xompare {
  partial class LabeledTextBox {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.innerTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // innerTextBox
      // 
      this.innerTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.innerTextBox.Location = new System.Drawing.Point(0, 0);
      this.innerTextBox.Name = "innerTextBox";
      this.innerTextBox.Size = new System.Drawing.Size(150, 20);
      this.innerTextBox.TabIndex = 0;
      this.innerTextBox.Click += new System.EventHandler(this.innerTextBox_Click);
      this.innerTextBox.Validated += new System.EventHandler(this.innerTextBox_Validated);
      // 
      // LabeledTextBox
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.innerTextBox);
      this.Name = "LabeledTextBox";
      this.Load += new System.EventHandler(this.LabeledTextBox_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    internal System.Windows.Forms.TextBox innerTextBox;
  }
}
