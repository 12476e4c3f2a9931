namespace Xompare
{
    partial class XmlFilesCompareControl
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
            this.splitContainerTrees = new System.Windows.Forms.SplitContainer();
            this.originTree = new Xompare.XmlFileTreeControl();
            this.targetTree = new Xompare.XmlFileTreeControl();
            this.valuesCompare = new Xompare.HorizontalTextBoxCompareControl();
            this.splitContainerTrees.Panel1.SuspendLayout();
            this.splitContainerTrees.Panel2.SuspendLayout();
            this.splitContainerTrees.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerTrees
            // 
            this.splitContainerTrees.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTrees.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTrees.Name = "splitContainerTrees";
            this.splitContainerTrees.Panel1.Controls.Add(this.originTree);
            this.splitContainerTrees.Panel2.Controls.Add(this.targetTree);
            this.splitContainerTrees.Size = new System.Drawing.Size(920, 405);
            this.splitContainerTrees.SplitterDistance = 458;
            this.splitContainerTrees.TabIndex = 0;
            // 
            // originTree
            // 
            this.originTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.originTree.FileViewerRole = Xompare.FileComparisonRole.OriginSide;
            this.originTree.Location = new System.Drawing.Point(0, 0);
            this.originTree.Name = "originTree";
            this.originTree.Size = new System.Drawing.Size(458, 405);
            this.originTree.TabIndex = 0;
            this.originTree.OnFilePathChanged += new System.Action(this.tree_OnFilePathChanged);
            this.originTree.OnDiffNodeSelected += new System.Action<string>(this.originTree_OnDiffNodeSelected);
            // 
            // targetTree
            // 
            this.targetTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.targetTree.FileViewerRole = Xompare.FileComparisonRole.TargetSide;
            this.targetTree.Location = new System.Drawing.Point(0, 0);
            this.targetTree.Name = "targetTree";
            this.targetTree.Size = new System.Drawing.Size(458, 405);
            this.targetTree.TabIndex = 0;
            this.targetTree.OnFilePathChanged += new System.Action(this.tree_OnFilePathChanged);
            this.targetTree.OnDiffNodeSelected += new System.Action<string>(this.targetTree_OnDiffNodeSelected);
            // 
            // valuesCompare
            // 
            this.valuesCompare.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.valuesCompare.Location = new System.Drawing.Point(0, 405);
            this.valuesCompare.Name = "valuesCompare";
            this.valuesCompare.Size = new System.Drawing.Size(920, 45);
            this.valuesCompare.TabIndex = 1;
            // 
            // XmlFilesCompareControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerTrees);
            this.Controls.Add(this.valuesCompare);
            this.Name = "XmlFilesCompareControl";
            this.Size = new System.Drawing.Size(920, 450);
            this.splitContainerTrees.Panel1.ResumeLayout(false);
            this.splitContainerTrees.Panel2.ResumeLayout(false);
            this.splitContainerTrees.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerTrees;
        private XmlFileTreeControl originTree;
        private XmlFileTreeControl targetTree;
        private HorizontalTextBoxCompareControl valuesCompare;
    }
}
