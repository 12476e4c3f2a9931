namespace Xompare
{
    partial class XmlFileTreeControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonPrevDiff = new System.Windows.Forms.Button();
            this.labeledTextFilePath = new Xompare.LabeledTextBox();
            this.buttonNextDiff = new System.Windows.Forms.Button();
            this.buttonChooseFile = new System.Windows.Forms.Button();
            this.treeXml = new System.Windows.Forms.TreeView();
            this.treeNodeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.expandHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.showPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.treeNodeContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonPrevDiff);
            this.panel1.Controls.Add(this.labeledTextFilePath);
            this.panel1.Controls.Add(this.buttonNextDiff);
            this.panel1.Controls.Add(this.buttonChooseFile);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(460, 21);
            this.panel1.TabIndex = 0;
            // 
            // buttonPrevDiff
            // 
            this.buttonPrevDiff.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPrevDiff.Location = new System.Drawing.Point(382, 0);
            this.buttonPrevDiff.Name = "buttonPrevDiff";
            this.buttonPrevDiff.Size = new System.Drawing.Size(26, 21);
            this.buttonPrevDiff.TabIndex = 3;
            this.buttonPrevDiff.Text = "^";
            this.buttonPrevDiff.UseVisualStyleBackColor = true;
            this.buttonPrevDiff.Click += new System.EventHandler(this.buttonPrevDiff_Click);
            // 
            // labeledTextFilePath
            // 
            this.labeledTextFilePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labeledTextFilePath.Location = new System.Drawing.Point(0, 0);
            this.labeledTextFilePath.Name = "labeledTextFilePath";
            this.labeledTextFilePath.Size = new System.Drawing.Size(408, 21);
            this.labeledTextFilePath.TabIndex = 2;
            this.labeledTextFilePath.Validated += new System.EventHandler(this.labeledTextFilePath_Validated);
            // 
            // buttonNextDiff
            // 
            this.buttonNextDiff.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNextDiff.Location = new System.Drawing.Point(408, 0);
            this.buttonNextDiff.Name = "buttonNextDiff";
            this.buttonNextDiff.Size = new System.Drawing.Size(26, 21);
            this.buttonNextDiff.TabIndex = 2;
            this.buttonNextDiff.Text = "V";
            this.buttonNextDiff.UseVisualStyleBackColor = true;
            this.buttonNextDiff.Click += new System.EventHandler(this.buttonNextDiff_Click);
            // 
            // buttonChooseFile
            // 
            this.buttonChooseFile.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonChooseFile.Location = new System.Drawing.Point(434, 0);
            this.buttonChooseFile.Name = "buttonChooseFile";
            this.buttonChooseFile.Size = new System.Drawing.Size(26, 21);
            this.buttonChooseFile.TabIndex = 1;
            this.buttonChooseFile.Text = "...";
            this.buttonChooseFile.UseVisualStyleBackColor = true;
            this.buttonChooseFile.Click += new System.EventHandler(this.buttonChooseFile_Click);
            // 
            // treeXml
            // 
            this.treeXml.ContextMenuStrip = this.treeNodeContextMenu;
            this.treeXml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeXml.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeXml.Location = new System.Drawing.Point(0, 21);
            this.treeXml.Name = "treeXml";
            this.treeXml.PathSeparator = "/";
            this.treeXml.Size = new System.Drawing.Size(460, 384);
            this.treeXml.TabIndex = 1;
            this.treeXml.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeXml_AfterSelect);
            this.treeXml.Leave += new System.EventHandler(this.treeXml_Leave);
            // 
            // treeNodeContextMenu
            // 
            this.treeNodeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expandAllToolStripMenuItem,
            this.collapseAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.expandHereToolStripMenuItem,
            this.toolStripSeparator2,
            this.showPathToolStripMenuItem,
            this.findToolStripMenuItem});
            this.treeNodeContextMenu.Name = "treeNodeContextMenu";
            this.treeNodeContextMenu.Size = new System.Drawing.Size(141, 126);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.expandAllToolStripMenuItem.Text = "Expand All";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            this.collapseAllToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.collapseAllToolStripMenuItem.Text = "Collapse All";
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
            // 
            // expandHereToolStripMenuItem
            // 
            this.expandHereToolStripMenuItem.Name = "expandHereToolStripMenuItem";
            this.expandHereToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.expandHereToolStripMenuItem.Text = "Expand Here";
            this.expandHereToolStripMenuItem.Click += new System.EventHandler(this.expandHereToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(137, 6);
            // 
            // showPathToolStripMenuItem
            // 
            this.showPathToolStripMenuItem.Name = "showPathToolStripMenuItem";
            this.showPathToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.showPathToolStripMenuItem.Text = "Show Path";
            this.showPathToolStripMenuItem.Click += new System.EventHandler(this.showPathToolStripMenuItem_Click);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.findToolStripMenuItem.Text = "Find...";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // XmlFileTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeXml);
            this.Controls.Add(this.panel1);
            this.Name = "XmlFileTreeControl";
            this.Size = new System.Drawing.Size(460, 405);
            this.panel1.ResumeLayout(false);
            this.treeNodeContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonChooseFile;
        private System.Windows.Forms.TreeView treeXml;
        private System.Windows.Forms.ContextMenuStrip treeNodeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem expandHereToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem showPathToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.Button buttonPrevDiff;
        private System.Windows.Forms.Button buttonNextDiff;
        private LabeledTextBox labeledTextFilePath;
    }
}
