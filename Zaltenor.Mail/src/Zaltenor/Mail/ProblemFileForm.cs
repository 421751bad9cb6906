/*
 * Dialog telling the user a mail file could not be read and may be damaged, with a link that opens
 * an external repair page. The constructor runs InitializeComponent first, then replaces the
 * designer's placeholder texts with localized ones.
 */
using System;
using System.Windows.Forms;
using Zaltenor.Toys;
using System.Diagnostics;
using System.Drawing;

namespace Zaltenor.Mail
{
	/// <summary>
	/// Summary description for ProblemFileForm.
	/// </summary>
	public class ProblemFileForm : Form
	{
		private System.ComponentModel.IContainer components;
		private Label pictureBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>

		private Button btnOk;
		private Label lblText;
		private LinkLabel linkLabel1;
		public ProblemFileForm(string pstPath)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			Text = Toys.Localizer.Error;
			btnOk.Text = Toys.Localizer.Ok;

			// The path appears in double quotes, followed by a new line and the damage notice.
			lblText.Text = Localizer.MailManager_UnableToReadFile+@"""" + pstPath + @"""" + Environment.NewLine +
						   Localizer.MailManager_FileIsDamaged;


			linkLabel1.Text = Localizer.MailManager_RepairPST + @" " + Localizer.MailManager_ClickHere;
		}

		private void linkLabel1_OnLinkClicked(object sender,
			LinkLabelLinkClickedEventArgs linkLabelLinkClickedEventArgs)
		{
			// A failure to start the page is traced rather than thrown, so clicking the link
			// cannot raise an exception out of the dialog.
			try
			{
				Process.Start(@"https://www.pst-repair.example/");
			}
			catch (Exception ex)
			{
				Tracer.TraceException(ex, true, ErrorLevel.Error);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProblemFileForm));
			this.pictureBox1 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.lblText = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(12, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(35, 38);
			this.pictureBox1.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(172, 111);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point(64, 18);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(343, 41);
			this.lblText.TabIndex = 3;
			this.lblText.Text = "text ";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(64, 65);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(343, 37);
			this.linkLabel1.TabIndex = 5;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "link";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_OnLinkClicked);
			// 
			// ProblemFileForm
			// 
			this.ClientSize = new System.Drawing.Size(419, 138);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProblemFileForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
