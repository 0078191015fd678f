using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using Redemption;

namespace Personal_Data_Librarian {
	public partial class Form1 : System.Windows.Forms.Form {

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.TabControl = new System.Windows.Forms.TabControl();
			this.OrganizeTabPage = new System.Windows.Forms.TabPage();
			this.OrganizeTabSplitter = new System.Windows.Forms.Splitter();
			this.ItemBox = new System.Windows.Forms.GroupBox();
			this.CategorizeNotesThumbnailBox = new System.Windows.Forms.GroupBox();
			this.ImageBox = new System.Windows.Forms.PictureBox();
			this.NotesSplitter = new System.Windows.Forms.Splitter();
			this.CategorizeHelpNotesBox = new System.Windows.Forms.GroupBox();
			this.CategorizeNotesView = new System.Windows.Forms.TextBox();
			this.HelpNotesSplitter = new System.Windows.Forms.Splitter();
			this.CategorizeHelpView = new System.Windows.Forms.TextBox();
			this.OrganizeItemSplitter = new System.Windows.Forms.Splitter();
			this.ItemView = new System.Windows.Forms.ListView();
			this.ItemContextMenu = new System.Windows.Forms.ContextMenu();
			this.ItemDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.ItemActivateMenuItem = new System.Windows.Forms.MenuItem();
			this.ColumnsMenuItem = new System.Windows.Forms.MenuItem();
			this.OrganizeGroupBox = new System.Windows.Forms.GroupBox();
			this.OrganizeCategorySplitter = new System.Windows.Forms.Splitter();
			this.UserBox = new System.Windows.Forms.GroupBox();
			this.UserView = new System.Windows.Forms.TreeView();
			this.UserContextMenu = new System.Windows.Forms.ContextMenu();
			this.UserNewMenuItem = new System.Windows.Forms.MenuItem();
			this.UserDeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.UserEditMenuItem = new System.Windows.Forms.MenuItem();
			this.UserCollapseMenuItem = new System.Windows.Forms.MenuItem();
			this.UserExpandMenuItem = new System.Windows.Forms.MenuItem();
			this.UserExpandAllMenuItem = new System.Windows.Forms.MenuItem();
			this.UserSelectMenuItem = new System.Windows.Forms.MenuItem();
			this.UserAddSnippetMenuItem = new System.Windows.Forms.MenuItem();
			this.StandardBox = new System.Windows.Forms.GroupBox();
			this.StandardView = new System.Windows.Forms.TreeView();
			this.StandardContextMenu = new System.Windows.Forms.ContextMenu();
			this.StandardCollapseMenuItem = new System.Windows.Forms.MenuItem();
			this.StandardExpandMenuItem = new System.Windows.Forms.MenuItem();
			this.StandardExpandAllMenuItem = new System.Windows.Forms.MenuItem();
			this.StandardSelectMenuItem = new System.Windows.Forms.MenuItem();
			this.StandardRefreshMenuItem = new System.Windows.Forms.MenuItem();
			this.FilterTabPage = new System.Windows.Forms.TabPage();
			this.FilterTabSplitter = new System.Windows.Forms.Splitter();
			this.FilterItemBox = new System.Windows.Forms.GroupBox();
			this.FindNotesThumbnailBox = new System.Windows.Forms.GroupBox();
			this.FilterImageBox = new System.Windows.Forms.PictureBox();
			this.FilterNotesSplitter = new System.Windows.Forms.Splitter();
			this.FindHelpNotesBox = new System.Windows.Forms.GroupBox();
			this.FindNotesView = new System.Windows.Forms.TextBox();
			this.FindHelpNotesSplitter = new System.Windows.Forms.Splitter();
			this.FindHelpView = new System.Windows.Forms.TextBox();
			this.FilterItemSplitter = new System.Windows.Forms.Splitter();
			this.FilterItemView = new System.Windows.Forms.ListView();
			this.FilterGroupBox = new System.Windows.Forms.GroupBox();
			this.FilterCategorySplitter = new System.Windows.Forms.Splitter();
			this.FilterUserBox = new System.Windows.Forms.GroupBox();
			this.FilterUserView = new System.Windows.Forms.TreeView();
			this.FilterStandardBox = new System.Windows.Forms.GroupBox();
			this.FilterStandardView = new System.Windows.Forms.TreeView();
			this.WatchTabPage = new System.Windows.Forms.TabPage();
			this.OutlookFolders = new System.Windows.Forms.ListView();
			this.AddOutlookFolderButton = new System.Windows.Forms.Button();
			this.RemoveOutlookFolderButton = new System.Windows.Forms.Button();
			this.OutlookFoldersLabel = new System.Windows.Forms.Label();
			this.WatchFolders = new System.Windows.Forms.ListView();
			this.AddWatchFolderButton = new System.Windows.Forms.Button();
			this.RemoveWatchFolderButton = new System.Windows.Forms.Button();
			this.FileFoldersLabel = new System.Windows.Forms.Label();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.FileMenu = new System.Windows.Forms.MenuItem();
			this.SaveMenuItem = new System.Windows.Forms.MenuItem();
			this.ExitMenuItem = new System.Windows.Forms.MenuItem();
			this.QuitMenuItem = new System.Windows.Forms.MenuItem();
			this.ImportMenu = new System.Windows.Forms.MenuItem();
			this.ImportFileMenuItem = new System.Windows.Forms.MenuItem();
			this.ImportFolderMenuItem = new System.Windows.Forms.MenuItem();
			this.ImportOutlookMenuItem = new System.Windows.Forms.MenuItem();
			this.LoadInboxMenuItem = new System.Windows.Forms.MenuItem();
			this.LoadOutboxMenuItem = new System.Windows.Forms.MenuItem();
			this.ActionsMenu = new System.Windows.Forms.MenuItem();
			this.RemoveAttributesMenuItem = new System.Windows.Forms.MenuItem();
			this.RemoveCategoriesMenuItem = new System.Windows.Forms.MenuItem();
			this.NewCategoryMenuItem = new System.Windows.Forms.MenuItem();
			this.SettingsMenu = new System.Windows.Forms.MenuItem();
			this.AutoloadMenuItem = new System.Windows.Forms.MenuItem();
			this.HelpMenu = new System.Windows.Forms.MenuItem();
			this.AboutMenuItem = new System.Windows.Forms.MenuItem();
			this.ClearCheckmarks = new System.Windows.Forms.Button();
			this.ImportFolderButton = new System.Windows.Forms.Button();
			this.ImportOutlookFolderButton = new System.Windows.Forms.Button();
			this.ImportFilesButton = new System.Windows.Forms.Button();
			this.ModeLabel = new System.Windows.Forms.Label();
			this.ImportWatchedFoldersButton = new System.Windows.Forms.Button();
			this.ResetWindowsMenuItem = new System.Windows.Forms.MenuItem();
			this.TabControl.SuspendLayout();
			this.OrganizeTabPage.SuspendLayout();
			this.ItemBox.SuspendLayout();
			this.CategorizeNotesThumbnailBox.SuspendLayout();
			this.CategorizeHelpNotesBox.SuspendLayout();
			this.OrganizeGroupBox.SuspendLayout();
			this.UserBox.SuspendLayout();
			this.StandardBox.SuspendLayout();
			this.FilterTabPage.SuspendLayout();
			this.FilterItemBox.SuspendLayout();
			this.FindNotesThumbnailBox.SuspendLayout();
			this.FindHelpNotesBox.SuspendLayout();
			this.FilterGroupBox.SuspendLayout();
			this.FilterUserBox.SuspendLayout();
			this.FilterStandardBox.SuspendLayout();
			this.WatchTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// TabControl
			// 
			this.TabControl.AllowDrop = true;
			this.TabControl.Controls.Add(this.OrganizeTabPage);
			this.TabControl.Controls.Add(this.FilterTabPage);
			this.TabControl.Controls.Add(this.WatchTabPage);
			this.TabControl.Location = new System.Drawing.Point(8, 32);
			this.TabControl.Name = "TabControl";
			this.TabControl.SelectedIndex = 0;
			this.TabControl.Size = new System.Drawing.Size(792, 488);
			this.TabControl.TabIndex = 3;
			this.TabControl.SelectedIndexChanged += new System.EventHandler(TabControl_SelectedIndexChanged);
			// 
			// OrganizeTabPage
			// 
			this.OrganizeTabPage.Controls.Add(this.OrganizeTabSplitter);
			this.OrganizeTabPage.Controls.Add(this.ItemBox);
			this.OrganizeTabPage.Controls.Add(this.OrganizeGroupBox);
			this.OrganizeTabPage.Location = new System.Drawing.Point(4, 22);
			this.OrganizeTabPage.Name = "OrganizeTabPage";
			this.OrganizeTabPage.Size = new System.Drawing.Size(784, 462);
			this.OrganizeTabPage.TabIndex = 0;
			this.OrganizeTabPage.Text = "Categorize";
			// 
			// OrganizeTabSplitter
			// 
			this.OrganizeTabSplitter.Location = new System.Drawing.Point(224, 0);
			this.OrganizeTabSplitter.Name = "OrganizeTabSplitter";
			this.OrganizeTabSplitter.Size = new System.Drawing.Size(3, 462);
			this.OrganizeTabSplitter.TabIndex = 17;
			this.OrganizeTabSplitter.TabStop = false;
			this.OrganizeTabSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OrganizeTabSplitter_SplitterMoved);
			// 
			// ItemBox
			// 
			this.ItemBox.Controls.Add(this.CategorizeNotesThumbnailBox);
			this.ItemBox.Controls.Add(this.OrganizeItemSplitter);
			this.ItemBox.Controls.Add(this.ItemView);
			this.ItemBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.ItemBox.Location = new System.Drawing.Point(224, 0);
			this.ItemBox.Name = "ItemBox";
			this.ItemBox.Size = new System.Drawing.Size(560, 462);
			this.ItemBox.TabIndex = 16;
			this.ItemBox.TabStop = false;
			this.ItemBox.Text = "Items";
			// 
			// CategorizeNotesThumbnailBox
			// 
			this.CategorizeNotesThumbnailBox.Controls.Add(this.ImageBox);
			this.CategorizeNotesThumbnailBox.Controls.Add(this.NotesSplitter);
			this.CategorizeNotesThumbnailBox.Controls.Add(this.CategorizeHelpNotesBox);
			this.CategorizeNotesThumbnailBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.CategorizeNotesThumbnailBox.Location = new System.Drawing.Point(3, 339);
			this.CategorizeNotesThumbnailBox.Name = "CategorizeNotesThumbnailBox";
			this.CategorizeNotesThumbnailBox.Size = new System.Drawing.Size(554, 120);
			this.CategorizeNotesThumbnailBox.TabIndex = 18;
			this.CategorizeNotesThumbnailBox.TabStop = false;
			this.CategorizeNotesThumbnailBox.Text = "Help, Notes and Thumbnail";
			// 
			// ImageBox
			// 
			this.ImageBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.ImageBox.Enabled = false;
			this.ImageBox.Location = new System.Drawing.Point(427, 16);
			this.ImageBox.Name = "ImageBox";
			this.ImageBox.Size = new System.Drawing.Size(124, 101);
			this.ImageBox.TabIndex = 19;
			this.ImageBox.TabStop = false;
			// 
			// NotesSplitter
			// 
			this.NotesSplitter.Location = new System.Drawing.Point(424, 16);
			this.NotesSplitter.Name = "NotesSplitter";
			this.NotesSplitter.Size = new System.Drawing.Size(3, 101);
			this.NotesSplitter.TabIndex = 18;
			this.NotesSplitter.TabStop = false;
			this.NotesSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.NotesSplitter_SplitterMoved);
			// 
			// CategorizeHelpNotesBox
			// 
			this.CategorizeHelpNotesBox.Controls.Add(this.CategorizeNotesView);
			this.CategorizeHelpNotesBox.Controls.Add(this.HelpNotesSplitter);
			this.CategorizeHelpNotesBox.Controls.Add(this.CategorizeHelpView);
			this.CategorizeHelpNotesBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.CategorizeHelpNotesBox.Location = new System.Drawing.Point(3, 16);
			this.CategorizeHelpNotesBox.Name = "CategorizeHelpNotesBox";
			this.CategorizeHelpNotesBox.Size = new System.Drawing.Size(421, 101);
			this.CategorizeHelpNotesBox.TabIndex = 17;
			this.CategorizeHelpNotesBox.TabStop = false;
			// 
			// CategorizeNotesView
			// 
			this.CategorizeNotesView.Dock = System.Windows.Forms.DockStyle.Right;
			this.CategorizeNotesView.Location = new System.Drawing.Point(178, 16);
			this.CategorizeNotesView.Multiline = true;
			this.CategorizeNotesView.Name = "CategorizeNotesView";
			this.CategorizeNotesView.ReadOnly = true;
			this.CategorizeNotesView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.CategorizeNotesView.Size = new System.Drawing.Size(240, 82);
			this.CategorizeNotesView.TabIndex = 17;
			this.CategorizeNotesView.Text = "";
			this.CategorizeNotesView.TextChanged += new System.EventHandler(this.CategorizeNotesView_TextChanged);
			this.CategorizeNotesView.Leave += new System.EventHandler(this.CategorizeNotesView_Leave);
			// 
			// HelpNotesSplitter
			// 
			this.HelpNotesSplitter.Location = new System.Drawing.Point(175, 16);
			this.HelpNotesSplitter.Name = "HelpNotesSplitter";
			this.HelpNotesSplitter.Size = new System.Drawing.Size(3, 82);
			this.HelpNotesSplitter.TabIndex = 16;
			this.HelpNotesSplitter.TabStop = false;
			this.HelpNotesSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.HelpNotesSplitter_SplitterMoved);
			// 
			// CategorizeHelpView
			// 
			this.CategorizeHelpView.AcceptsReturn = true;
			this.CategorizeHelpView.Dock = System.Windows.Forms.DockStyle.Left;
			this.CategorizeHelpView.Location = new System.Drawing.Point(3, 16);
			this.CategorizeHelpView.Multiline = true;
			this.CategorizeHelpView.Name = "CategorizeHelpView";
			this.CategorizeHelpView.ReadOnly = true;
			this.CategorizeHelpView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.CategorizeHelpView.Size = new System.Drawing.Size(172, 82);
			this.CategorizeHelpView.TabIndex = 15;
			this.CategorizeHelpView.Text = "";
			// 
			// OrganizeItemSplitter
			// 
			this.OrganizeItemSplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.OrganizeItemSplitter.Location = new System.Drawing.Point(3, 336);
			this.OrganizeItemSplitter.Name = "OrganizeItemSplitter";
			this.OrganizeItemSplitter.Size = new System.Drawing.Size(554, 3);
			this.OrganizeItemSplitter.TabIndex = 10;
			this.OrganizeItemSplitter.TabStop = false;
			this.OrganizeItemSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OrganizeItemSplitter_SplitterMoved);
			// 
			// ItemView
			// 
			this.ItemView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.ItemView.AllowColumnReorder = true;
			this.ItemView.AllowDrop = true;
			this.ItemView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ItemView.ContextMenu = this.ItemContextMenu;
			this.ItemView.Dock = System.Windows.Forms.DockStyle.Top;
			this.ItemView.FullRowSelect = true;
			this.ItemView.GridLines = true;
			this.ItemView.Location = new System.Drawing.Point(3, 16);
			this.ItemView.Name = "ItemView";
			this.ItemView.Size = new System.Drawing.Size(554, 320);
			this.ItemView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.ItemView.TabIndex = 9;
			this.ItemView.View = System.Windows.Forms.View.Details;
			this.ItemView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ItemView_KeyDown);
			this.ItemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ItemView_MouseDown);
			this.ItemView.DoubleClick += new System.EventHandler(this.ItemView_DoubleClick);
			this.ItemView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ItemView_MouseUp);
			this.ItemView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ItemView_DragDrop);
			this.ItemView.Leave += new System.EventHandler(this.ItemView_Leave);
			this.ItemView.MouseEnter += new System.EventHandler(this.ItemView_MouseEnter);
			this.ItemView.DragEnter += new System.Windows.Forms.DragEventHandler(this.ItemView_DragEnter);
			this.ItemView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ItemView_ColumnClick);
			this.ItemView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ItemView_MouseMove);
			this.ItemView.Enter += new System.EventHandler(this.ItemView_Enter);
			this.ItemView.SelectedIndexChanged += new System.EventHandler(this.ItemView_SelectedIndexChanged);
			// 
			// ItemContextMenu
			// 
			this.ItemContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.ItemDeleteMenuItem,
																							 this.ItemActivateMenuItem,
																							 this.ColumnsMenuItem});
			// 
			// ItemDeleteMenuItem
			// 
			this.ItemDeleteMenuItem.Index = 0;
			this.ItemDeleteMenuItem.Text = "&Delete";
			this.ItemDeleteMenuItem.Click += new System.EventHandler(this.ItemDeleteMenuItem_Click);
			// 
			// ItemActivateMenuItem
			// 
			this.ItemActivateMenuItem.Index = 1;
			this.ItemActivateMenuItem.Text = "&Launch";
			this.ItemActivateMenuItem.Click += new System.EventHandler(this.ItemActivateMenuItem_Click);
			// 
			// ColumnsMenuItem
			// 
			this.ColumnsMenuItem.Index = 2;
			this.ColumnsMenuItem.Text = "Select &Columns";
			this.ColumnsMenuItem.Click += new System.EventHandler(this.ColumnsMenuItem_Click);
			// 
			// OrganizeGroupBox
			// 
			this.OrganizeGroupBox.Controls.Add(this.OrganizeCategorySplitter);
			this.OrganizeGroupBox.Controls.Add(this.UserBox);
			this.OrganizeGroupBox.Controls.Add(this.StandardBox);
			this.OrganizeGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.OrganizeGroupBox.Location = new System.Drawing.Point(0, 0);
			this.OrganizeGroupBox.Name = "OrganizeGroupBox";
			this.OrganizeGroupBox.Size = new System.Drawing.Size(224, 462);
			this.OrganizeGroupBox.TabIndex = 15;
			this.OrganizeGroupBox.TabStop = false;
			this.OrganizeGroupBox.Enter += new System.EventHandler(this.OrganizeGroupBox_Enter);
			// 
			// OrganizeCategorySplitter
			// 
			this.OrganizeCategorySplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.OrganizeCategorySplitter.Location = new System.Drawing.Point(3, 237);
			this.OrganizeCategorySplitter.Name = "OrganizeCategorySplitter";
			this.OrganizeCategorySplitter.Size = new System.Drawing.Size(218, 3);
			this.OrganizeCategorySplitter.TabIndex = 12;
			this.OrganizeCategorySplitter.TabStop = false;
			this.OrganizeCategorySplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OrganizeCategorySplitter_SplitterMoved);
			// 
			// UserBox
			// 
			this.UserBox.Controls.Add(this.UserView);
			this.UserBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.UserBox.Location = new System.Drawing.Point(3, 237);
			this.UserBox.Name = "UserBox";
			this.UserBox.Size = new System.Drawing.Size(218, 222);
			this.UserBox.TabIndex = 11;
			this.UserBox.TabStop = false;
			this.UserBox.Text = "Categories";
			// 
			// UserView
			// 
			this.UserView.AllowDrop = true;
			this.UserView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.UserView.ContextMenu = this.UserContextMenu;
			this.UserView.Dock = System.Windows.Forms.DockStyle.Right;
			this.UserView.ImageIndex = -1;
			this.UserView.LabelEdit = true;
			this.UserView.Location = new System.Drawing.Point(3, 16);
			this.UserView.Name = "UserView";
			this.UserView.SelectedImageIndex = -1;
			this.UserView.Size = new System.Drawing.Size(212, 203);
			this.UserView.Sorted = true;
			this.UserView.TabIndex = 9;
			this.UserView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UserView_MouseDown);
			this.UserView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.UserView_AfterCollapse);
			this.UserView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UserView_KeyPress);
			this.UserView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.UserView_AfterCheck);
			this.UserView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UserView_MouseUp);
			this.UserView.MouseHover += new System.EventHandler(this.UserView_MouseHover);
			this.UserView.DoubleClick += new System.EventHandler(this.UserView_DoubleClick);
			this.UserView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.UserView_AfterSelect);
			this.UserView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.UserView_AfterLabelEdit);
			this.UserView.DragEnter += new System.Windows.Forms.DragEventHandler(this.UserView_DragEnter);
			this.UserView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserView_MouseMove);
			this.UserView.DragDrop += new System.Windows.Forms.DragEventHandler(this.UserView_DragDrop);
			this.UserView.Enter += new System.EventHandler(this.UserView_Enter);
			// 
			// UserContextMenu
			// 
			this.UserContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.UserNewMenuItem,
																							 this.UserDeleteMenuItem,
																							 this.UserEditMenuItem,
																							 this.UserCollapseMenuItem,
																							 this.UserExpandMenuItem,
																							 this.UserExpandAllMenuItem,
																							 this.UserSelectMenuItem,
																							 this.UserAddSnippetMenuItem});
			// 
			// UserNewMenuItem
			// 
			this.UserNewMenuItem.Index = 0;
			this.UserNewMenuItem.Text = "&New Category";
			this.UserNewMenuItem.Click += new System.EventHandler(this.UserNewMenuItem_Click);
			// 
			// UserDeleteMenuItem
			// 
			this.UserDeleteMenuItem.Index = 1;
			this.UserDeleteMenuItem.Text = "&Delete Category";
			this.UserDeleteMenuItem.Click += new System.EventHandler(this.UserDeleteMenuItem_Click);
			// 
			// UserEditMenuItem
			// 
			this.UserEditMenuItem.Index = 2;
			this.UserEditMenuItem.Text = "&Edit Category Name";
			this.UserEditMenuItem.Click += new System.EventHandler(this.UserEditMenuItem_Click);
			// 
			// UserCollapseMenuItem
			// 
			this.UserCollapseMenuItem.Index = 3;
			this.UserCollapseMenuItem.Text = "&Collapse";
			this.UserCollapseMenuItem.Click += new System.EventHandler(this.UserCollapseMenuItem_Click);
			// 
			// UserExpandMenuItem
			// 
			this.UserExpandMenuItem.Index = 4;
			this.UserExpandMenuItem.Text = "E&xpand";
			this.UserExpandMenuItem.Click += new System.EventHandler(this.UserExpandMenuItem_Click);
			// 
			// UserExpandAllMenuItem
			// 
			this.UserExpandAllMenuItem.Index = 5;
			this.UserExpandAllMenuItem.Text = "Expand &All";
			this.UserExpandAllMenuItem.Click += new System.EventHandler(this.UserExpandAllMenuItem_Click);
			// 
			// UserSelectMenuItem
			// 
			this.UserSelectMenuItem.Index = 6;
			this.UserSelectMenuItem.Text = "&Select All Items";
			this.UserSelectMenuItem.Click += new System.EventHandler(this.UserSelectMenuItem_Click);
			// 
			// UserAddSnippetMenuItem
			// 
			this.UserAddSnippetMenuItem.Index = 7;
			this.UserAddSnippetMenuItem.Text = "Add Sni&ppet";
			this.UserAddSnippetMenuItem.Click += new System.EventHandler(this.UserAddSnippetMenuItem_Click);
			// 
			// StandardBox
			// 
			this.StandardBox.Controls.Add(this.StandardView);
			this.StandardBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.StandardBox.Location = new System.Drawing.Point(3, 16);
			this.StandardBox.Name = "StandardBox";
			this.StandardBox.Size = new System.Drawing.Size(218, 221);
			this.StandardBox.TabIndex = 10;
			this.StandardBox.TabStop = false;
			this.StandardBox.Text = "Attributes";
			// 
			// StandardView
			// 
			this.StandardView.AllowDrop = true;
			this.StandardView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.StandardView.ContextMenu = this.StandardContextMenu;
			this.StandardView.Dock = System.Windows.Forms.DockStyle.Right;
			this.StandardView.ImageIndex = -1;
			this.StandardView.Location = new System.Drawing.Point(3, 16);
			this.StandardView.Name = "StandardView";
			this.StandardView.SelectedImageIndex = -1;
			this.StandardView.Size = new System.Drawing.Size(212, 202);
			this.StandardView.Sorted = true;
			this.StandardView.TabIndex = 8;
			this.StandardView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StandardView_MouseDown);
			this.StandardView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StandardView_KeyPress);
			this.StandardView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StandardView_MouseUp);
			this.StandardView.MouseHover += new System.EventHandler(this.StandardView_MouseHover);
			this.StandardView.DoubleClick += new System.EventHandler(this.StandardView_DoubleClick);
			this.StandardView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.StandardView_AfterSelect);
			this.StandardView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.StandardView_MouseMove);
			this.StandardView.Enter += new System.EventHandler(this.StandardView_Enter);
			// 
			// StandardContextMenu
			// 
			this.StandardContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.StandardCollapseMenuItem,
																								this.StandardExpandMenuItem,
																								this.StandardExpandAllMenuItem,
																								this.StandardSelectMenuItem,
																								this.StandardRefreshMenuItem});
			// 
			// StandardCollapseMenuItem
			// 
			this.StandardCollapseMenuItem.Index = 0;
			this.StandardCollapseMenuItem.Text = "&Collapse";
			this.StandardCollapseMenuItem.Click += new System.EventHandler(this.StandardCollapseMenuItem_Click);
			// 
			// StandardExpandMenuItem
			// 
			this.StandardExpandMenuItem.Index = 1;
			this.StandardExpandMenuItem.Text = "&Expand";
			this.StandardExpandMenuItem.Click += new System.EventHandler(this.StandardExpandMenuItem_Click);
			// 
			// StandardExpandAllMenuItem
			// 
			this.StandardExpandAllMenuItem.Index = 2;
			this.StandardExpandAllMenuItem.Text = "Expand &All";
			this.StandardExpandAllMenuItem.Click += new System.EventHandler(this.StandardExpandAllMenuItem_Click);
			// 
			// StandardSelectMenuItem
			// 
			this.StandardSelectMenuItem.Index = 3;
			this.StandardSelectMenuItem.Text = "&Select All Items";
			this.StandardSelectMenuItem.Click += new System.EventHandler(this.StandardSelectMenuItem_Click);
			// 
			// StandardRefreshMenuItem
			// 
			this.StandardRefreshMenuItem.Index = 4;
			this.StandardRefreshMenuItem.Text = "Refresh";
			this.StandardRefreshMenuItem.Click += new System.EventHandler(this.StandardRefreshMenuItem_Click);
			// 
			// FilterTabPage
			// 
			this.FilterTabPage.Controls.Add(this.FilterTabSplitter);
			this.FilterTabPage.Controls.Add(this.FilterItemBox);
			this.FilterTabPage.Controls.Add(this.FilterGroupBox);
			this.FilterTabPage.Location = new System.Drawing.Point(4, 22);
			this.FilterTabPage.Name = "FilterTabPage";
			this.FilterTabPage.Size = new System.Drawing.Size(784, 462);
			this.FilterTabPage.TabIndex = 1;
			this.FilterTabPage.Text = "Find";
			// 
			// FilterTabSplitter
			// 
			this.FilterTabSplitter.Location = new System.Drawing.Point(224, 0);
			this.FilterTabSplitter.Name = "FilterTabSplitter";
			this.FilterTabSplitter.Size = new System.Drawing.Size(3, 462);
			this.FilterTabSplitter.TabIndex = 28;
			this.FilterTabSplitter.TabStop = false;
			this.FilterTabSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.FilterTabSplitter_SplitterMoved);
			// 
			// FilterItemBox
			// 
			this.FilterItemBox.Controls.Add(this.FindNotesThumbnailBox);
			this.FilterItemBox.Controls.Add(this.FilterItemSplitter);
			this.FilterItemBox.Controls.Add(this.FilterItemView);
			this.FilterItemBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.FilterItemBox.Location = new System.Drawing.Point(224, 0);
			this.FilterItemBox.Name = "FilterItemBox";
			this.FilterItemBox.Size = new System.Drawing.Size(560, 462);
			this.FilterItemBox.TabIndex = 27;
			this.FilterItemBox.TabStop = false;
			this.FilterItemBox.Text = "Items";
			// 
			// FindNotesThumbnailBox
			// 
			this.FindNotesThumbnailBox.Controls.Add(this.FilterImageBox);
			this.FindNotesThumbnailBox.Controls.Add(this.FilterNotesSplitter);
			this.FindNotesThumbnailBox.Controls.Add(this.FindHelpNotesBox);
			this.FindNotesThumbnailBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.FindNotesThumbnailBox.Location = new System.Drawing.Point(3, 339);
			this.FindNotesThumbnailBox.Name = "FindNotesThumbnailBox";
			this.FindNotesThumbnailBox.Size = new System.Drawing.Size(554, 120);
			this.FindNotesThumbnailBox.TabIndex = 24;
			this.FindNotesThumbnailBox.TabStop = false;
			this.FindNotesThumbnailBox.Text = "Help, Notes and Thumbnail";
			// 
			// FilterImageBox
			// 
			this.FilterImageBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.FilterImageBox.Enabled = false;
			this.FilterImageBox.Location = new System.Drawing.Point(427, 16);
			this.FilterImageBox.Name = "FilterImageBox";
			this.FilterImageBox.Size = new System.Drawing.Size(124, 101);
			this.FilterImageBox.TabIndex = 27;
			this.FilterImageBox.TabStop = false;
			// 
			// FilterNotesSplitter
			// 
			this.FilterNotesSplitter.Location = new System.Drawing.Point(424, 16);
			this.FilterNotesSplitter.Name = "FilterNotesSplitter";
			this.FilterNotesSplitter.Size = new System.Drawing.Size(3, 101);
			this.FilterNotesSplitter.TabIndex = 26;
			this.FilterNotesSplitter.TabStop = false;
			this.FilterNotesSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.FilterNotesSplitter_SplitterMoved);
			// 
			// FindHelpNotesBox
			// 
			this.FindHelpNotesBox.Controls.Add(this.FindNotesView);
			this.FindHelpNotesBox.Controls.Add(this.FindHelpNotesSplitter);
			this.FindHelpNotesBox.Controls.Add(this.FindHelpView);
			this.FindHelpNotesBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.FindHelpNotesBox.Location = new System.Drawing.Point(3, 16);
			this.FindHelpNotesBox.Name = "FindHelpNotesBox";
			this.FindHelpNotesBox.Size = new System.Drawing.Size(421, 101);
			this.FindHelpNotesBox.TabIndex = 25;
			this.FindHelpNotesBox.TabStop = false;
			// 
			// FindNotesView
			// 
			this.FindNotesView.AcceptsReturn = true;
			this.FindNotesView.Dock = System.Windows.Forms.DockStyle.Right;
			this.FindNotesView.Location = new System.Drawing.Point(179, 16);
			this.FindNotesView.Multiline = true;
			this.FindNotesView.Name = "FindNotesView";
			this.FindNotesView.ReadOnly = true;
			this.FindNotesView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.FindNotesView.Size = new System.Drawing.Size(239, 82);
			this.FindNotesView.TabIndex = 23;
			this.FindNotesView.Text = "";
			// 
			// FindHelpNotesSplitter
			// 
			this.FindHelpNotesSplitter.Location = new System.Drawing.Point(176, 16);
			this.FindHelpNotesSplitter.Name = "FindHelpNotesSplitter";
			this.FindHelpNotesSplitter.Size = new System.Drawing.Size(3, 82);
			this.FindHelpNotesSplitter.TabIndex = 1;
			this.FindHelpNotesSplitter.TabStop = false;
			this.FindHelpNotesSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.FindHelpNotesSplitter_SplitterMoved);
			// 
			// FindHelpView
			// 
			this.FindHelpView.Dock = System.Windows.Forms.DockStyle.Left;
			this.FindHelpView.Location = new System.Drawing.Point(3, 16);
			this.FindHelpView.Multiline = true;
			this.FindHelpView.Name = "FindHelpView";
			this.FindHelpView.ReadOnly = true;
			this.FindHelpView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.FindHelpView.Size = new System.Drawing.Size(173, 82);
			this.FindHelpView.TabIndex = 0;
			this.FindHelpView.Text = "";
			// 
			// FilterItemSplitter
			// 
			this.FilterItemSplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.FilterItemSplitter.Location = new System.Drawing.Point(3, 336);
			this.FilterItemSplitter.Name = "FilterItemSplitter";
			this.FilterItemSplitter.Size = new System.Drawing.Size(554, 3);
			this.FilterItemSplitter.TabIndex = 19;
			this.FilterItemSplitter.TabStop = false;
			this.FilterItemSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.FilterItemSplitter_SplitterMoved);
			// 
			// FilterItemView
			// 
			this.FilterItemView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.FilterItemView.AllowColumnReorder = true;
			this.FilterItemView.AllowDrop = true;
			this.FilterItemView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.FilterItemView.ContextMenu = this.ItemContextMenu;
			this.FilterItemView.Dock = System.Windows.Forms.DockStyle.Top;
			this.FilterItemView.FullRowSelect = true;
			this.FilterItemView.GridLines = true;
			this.FilterItemView.Location = new System.Drawing.Point(3, 16);
			this.FilterItemView.Name = "FilterItemView";
			this.FilterItemView.Size = new System.Drawing.Size(554, 320);
			this.FilterItemView.TabIndex = 18;
			this.FilterItemView.View = System.Windows.Forms.View.Details;
			this.FilterItemView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FilterItemView_KeyDown);
			this.FilterItemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FilterItemView_MouseDown);
			this.FilterItemView.DoubleClick += new System.EventHandler(this.FilterItemView_DoubleClick);
			this.FilterItemView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FilterItemView_MouseUp);
			this.FilterItemView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilterItemView_DragDrop);
			this.FilterItemView.Leave += new System.EventHandler(this.FilterItemView_Leave);
			this.FilterItemView.MouseEnter += new System.EventHandler(this.FilterItemView_MouseEnter);
			this.FilterItemView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilterItemView_DragEnter);
			this.FilterItemView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FilterItemView_ColumnClick);
			this.FilterItemView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FilterItemView_MouseMove);
			this.FilterItemView.Enter += new System.EventHandler(this.FilterItemView_Enter);
			this.FilterItemView.SelectedIndexChanged += new System.EventHandler(this.FilterItemView_SelectedIndexChanged);
			// 
			// FilterGroupBox
			// 
			this.FilterGroupBox.Controls.Add(this.FilterCategorySplitter);
			this.FilterGroupBox.Controls.Add(this.FilterUserBox);
			this.FilterGroupBox.Controls.Add(this.FilterStandardBox);
			this.FilterGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.FilterGroupBox.Location = new System.Drawing.Point(0, 0);
			this.FilterGroupBox.Name = "FilterGroupBox";
			this.FilterGroupBox.Size = new System.Drawing.Size(224, 462);
			this.FilterGroupBox.TabIndex = 26;
			this.FilterGroupBox.TabStop = false;
			// 
			// FilterCategorySplitter
			// 
			this.FilterCategorySplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.FilterCategorySplitter.Location = new System.Drawing.Point(3, 238);
			this.FilterCategorySplitter.Name = "FilterCategorySplitter";
			this.FilterCategorySplitter.Size = new System.Drawing.Size(218, 3);
			this.FilterCategorySplitter.TabIndex = 21;
			this.FilterCategorySplitter.TabStop = false;
			this.FilterCategorySplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.FilterCategorySplitter_SplitterMoved);
			// 
			// FilterUserBox
			// 
			this.FilterUserBox.Controls.Add(this.FilterUserView);
			this.FilterUserBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.FilterUserBox.Location = new System.Drawing.Point(3, 238);
			this.FilterUserBox.Name = "FilterUserBox";
			this.FilterUserBox.Size = new System.Drawing.Size(218, 221);
			this.FilterUserBox.TabIndex = 20;
			this.FilterUserBox.TabStop = false;
			this.FilterUserBox.Text = "Categories";
			// 
			// FilterUserView
			// 
			this.FilterUserView.AllowDrop = true;
			this.FilterUserView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.FilterUserView.ContextMenu = this.UserContextMenu;
			this.FilterUserView.Dock = System.Windows.Forms.DockStyle.Right;
			this.FilterUserView.ImageIndex = -1;
			this.FilterUserView.Location = new System.Drawing.Point(3, 16);
			this.FilterUserView.Name = "FilterUserView";
			this.FilterUserView.SelectedImageIndex = -1;
			this.FilterUserView.Size = new System.Drawing.Size(212, 202);
			this.FilterUserView.Sorted = true;
			this.FilterUserView.TabIndex = 20;
			this.FilterUserView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FilterUserView_MouseDown);
			this.FilterUserView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.FilterUserView_AfterCheck);
			this.FilterUserView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FilterUserView_AfterSelect);
			this.FilterUserView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilterUserView_DragEnter);
			this.FilterUserView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilterUserView_DragDrop);
			this.FilterUserView.Enter += new System.EventHandler(this.FilterUserView_Enter);
			// 
			// FilterStandardBox
			// 
			this.FilterStandardBox.Controls.Add(this.FilterStandardView);
			this.FilterStandardBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.FilterStandardBox.Location = new System.Drawing.Point(3, 16);
			this.FilterStandardBox.Name = "FilterStandardBox";
			this.FilterStandardBox.Size = new System.Drawing.Size(218, 222);
			this.FilterStandardBox.TabIndex = 19;
			this.FilterStandardBox.TabStop = false;
			this.FilterStandardBox.Text = "Attributes";
			// 
			// FilterStandardView
			// 
			this.FilterStandardView.AllowDrop = true;
			this.FilterStandardView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.FilterStandardView.ContextMenu = this.StandardContextMenu;
			this.FilterStandardView.Dock = System.Windows.Forms.DockStyle.Right;
			this.FilterStandardView.ImageIndex = -1;
			this.FilterStandardView.Location = new System.Drawing.Point(3, 16);
			this.FilterStandardView.Name = "FilterStandardView";
			this.FilterStandardView.SelectedImageIndex = -1;
			this.FilterStandardView.Size = new System.Drawing.Size(212, 203);
			this.FilterStandardView.Sorted = true;
			this.FilterStandardView.TabIndex = 17;
			this.FilterStandardView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FilterStandardView_MouseDown);
			this.FilterStandardView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.FilterStandardView_AfterCheck);
			this.FilterStandardView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FilterStandardView_AfterSelect);
			this.FilterStandardView.Enter += new System.EventHandler(this.FilterStandardView_Enter);
			// 
			// WatchTabPage
			// 
			this.WatchTabPage.Controls.Add(this.OutlookFolders);
			this.WatchTabPage.Controls.Add(this.AddOutlookFolderButton);
			this.WatchTabPage.Controls.Add(this.RemoveOutlookFolderButton);
			this.WatchTabPage.Controls.Add(this.OutlookFoldersLabel);
			this.WatchTabPage.Controls.Add(this.WatchFolders);
			this.WatchTabPage.Controls.Add(this.AddWatchFolderButton);
			this.WatchTabPage.Controls.Add(this.RemoveWatchFolderButton);
			this.WatchTabPage.Controls.Add(this.FileFoldersLabel);
			this.WatchTabPage.Location = new System.Drawing.Point(4, 22);
			this.WatchTabPage.Name = "WatchTabPage";
			this.WatchTabPage.Size = new System.Drawing.Size(784, 462);
			this.WatchTabPage.TabIndex = 2;
			this.WatchTabPage.Text = "Watch";
			// 
			// OutlookFolders
			// 
			this.OutlookFolders.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.OutlookFolders.Location = new System.Drawing.Point(360, 24);
			this.OutlookFolders.Name = "OutlookFolders";
			this.OutlookFolders.Size = new System.Drawing.Size(336, 248);
			this.OutlookFolders.TabIndex = 8;
			this.OutlookFolders.View = System.Windows.Forms.View.List;
			// 
			// AddOutlookFolderButton
			// 
			this.AddOutlookFolderButton.Location = new System.Drawing.Point(616, 280);
			this.AddOutlookFolderButton.Name = "AddOutlookFolderButton";
			this.AddOutlookFolderButton.TabIndex = 7;
			this.AddOutlookFolderButton.Text = "Add";
			this.AddOutlookFolderButton.Click += new System.EventHandler(this.AddOutlookFolderButton_Click);
			// 
			// RemoveOutlookFolderButton
			// 
			this.RemoveOutlookFolderButton.Location = new System.Drawing.Point(536, 280);
			this.RemoveOutlookFolderButton.Name = "RemoveOutlookFolderButton";
			this.RemoveOutlookFolderButton.TabIndex = 6;
			this.RemoveOutlookFolderButton.Text = "Remove";
			this.RemoveOutlookFolderButton.Click += new System.EventHandler(this.RemoveOutlookFolderButton_Click);
			// 
			// OutlookFoldersLabel
			// 
			this.OutlookFoldersLabel.Location = new System.Drawing.Point(360, 8);
			this.OutlookFoldersLabel.Name = "OutlookFoldersLabel";
			this.OutlookFoldersLabel.TabIndex = 5;
			this.OutlookFoldersLabel.Text = "Outlook Folders";
			// 
			// WatchFolders
			// 
			this.WatchFolders.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.WatchFolders.Location = new System.Drawing.Point(8, 24);
			this.WatchFolders.Name = "WatchFolders";
			this.WatchFolders.Size = new System.Drawing.Size(336, 248);
			this.WatchFolders.TabIndex = 4;
			this.WatchFolders.View = System.Windows.Forms.View.List;
			// 
			// AddWatchFolderButton
			// 
			this.AddWatchFolderButton.Location = new System.Drawing.Point(264, 280);
			this.AddWatchFolderButton.Name = "AddWatchFolderButton";
			this.AddWatchFolderButton.TabIndex = 3;
			this.AddWatchFolderButton.Text = "Add";
			this.AddWatchFolderButton.Click += new System.EventHandler(this.AddWatchFolderButton_Click);
			// 
			// RemoveWatchFolderButton
			// 
			this.RemoveWatchFolderButton.Location = new System.Drawing.Point(184, 280);
			this.RemoveWatchFolderButton.Name = "RemoveWatchFolderButton";
			this.RemoveWatchFolderButton.TabIndex = 2;
			this.RemoveWatchFolderButton.Text = "Remove";
			this.RemoveWatchFolderButton.Click += new System.EventHandler(this.RemoveWatchFolderButton_Click);
			// 
			// FileFoldersLabel
			// 
			this.FileFoldersLabel.Location = new System.Drawing.Point(8, 8);
			this.FileFoldersLabel.Name = "FileFoldersLabel";
			this.FileFoldersLabel.TabIndex = 1;
			this.FileFoldersLabel.Text = "File Folders";
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 400;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Type";
			this.columnHeader2.Width = 50;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.FileMenu,
																					  this.ImportMenu,
																					  this.ActionsMenu,
																					  this.SettingsMenu,
																					  this.HelpMenu});
			// 
			// FileMenu
			// 
			this.FileMenu.Index = 0;
			this.FileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.SaveMenuItem,
																					 this.ExitMenuItem,
																					 this.QuitMenuItem});
			this.FileMenu.Text = "&File";
			this.FileMenu.Popup += new System.EventHandler(this.FileMenu_Popup);
			// 
			// SaveMenuItem
			// 
			this.SaveMenuItem.Index = 0;
			this.SaveMenuItem.Text = "&Save";
			this.SaveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
			// 
			// ExitMenuItem
			// 
			this.ExitMenuItem.Index = 1;
			this.ExitMenuItem.Text = "E&xit";
			this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// QuitMenuItem
			// 
			this.QuitMenuItem.Index = 2;
			this.QuitMenuItem.Text = "&Quit";
			this.QuitMenuItem.Click += new System.EventHandler(this.QuitMenuItem_Click);
			// 
			// ImportMenu
			// 
			this.ImportMenu.Index = 1;
			this.ImportMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.ImportFileMenuItem,
																					  this.ImportFolderMenuItem,
																					  this.ImportOutlookMenuItem,
																					  this.LoadInboxMenuItem,
																					  this.LoadOutboxMenuItem});
			this.ImportMenu.Text = "&Import";
			this.ImportMenu.Popup += new System.EventHandler(this.ImportMenu_Popup);
			// 
			// ImportFileMenuItem
			// 
			this.ImportFileMenuItem.Index = 0;
			this.ImportFileMenuItem.Text = "&Files";
			this.ImportFileMenuItem.Click += new System.EventHandler(this.ImportFileMenuItem_Click);
			// 
			// ImportFolderMenuItem
			// 
			this.ImportFolderMenuItem.Index = 1;
			this.ImportFolderMenuItem.Text = "File Fo&lder";
			this.ImportFolderMenuItem.Click += new System.EventHandler(this.ImportFolderMenuItem_Click);
			// 
			// ImportOutlookMenuItem
			// 
			this.ImportOutlookMenuItem.Index = 2;
			this.ImportOutlookMenuItem.Text = "&Outlook Folder";
			this.ImportOutlookMenuItem.Click += new System.EventHandler(this.ImportOutlookMenuItem_Click);
			// 
			// LoadInboxMenuItem
			// 
			this.LoadInboxMenuItem.Index = 3;
			this.LoadInboxMenuItem.Text = "Outlook &Inbox";
			this.LoadInboxMenuItem.Click += new System.EventHandler(this.LoadInboxMenuItem_Click);
			// 
			// LoadOutboxMenuItem
			// 
			this.LoadOutboxMenuItem.Index = 4;
			this.LoadOutboxMenuItem.Text = "Outlook &Sent Items";
			this.LoadOutboxMenuItem.Click += new System.EventHandler(this.LoadOutboxMenuItem_Click);
			// 
			// ActionsMenu
			// 
			this.ActionsMenu.Index = 2;
			this.ActionsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.RemoveAttributesMenuItem,
																					  this.RemoveCategoriesMenuItem,
																					  this.NewCategoryMenuItem});
			this.ActionsMenu.Text = "&Actions";
			this.ActionsMenu.Popup += new System.EventHandler(this.ActionsMenu_Popup);
			// 
			// RemoveAttributesMenuItem
			// 
			this.RemoveAttributesMenuItem.Index = 0;
			this.RemoveAttributesMenuItem.Text = "Remove Empty &Attributes";
			this.RemoveAttributesMenuItem.Click += new System.EventHandler(this.RemoveAttributesMenuItem_Click);
			// 
			// RemoveCategoriesMenuItem
			// 
			this.RemoveCategoriesMenuItem.Index = 1;
			this.RemoveCategoriesMenuItem.Text = "Remove Empty &Categories";
			this.RemoveCategoriesMenuItem.Click += new System.EventHandler(this.RemoveCategoriesMenuItem_Click);
			// 
			// NewCategoryMenuItem
			// 
			this.NewCategoryMenuItem.Index = 2;
			this.NewCategoryMenuItem.Text = "&New Category";
			this.NewCategoryMenuItem.Click += new System.EventHandler(this.NewCategoryMenuItem_Click);
			// 
			// SettingsMenu
			// 
			this.SettingsMenu.Index = 3;
			this.SettingsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.AutoloadMenuItem,
																						 this.ResetWindowsMenuItem});
			this.SettingsMenu.Text = "&Settings";
			// 
			// AutoloadMenuItem
			// 
			this.AutoloadMenuItem.Index = 0;
			this.AutoloadMenuItem.Text = "&Autoload My Documents";
			this.AutoloadMenuItem.Click += new System.EventHandler(this.AutoloadMenuItem_Click);
			// 
			// HelpMenu
			// 
			this.HelpMenu.Index = 4;
			this.HelpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.AboutMenuItem});
			this.HelpMenu.Text = "&Help";
			// 
			// AboutMenuItem
			// 
			this.AboutMenuItem.Index = 0;
			this.AboutMenuItem.Text = "&About Personal Data Librarian";
			this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
			// 
			// ClearCheckmarks
			// 
			this.ClearCheckmarks.Enabled = false;
			this.ClearCheckmarks.Location = new System.Drawing.Point(176, 24);
			this.ClearCheckmarks.Name = "ClearCheckmarks";
			this.ClearCheckmarks.Size = new System.Drawing.Size(112, 23);
			this.ClearCheckmarks.TabIndex = 4;
			this.ClearCheckmarks.Text = "Clear Checkmarks";
			this.ClearCheckmarks.Click += new System.EventHandler(this.ClearCheckmarks_Click);
			// 
			// ImportFolderButton
			// 
			this.ImportFolderButton.Location = new System.Drawing.Point(376, 24);
			this.ImportFolderButton.Name = "ImportFolderButton";
			this.ImportFolderButton.Size = new System.Drawing.Size(104, 23);
			this.ImportFolderButton.TabIndex = 5;
			this.ImportFolderButton.Text = "Import File Folder";
			this.ImportFolderButton.Click += new System.EventHandler(this.ImportFolderButton_Click);
			// 
			// ImportOutlookFolderButton
			// 
			this.ImportOutlookFolderButton.Location = new System.Drawing.Point(488, 24);
			this.ImportOutlookFolderButton.Name = "ImportOutlookFolderButton";
			this.ImportOutlookFolderButton.Size = new System.Drawing.Size(128, 23);
			this.ImportOutlookFolderButton.TabIndex = 6;
			this.ImportOutlookFolderButton.Text = "Import Outlook Folder";
			this.ImportOutlookFolderButton.Click += new System.EventHandler(this.ImportOutlookFolderButton_Click);
			// 
			// ImportFilesButton
			// 
			this.ImportFilesButton.Location = new System.Drawing.Point(296, 24);
			this.ImportFilesButton.Name = "ImportFilesButton";
			this.ImportFilesButton.Size = new System.Drawing.Size(72, 23);
			this.ImportFilesButton.TabIndex = 7;
			this.ImportFilesButton.Text = "Import Files";
			this.ImportFilesButton.Click += new System.EventHandler(this.ImportFilesButton_Click);
			// 
			// ModeLabel
			// 
			this.ModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ModeLabel.Location = new System.Drawing.Point(264, 0);
			this.ModeLabel.Name = "ModeLabel";
			this.ModeLabel.Size = new System.Drawing.Size(240, 23);
			this.ModeLabel.TabIndex = 8;
			this.ModeLabel.Text = "Categorize";
			this.ModeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ImportWatchedFoldersButton
			// 
			this.ImportWatchedFoldersButton.Location = new System.Drawing.Point(624, 24);
			this.ImportWatchedFoldersButton.Name = "ImportWatchedFoldersButton";
			this.ImportWatchedFoldersButton.Size = new System.Drawing.Size(136, 23);
			this.ImportWatchedFoldersButton.TabIndex = 9;
			this.ImportWatchedFoldersButton.Text = "Import Watched Folders";
			this.ImportWatchedFoldersButton.Click += new System.EventHandler(this.ImportWatchedFoldersButton_Click);
			// 
			// ResetWindowsMenuItem
			// 
			this.ResetWindowsMenuItem.Index = 1;
			this.ResetWindowsMenuItem.Text = "&Reset Windows";
			this.ResetWindowsMenuItem.Click += new System.EventHandler(this.ResetWindowsMenuItem_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(808, 525);
			this.Controls.Add(this.ImportWatchedFoldersButton);
			this.Controls.Add(this.ModeLabel);
			this.Controls.Add(this.ImportFilesButton);
			this.Controls.Add(this.ImportOutlookFolderButton);
			this.Controls.Add(this.ImportFolderButton);
			this.Controls.Add(this.ClearCheckmarks);
			this.Controls.Add(this.TabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Activated += new System.EventHandler(this.Form1_Activated);
			this.TabControl.ResumeLayout(false);
			this.OrganizeTabPage.ResumeLayout(false);
			this.ItemBox.ResumeLayout(false);
			this.CategorizeNotesThumbnailBox.ResumeLayout(false);
			this.CategorizeHelpNotesBox.ResumeLayout(false);
			this.OrganizeGroupBox.ResumeLayout(false);
			this.UserBox.ResumeLayout(false);
			this.StandardBox.ResumeLayout(false);
			this.FilterTabPage.ResumeLayout(false);
			this.FilterItemBox.ResumeLayout(false);
			this.FindNotesThumbnailBox.ResumeLayout(false);
			this.FindHelpNotesBox.ResumeLayout(false);
			this.FilterGroupBox.ResumeLayout(false);
			this.FilterUserBox.ResumeLayout(false);
			this.FilterStandardBox.ResumeLayout(false);
			this.WatchTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
