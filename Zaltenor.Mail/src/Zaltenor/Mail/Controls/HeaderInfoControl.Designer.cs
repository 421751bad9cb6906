namespace Zaltenor.Mail.Controls
{
    partial class HeaderInfoControl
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
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblSubjectValue = new System.Windows.Forms.Label();
            this.lblFromValue = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblToValue = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblCCValue = new System.Windows.Forms.Label();
            this.lblCC = new System.Windows.Forms.Label();
            this.lblBCCValue = new System.Windows.Forms.Label();
            this.lblBCC = new System.Windows.Forms.Label();
            this.lblDeliveryTimeValue = new System.Windows.Forms.Label();
            this.lblDeliveryTime = new System.Windows.Forms.Label();
            this.lblSubmitTimeValue = new System.Windows.Forms.Label();
            this.lblSubmitTime = new System.Windows.Forms.Label();
            this.lblPathValue = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSubject
            // 
            this.lblSubject.AutoEllipsis = true;
            this.lblSubject.Location = new System.Drawing.Point(3, 0);
            this.lblSubject.Name = global::App.Strings.StringTable.Text214();
            this.lblSubject.Size = new System.Drawing.Size(100, 18);
            this.lblSubject.TabIndex = 0;
            this.lblSubject.Text = global::App.Strings.StringTable.Text215();
            this.lblSubject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSubjectValue
            // 
            this.lblSubjectValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubjectValue.AutoEllipsis = true;
            this.lblSubjectValue.Location = new System.Drawing.Point(109, 3);
            this.lblSubjectValue.Name = global::App.Strings.StringTable.Text216();
            this.lblSubjectValue.Size = new System.Drawing.Size(272, 13);
            this.lblSubjectValue.TabIndex = 1;
            this.lblSubjectValue.Text = global::App.Strings.StringTable.Text217();
            // 
            // lblFromValue
            // 
            this.lblFromValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFromValue.AutoEllipsis = true;
            this.lblFromValue.Location = new System.Drawing.Point(109, 23);
            this.lblFromValue.Name = global::App.Strings.StringTable.Text218();
            this.lblFromValue.Size = new System.Drawing.Size(272, 13);
            this.lblFromValue.TabIndex = 3;
            this.lblFromValue.Text = global::App.Strings.StringTable.Text219();
            // 
            // lblFrom
            // 
            this.lblFrom.AutoEllipsis = true;
            this.lblFrom.Location = new System.Drawing.Point(3, 23);
            this.lblFrom.Name = global::App.Strings.StringTable.Text220();
            this.lblFrom.Size = new System.Drawing.Size(100, 13);
            this.lblFrom.TabIndex = 2;
            this.lblFrom.Text = global::App.Strings.StringTable.Text221();
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblToValue
            // 
            this.lblToValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblToValue.AutoEllipsis = true;
            this.lblToValue.Location = new System.Drawing.Point(109, 43);
            this.lblToValue.Name = global::App.Strings.StringTable.Text222();
            this.lblToValue.Size = new System.Drawing.Size(272, 13);
            this.lblToValue.TabIndex = 5;
            this.lblToValue.Text = global::App.Strings.StringTable.Text223();
            // 
            // lblTo
            // 
            this.lblTo.AutoEllipsis = true;
            this.lblTo.Location = new System.Drawing.Point(3, 43);
            this.lblTo.Name = global::App.Strings.StringTable.Text224();
            this.lblTo.Size = new System.Drawing.Size(100, 13);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = global::App.Strings.StringTable.Text225();
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCCValue
            // 
            this.lblCCValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCCValue.AutoEllipsis = true;
            this.lblCCValue.Location = new System.Drawing.Point(109, 65);
            this.lblCCValue.Name = global::App.Strings.StringTable.Text226();
            this.lblCCValue.Size = new System.Drawing.Size(272, 13);
            this.lblCCValue.TabIndex = 7;
            this.lblCCValue.Text = global::App.Strings.StringTable.Text227();
            // 
            // lblCC
            // 
            this.lblCC.AutoEllipsis = true;
            this.lblCC.Location = new System.Drawing.Point(3, 65);
            this.lblCC.Name = global::App.Strings.StringTable.Text228();
            this.lblCC.Size = new System.Drawing.Size(100, 13);
            this.lblCC.TabIndex = 6;
            this.lblCC.Text = global::App.Strings.StringTable.Text229();
            this.lblCC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBCCValue
            // 
            this.lblBCCValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBCCValue.AutoEllipsis = true;
            this.lblBCCValue.Location = new System.Drawing.Point(109, 87);
            this.lblBCCValue.Name = global::App.Strings.StringTable.Text230();
            this.lblBCCValue.Size = new System.Drawing.Size(272, 13);
            this.lblBCCValue.TabIndex = 9;
            this.lblBCCValue.Text = global::App.Strings.StringTable.Text231();
            // 
            // lblBCC
            // 
            this.lblBCC.AutoEllipsis = true;
            this.lblBCC.Location = new System.Drawing.Point(3, 87);
            this.lblBCC.Name = global::App.Strings.StringTable.Text232();
            this.lblBCC.Size = new System.Drawing.Size(100, 13);
            this.lblBCC.TabIndex = 8;
            this.lblBCC.Text = global::App.Strings.StringTable.Text233();
            this.lblBCC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDeliveryTimeValue
            // 
            this.lblDeliveryTimeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDeliveryTimeValue.AutoEllipsis = true;
            this.lblDeliveryTimeValue.Location = new System.Drawing.Point(109, 109);
            this.lblDeliveryTimeValue.Name = global::App.Strings.StringTable.Text234();
            this.lblDeliveryTimeValue.Size = new System.Drawing.Size(272, 13);
            this.lblDeliveryTimeValue.TabIndex = 11;
            this.lblDeliveryTimeValue.Text = global::App.Strings.StringTable.Text235();
            // 
            // lblDeliveryTime
            // 
            this.lblDeliveryTime.AutoEllipsis = true;
            this.lblDeliveryTime.Location = new System.Drawing.Point(3, 109);
            this.lblDeliveryTime.Name = global::App.Strings.StringTable.Text236();
            this.lblDeliveryTime.Size = new System.Drawing.Size(100, 13);
            this.lblDeliveryTime.TabIndex = 10;
            this.lblDeliveryTime.Text = global::App.Strings.StringTable.Text237();
            this.lblDeliveryTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSubmitTimeValue
            // 
            this.lblSubmitTimeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubmitTimeValue.AutoEllipsis = true;
            this.lblSubmitTimeValue.Location = new System.Drawing.Point(109, 131);
            this.lblSubmitTimeValue.Name = global::App.Strings.StringTable.Text238();
            this.lblSubmitTimeValue.Size = new System.Drawing.Size(272, 13);
            this.lblSubmitTimeValue.TabIndex = 13;
            this.lblSubmitTimeValue.Text = global::App.Strings.StringTable.Text239();
            // 
            // lblSubmitTime
            // 
            this.lblSubmitTime.AutoEllipsis = true;
            this.lblSubmitTime.Location = new System.Drawing.Point(3, 131);
            this.lblSubmitTime.Name = global::App.Strings.StringTable.Text240();
            this.lblSubmitTime.Size = new System.Drawing.Size(100, 13);
            this.lblSubmitTime.TabIndex = 12;
            this.lblSubmitTime.Text = global::App.Strings.StringTable.Text241();
            this.lblSubmitTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPathValue
            // 
            this.lblPathValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPathValue.AutoEllipsis = true;
            this.lblPathValue.Location = new System.Drawing.Point(109, 153);
            this.lblPathValue.Name = global::App.Strings.StringTable.Text242();
            this.lblPathValue.Size = new System.Drawing.Size(272, 13);
            this.lblPathValue.TabIndex = 15;
            this.lblPathValue.Text = global::App.Strings.StringTable.Text243();
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new System.Drawing.Point(3, 153);
            this.lblPath.Name = global::App.Strings.StringTable.Text244();
            this.lblPath.Size = new System.Drawing.Size(100, 13);
            this.lblPath.TabIndex = 14;
            this.lblPath.Text = global::App.Strings.StringTable.Text245();
            this.lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // HeaderInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblPathValue);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.lblSubmitTimeValue);
            this.Controls.Add(this.lblSubmitTime);
            this.Controls.Add(this.lblDeliveryTimeValue);
            this.Controls.Add(this.lblDeliveryTime);
            this.Controls.Add(this.lblBCCValue);
            this.Controls.Add(this.lblBCC);
            this.Controls.Add(this.lblCCValue);
            this.Controls.Add(this.lblCC);
            this.Controls.Add(this.lblToValue);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblFromValue);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.lblSubjectValue);
            this.Controls.Add(this.lblSubject);
            this.MinimumSize = new System.Drawing.Size(228, 172);
            this.Name = global::App.Strings.StringTable.Text246();
            this.Size = new System.Drawing.Size(384, 172);
            this.Load += new System.EventHandler(this.HeaderInfo_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.Label lblSubjectValue;
        private System.Windows.Forms.Label lblFromValue;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblToValue;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblCCValue;
        private System.Windows.Forms.Label lblCC;
        private System.Windows.Forms.Label lblBCCValue;
        private System.Windows.Forms.Label lblBCC;
        private System.Windows.Forms.Label lblDeliveryTimeValue;
        private System.Windows.Forms.Label lblDeliveryTime;
        private System.Windows.Forms.Label lblSubmitTimeValue;
        private System.Windows.Forms.Label lblSubmitTime;
        private System.Windows.Forms.Label lblPathValue;
        private System.Windows.Forms.Label lblPath;
    }
}
