/*
 * Setting RootFolder clears the tree and rebuilds it from that folder down, fully expanded. OK
 * turns the selected node into a path, or null when nothing is selected.
 */
using System;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Shows an Outlook folder and its folders as a tree; OK gives the chosen folder's path
	/// in Outlook's FolderPath form, \\Personal Folders\Inbox\Projects.
	/// </summary>
	public class OutlookBrowser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView FolderView;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton1;
		private Outlook.MAPIFolder Root;
		public string SelectedFolderPath;

		public OutlookBrowser()
		{
			InitializeComponent();
		}

		public Outlook.MAPIFolder RootFolder
		{
			get { return Root; }
			set
			{
				Root = value;
				FolderView.Nodes.Clear();
				AddFolder(FolderView.Nodes, Root);
				FolderView.ExpandAll();
			}
		}

		/// <summary>
		/// Recurses into every sub-folder, so the whole subtree is read at once.
		/// </summary>
		private void AddFolder(TreeNodeCollection Nodes, Outlook.MAPIFolder Folder)
		{
			TreeNode Node = Nodes.Add(Folder.Name);
			foreach (Outlook.MAPIFolder Sub in Folder.Folders)
				AddFolder(Node.Nodes, Sub);
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// FullPath joins node texts with the backslash PathSeparator, starting at the root
			// folder's name, and two backslashes are put in front.
			if (FolderView.SelectedNode != null)
				SelectedFolderPath = @"\\" + FolderView.SelectedNode.FullPath;
			else
				SelectedFolderPath = null;
		}

		private void InitializeComponent()
		{
			this.FolderView = new System.Windows.Forms.TreeView();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// FolderView
			// 
			this.FolderView.HideSelection = false;
			this.FolderView.Location = new System.Drawing.Point(8, 8);
			this.FolderView.Name = "FolderView";
			this.FolderView.PathSeparator = "\\";
			this.FolderView.Size = new System.Drawing.Size(272, 240);
			this.FolderView.TabIndex = 0;
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(120, 256);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelButton1
			// 
			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(205, 256);
			this.CancelButton1.Name = "CancelButton1";
			this.CancelButton1.TabIndex = 2;
			this.CancelButton1.Text = "Cancel";
			// 
			// OutlookBrowser
			// 
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(288, 288);
			this.Controls.Add(this.FolderView);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "OutlookBrowser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select an Outlook Folder";
			this.ResumeLayout(false);
		}
	}
}
