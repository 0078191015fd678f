/*
 * Builds a fixed dialog holding one message label and an OK button that closes it with
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Says that the trial period has ended; the program then closes.
	/// </summary>
	public class Expired : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.Button OKButton;

		public Expired()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.MessageLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// MessageLabel
			// 
			this.MessageLabel.Location = new System.Drawing.Point(16, 16);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(320, 48);
			this.MessageLabel.TabIndex = 0;
			this.MessageLabel.Text = "The trial period of Personal Data Librarian has ended.";
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(136, 72);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			// 
			// Expired
			// 
			this.AcceptButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(352, 112);
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Expired";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trial Expired";
			this.ResumeLayout(false);
		}
	}
}
