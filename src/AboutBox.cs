/*
 * Builds a fixed dialog with three labels and an OK button; VersionLabel and LicenseInfo are
 * public and start empty, so the caller fills them in.
 */
using System;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Help > About: the product, its version and its licence.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label ProductLabel;
		public System.Windows.Forms.Label VersionLabel;
		public System.Windows.Forms.Label LicenseInfo;
		private System.Windows.Forms.Button OKButton;

		public AboutBox()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.ProductLabel = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.LicenseInfo = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ProductLabel
			// 
			this.ProductLabel.Location = new System.Drawing.Point(16, 16);
			this.ProductLabel.Name = "ProductLabel";
			this.ProductLabel.Size = new System.Drawing.Size(280, 20);
			this.ProductLabel.TabIndex = 0;
			this.ProductLabel.Text = "Personal Data Librarian";
			// 
			// VersionLabel
			// 
			this.VersionLabel.Location = new System.Drawing.Point(16, 40);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(280, 20);
			this.VersionLabel.TabIndex = 1;
			// 
			// LicenseInfo
			// 
			this.LicenseInfo.Location = new System.Drawing.Point(16, 64);
			this.LicenseInfo.Name = "LicenseInfo";
			this.LicenseInfo.Size = new System.Drawing.Size(280, 20);
			this.LicenseInfo.TabIndex = 2;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(120, 96);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(312, 136);
			this.Controls.Add(this.ProductLabel);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.LicenseInfo);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AboutBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Personal Data Librarian";
			this.ResumeLayout(false);
		}
	}
}
