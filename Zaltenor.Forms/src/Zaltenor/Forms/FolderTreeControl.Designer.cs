namespace Zaltenor.Forms
{
    public partial class FolderTreeControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.treeControl = new Zaltenor.Forms.TreeControl();
            this.SuspendLayout();
            // 
            // treeControl
            // 
            this.treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeControl.Editable = true;
            this.treeControl.Location = new System.Drawing.Point(0, 0);
            this.treeControl.Name = "treeControl";
            this.treeControl.PostBrowsable = true;
            this.treeControl.Size = new System.Drawing.Size(336, 695);
            this.treeControl.TabIndex = 0;
            // 
            // FolderTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeControl);
            this.Name = "FolderTreeControl";
            this.Size = new System.Drawing.Size(336, 695);
            this.Load += new System.EventHandler(this.FolderTreeControl_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #region TreeControl

        private TreeControl treeControl;

        #endregion

    }
}
