using System.Windows.Forms;

namespace FormsUtilities
{
   partial class LabeledTextBox
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      System.ComponentModel.IContainer components = null;

      /// <summary> 
      /// Clean up any resources being managed.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      void InitializeComponent()
      {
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

      #endregion

      internal TextBox innerTextBox;
   }
}
