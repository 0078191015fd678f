/*
 * Lets the user split the fixed attribute list into shown and hidden lists and order the shown
 * ones. The ShowColumns setter fills both lists from a column table and remembers each shown
 * width. The NewColumns getter rebuilds a table in the shown list's order. Add, Remove and
 * double-clicks move the selected attribute between the lists, and Up and Down swap it with a
 * neighbour.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Select Columns: which attributes the item list shows, and in which order.
	/// ShowColumns and NewColumns are Hashtables 1..n of ItemColumn.
	/// </summary>
	public class NewSelectColumns : System.Windows.Forms.Form
	{
		private static string[] Attributes = {"Name", "Type", "Organized", "Creation", "Access", "Modified", "Path", "Extension", "Length",
			"From", "To", "Subject", "Received", "Sent", "Email", "URL", "First Name", "Last Name", "Company", "Categories"};
		/// <summary>
		/// Width per attribute name, kept from the last ShowColumns so a column that stays shown
		/// keeps its width.
		/// </summary>
		private Hashtable Widths = new Hashtable();

		private System.Windows.Forms.Label ShowLabel;
		private System.Windows.Forms.ListBox ShowList;
		private System.Windows.Forms.Label HideLabel;
		private System.Windows.Forms.ListBox HideList;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.Button UpButton;
		private System.Windows.Forms.Button DownButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton1;

		public NewSelectColumns()
		{
			InitializeComponent();
		}

		public Hashtable ShowColumns
		{
			set
			{
				ShowList.Items.Clear();
				HideList.Items.Clear();
				Widths.Clear();
				// Reads keys 1, 2, 3 up to the first missing one. Attributes not shown then go to
				// HideList in the order of Attributes.
				for (int i = 1; value.ContainsKey(i); i++)
				{
					ShowList.Items.Add(((ItemColumn)value[i]).Name);
					Widths[((ItemColumn)value[i]).Name] = ((ItemColumn)value[i]).Width;
				}
				foreach (string Attribute in Attributes)
					if (!ShowList.Items.Contains(Attribute))
						HideList.Items.Add(Attribute);
			}
		}

		public Hashtable NewColumns
		{
			get
			{
				Hashtable Columns = new Hashtable();
				for (int i = 0; i < ShowList.Items.Count; i++)
				{
					string Name = (string)ShowList.Items[i];
					// Example: an attribute added from Hide has no stored width and gets 100,
					// while Name kept at 400 stays 400.
					Columns.Add(i + 1, new ItemColumn(Name, Widths.ContainsKey(Name) ? (int)Widths[Name] : 100));
				}
				return Columns;
			}
		}

		private void MoveAttribute(ListBox From, ListBox To)
		{
			// Name is never moved between the lists, so it stays shown.
			if (From.SelectedItem != null && (string)From.SelectedItem != "Name")
			{
				To.Items.Add(From.SelectedItem);
				From.Items.Remove(From.SelectedItem);
			}
		}

		private void AddButton_Click(object sender, System.EventArgs e)
		{
			MoveAttribute(HideList, ShowList);
		}

		private void RemoveButton_Click(object sender, System.EventArgs e)
		{
			MoveAttribute(ShowList, HideList);
		}

		private void UpButton_Click(object sender, System.EventArgs e)
		{
			int Index = ShowList.SelectedIndex;
			if (Index > 0)
			{
				object Attribute = ShowList.Items[Index];
				ShowList.Items.RemoveAt(Index);
				ShowList.Items.Insert(Index - 1, Attribute);
				ShowList.SelectedIndex = Index - 1;
			}
		}

		private void DownButton_Click(object sender, System.EventArgs e)
		{
			int Index = ShowList.SelectedIndex;
			// Index -1 means nothing is selected, and the last row can't move down.
			if (Index >= 0 && Index < ShowList.Items.Count - 1)
			{
				object Attribute = ShowList.Items[Index];
				ShowList.Items.RemoveAt(Index);
				ShowList.Items.Insert(Index + 1, Attribute);
				ShowList.SelectedIndex = Index + 1;
			}
		}

		private void InitializeComponent()
		{
			this.ShowLabel = new System.Windows.Forms.Label();
			this.ShowList = new System.Windows.Forms.ListBox();
			this.HideLabel = new System.Windows.Forms.Label();
			this.HideList = new System.Windows.Forms.ListBox();
			this.AddButton = new System.Windows.Forms.Button();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.UpButton = new System.Windows.Forms.Button();
			this.DownButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ShowLabel
			// 
			this.ShowLabel.Location = new System.Drawing.Point(8, 8);
			this.ShowLabel.Name = "ShowLabel";
			this.ShowLabel.Size = new System.Drawing.Size(120, 16);
			this.ShowLabel.TabIndex = 0;
			this.ShowLabel.Text = "Show";
			// 
			// ShowList
			// 
			this.ShowList.Location = new System.Drawing.Point(8, 24);
			this.ShowList.Name = "ShowList";
			this.ShowList.Size = new System.Drawing.Size(120, 225);
			this.ShowList.TabIndex = 1;
			this.ShowList.DoubleClick += new System.EventHandler(this.RemoveButton_Click);
			// 
			// HideLabel
			// 
			this.HideLabel.Location = new System.Drawing.Point(232, 8);
			this.HideLabel.Name = "HideLabel";
			this.HideLabel.Size = new System.Drawing.Size(120, 16);
			this.HideLabel.TabIndex = 2;
			this.HideLabel.Text = "Hide";
			// 
			// HideList
			// 
			this.HideList.Location = new System.Drawing.Point(232, 24);
			this.HideList.Name = "HideList";
			this.HideList.Size = new System.Drawing.Size(120, 225);
			this.HideList.TabIndex = 3;
			this.HideList.DoubleClick += new System.EventHandler(this.AddButton_Click);
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(140, 32);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(80, 23);
			this.AddButton.TabIndex = 4;
			this.AddButton.Text = "< Add";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Location = new System.Drawing.Point(140, 64);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(80, 23);
			this.RemoveButton.TabIndex = 5;
			this.RemoveButton.Text = "Remove >";
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// UpButton
			// 
			this.UpButton.Location = new System.Drawing.Point(140, 112);
			this.UpButton.Name = "UpButton";
			this.UpButton.Size = new System.Drawing.Size(80, 23);
			this.UpButton.TabIndex = 6;
			this.UpButton.Text = "Up (Left)";
			this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
			// 
			// DownButton
			// 
			this.DownButton.Location = new System.Drawing.Point(140, 144);
			this.DownButton.Name = "DownButton";
			this.DownButton.Size = new System.Drawing.Size(80, 23);
			this.DownButton.TabIndex = 7;
			this.DownButton.Text = "Down (Right)";
			this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(192, 264);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 8;
			this.OKButton.Text = "OK";
			// 
			// CancelButton1
			// 
			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(277, 264);
			this.CancelButton1.Name = "CancelButton1";
			this.CancelButton1.TabIndex = 9;
			this.CancelButton1.Text = "Cancel";
			// 
			// NewSelectColumns
			// 
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(360, 296);
			this.Controls.Add(this.ShowLabel);
			this.Controls.Add(this.ShowList);
			this.Controls.Add(this.HideLabel);
			this.Controls.Add(this.HideList);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.RemoveButton);
			this.Controls.Add(this.UpButton);
			this.Controls.Add(this.DownButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewSelectColumns";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Columns";
			this.ResumeLayout(false);
		}
	}
}
