/*
 * Builds a fixed dialog with a one-line name box and a multi-line, scrolling text box that accepts
 * Enter; both boxes are public so the caller can read them after OK.
 */
using System;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Asks for the name and the text of a new snippet.
	/// </summary>
	public class NewSnippet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLabel;
		public System.Windows.Forms.TextBox SnippetName;
		private System.Windows.Forms.Label TextLabel;
		public System.Windows.Forms.TextBox SnippetText;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton1;

		public NewSnippet()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.NameLabel = new System.Windows.Forms.Label();
			this.SnippetName = new System.Windows.Forms.TextBox();
			this.TextLabel = new System.Windows.Forms.Label();
			this.SnippetText = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(8, 8);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(48, 20);
			this.NameLabel.TabIndex = 0;
			this.NameLabel.Text = "Name";
			// 
			// SnippetName
			// 
			this.SnippetName.Location = new System.Drawing.Point(64, 8);
			this.SnippetName.Name = "SnippetName";
			this.SnippetName.Size = new System.Drawing.Size(296, 20);
			this.SnippetName.TabIndex = 1;
			// 
			// TextLabel
			// 
			this.TextLabel.Location = new System.Drawing.Point(8, 40);
			this.TextLabel.Name = "TextLabel";
			this.TextLabel.Size = new System.Drawing.Size(48, 20);
			this.TextLabel.TabIndex = 2;
			this.TextLabel.Text = "Text";
			// 
			// SnippetText
			// 
			this.SnippetText.AcceptsReturn = true;
			this.SnippetText.Location = new System.Drawing.Point(64, 40);
			this.SnippetText.Multiline = true;
			this.SnippetText.Name = "SnippetText";
			this.SnippetText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.SnippetText.Size = new System.Drawing.Size(296, 120);
			this.SnippetText.TabIndex = 3;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(200, 168);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 4;
			this.OKButton.Text = "OK";
			// 
			// CancelButton1
			// 
			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(285, 168);
			this.CancelButton1.Name = "CancelButton1";
			this.CancelButton1.TabIndex = 5;
			this.CancelButton1.Text = "Cancel";
			// 
			// NewSnippet
			// 
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(368, 200);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.SnippetName);
			this.Controls.Add(this.TextLabel);
			this.Controls.Add(this.SnippetText);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewSnippet";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Snippet";
			this.ResumeLayout(false);
		}
	}
}
