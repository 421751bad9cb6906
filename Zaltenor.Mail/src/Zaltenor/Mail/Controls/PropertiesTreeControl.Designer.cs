namespace Zaltenor.Mail.Controls
{
	partial class PropertiesTreeControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.propertyTreeControl = new Zaltenor.Forms.TreeControl();
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.memoPropertyValue = new DevExpress.XtraEditors.MemoEdit();
            this.labelPropertyName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoPropertyValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyTreeControl
            // 
            this.propertyTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyTreeControl.Editable = true;
            this.propertyTreeControl.Location = new System.Drawing.Point(0, 0);
            this.propertyTreeControl.Name = global::App.Strings.StringTable.Text247();
            this.propertyTreeControl.PostBrowsable = true;
            this.propertyTreeControl.Size = new System.Drawing.Size(264, 446);
            this.propertyTreeControl.TabIndex = 0;
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl.Location = new System.Drawing.Point(3, 3);
            this.splitContainerControl.Name = global::App.Strings.StringTable.Text248();
            this.splitContainerControl.Panel1.Controls.Add(this.propertyTreeControl);
            this.splitContainerControl.Panel1.Text = global::App.Strings.StringTable.Text249();
            this.splitContainerControl.Panel2.Controls.Add(this.memoPropertyValue);
            this.splitContainerControl.Panel2.Text = global::App.Strings.StringTable.Text250();
            this.splitContainerControl.Size = new System.Drawing.Size(497, 446);
            this.splitContainerControl.SplitterPosition = 264;
            this.splitContainerControl.TabIndex = 1;
            this.splitContainerControl.Text = global::App.Strings.StringTable.Text248();
            // 
            // memoPropertyValue
            // 
            this.memoPropertyValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoPropertyValue.Location = new System.Drawing.Point(0, 0);
            this.memoPropertyValue.Name = global::App.Strings.StringTable.Text251();
            this.memoPropertyValue.Properties.ReadOnly = true;
            this.memoPropertyValue.Size = new System.Drawing.Size(227, 446);
            this.memoPropertyValue.TabIndex = 0;
            // 
            // labelPropertyName
            // 
            this.labelPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPropertyName.Appearance.Options.UseTextOptions = true;
            this.labelPropertyName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelPropertyName.AutoEllipsis = true;
            this.labelPropertyName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelPropertyName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelPropertyName.Location = new System.Drawing.Point(3, 455);
            this.labelPropertyName.Name = global::App.Strings.StringTable.Text252();
            this.labelPropertyName.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelPropertyName.Size = new System.Drawing.Size(497, 21);
            this.labelPropertyName.TabIndex = 2;
            // 
            // PropertiesTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelPropertyName);
            this.Controls.Add(this.splitContainerControl);
            this.Name = global::App.Strings.StringTable.Text253();
            this.Size = new System.Drawing.Size(503, 479);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoPropertyValue.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private Zaltenor.Forms.TreeControl propertyTreeControl;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private DevExpress.XtraEditors.MemoEdit memoPropertyValue;
        private DevExpress.XtraEditors.LabelControl labelPropertyName;
    }
}
