/*
 * Builds a fixed dialog with a welcome label, a public ShowAgain check box that the caller reads
 * after closing, and an OK button.
 */
using System;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// The welcome shown once at each start until "Do not show this again" is checked.
	/// </summary>
	public class Splash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label WelcomeLabel;
		public System.Windows.Forms.CheckBox ShowAgain;
		private System.Windows.Forms.Button OKButton;

		public Splash()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.WelcomeLabel = new System.Windows.Forms.Label();
			this.ShowAgain = new System.Windows.Forms.CheckBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// WelcomeLabel
			// 
			this.WelcomeLabel.Location = new System.Drawing.Point(16, 16);
			this.WelcomeLabel.Name = "WelcomeLabel";
			this.WelcomeLabel.Size = new System.Drawing.Size(320, 64);
			this.WelcomeLabel.TabIndex = 0;
			this.WelcomeLabel.Text = "Welcome to Personal Data Librarian.\n\nImport files, folders, URLs and Outlook items, and file them under your categories.";
			// 
			// ShowAgain
			// 
			this.ShowAgain.Location = new System.Drawing.Point(16, 88);
			this.ShowAgain.Name = "ShowAgain";
			this.ShowAgain.Size = new System.Drawing.Size(200, 24);
			this.ShowAgain.TabIndex = 1;
			this.ShowAgain.Text = "Do not show this again";
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(256, 88);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			// 
			// Splash
			// 
			this.AcceptButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(352, 128);
			this.Controls.Add(this.WelcomeLabel);
			this.Controls.Add(this.ShowAgain);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Splash";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Personal Data Librarian";
			this.ResumeLayout(false);
		}
	}
}
