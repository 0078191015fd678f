/*
 * Adds user-written snippet items, handles focus and double-click changes between the category
 * trees and item lists, and imports dropped or chosen files, folders, URLs and item sets into
 * categories. Most handlers share form state: SelectedCategory and ClickedCategory, the FocusView
 * and SelectedCategoryWindow labels, and the IgnoreSelection, IgnoreNotesChanges and IgnoreChecks
 * flags, each raised only around one programmatic update. Notes text is stored with '\n'
 * separators and shown by splitting on '\n'. Import paths empty the temporary "New to PDL" and
 * "Last Import" categories before adding anything, then refresh the item pane through
 * ShowCategoryItems.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registers a snippet in two indexes: the global Items table keyed by Number, and IDs, a
		/// Hashtable of per-type Hashtables keyed by ID. The inner table for a type is created the
		/// first time that type appears. Hashtable.Add throws on a duplicate ID. A null C leaves
		/// the snippet in the global indexes only, with no category link.
		/// </summary>
		private void AddSnippet(string Name, string Text, Category C)
		{
			// Resets TimerCount to zero once it has reached 60 or more; the same check opens each
			// user command in this file.
			if (this.TimerCount >= 60)
			{
				this.TimerCount = 0;
			}
			
			Item newItem = null;
			
			newItem = new Item("Snippet", Name);
			newItem.Name = Name;
			newItem.Notes = Text;
			this.Items.Add(newItem.Number, newItem);
			if (!this.IDs.ContainsKey(newItem.Type))
			{
				this.IDs.Add(newItem.Type, new System.Collections.Hashtable());
			}
			((System.Collections.Hashtable) (this.IDs[newItem.Type])).Add(newItem.ID, newItem);

			// Gives the item the standard Type and Organized attributes, with Organized stamped at
			// the current time.
			this.SetStandardCategoryText(newItem, "Type", "The item type", "Snippet", "A snippet");
			this.SetStandardCategoryTime(newItem, "Organized", "The date the item was last entered into Personal Data Librarian", DateTime.Now, false);

			if (C != null)
			{
				C.Items.Add(newItem.Number, newItem);
			}
		}

		private void AddSnippetMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.TimerCount >= 60)
			{
				this.TimerCount = 0;
			}
			
			NewSnippet NS = new NewSnippet();
			if (NS.ShowDialog(this) == DialogResult.OK)
			{
				string SnippetText = null;
				// Joins the dialog's lines with bare '\n', so the notes split back cleanly on
				// '\n'. For example, lines ["a", "b"] become "a\nb". With no lines the loop leaves
				// null, which is turned into "".
				for (int ind = 0; ind < NS.SnippetText.Lines.Length; ind++)
				{
					if (SnippetText == null)
					{
						SnippetText = NS.SnippetText.Lines[ind];
					}
					else
					{
						SnippetText += '\n' + NS.SnippetText.Lines[ind];
					}
				}
				if (SnippetText == null) SnippetText = "";

				// The snippet goes into the selected category only when that selection came from
				// the user tree; otherwise no category is passed.
				if (this.SelectedCategoryWindow == "Categories")
				{
					this.AddSnippet(NS.SnippetName.Text, SnippetText, this.SelectedCategory);
				}
				else
				{
					this.AddSnippet(NS.SnippetName.Text, SnippetText, null);
				}
				ShowCategoryItems();
			}
		}

		/// <summary>
		/// Context-menu variant: attaches the snippet to the right-clicked category, which may be
		/// null, and shows help text first.
		/// </summary>
		private void UserAddSnippetMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.TimerCount >= 60)
			{
				this.TimerCount = 0;
			}
			
			NewSnippet NS = new NewSnippet();
			this.CategorizeHelpView.Lines = "A Snippet is a note item attached to a category.\n\nType an Item name in the Name Box\n\nType the note in the Text Box\n\nMultiple Snippets can be associated with a category.".Split('\n');
			if (NS.ShowDialog(this) == DialogResult.OK)
			{
				string SnippetText = null;
				for (int ind = 0; ind < NS.SnippetText.Lines.Length; ind++)
				{
					if (SnippetText == null)
					{
						SnippetText = NS.SnippetText.Lines[ind];
					}
					else
					{
						SnippetText += '\n' + NS.SnippetText.Lines[ind];
					}
				}
				if (SnippetText == null) SnippetText = "";

				this.AddSnippet(NS.SnippetName.Text, SnippetText, this.ClickedCategory);
				// The item pane is redrawn only when it is showing the category that just received
				// the snippet.
				if (this.ClickedCategory == this.SelectedCategory)
				{
					ShowCategoryItems();
				}
			}
		}

		/// <summary>
		/// Selects the double-clicked attribute category and shows its help text.
		/// </summary>
		private void StandardView_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.ClickedCategory != null)
			{
			if ((this.ClickedCategory.ParentCategory == this.RootTemporaryCategory))
			{
				// Rebuilds "Uncategorized Items" (only as a direct child of the temporary root)
				// from a copy of every entry in the global Items table. RemoveCategoryItems then
				// runs over the user tree, and only after that is the collection assigned as the
				// category's Items.
				if (this.ClickedCategory.Name == "Uncategorized Items")
				{
					this.Uncategorized = new ItemCollection();
					IDictionaryEnumerator i = this.Items.GetEnumerator();
					while (i.MoveNext())
					{
						this.Uncategorized.Add(i.Key, i.Value);
					}
					this.RemoveCategoryItems(this.RootUserCategory);
					this.ClickedCategory.Items = this.Uncategorized;
				}
			}

			// IgnoreSelection is raised only while SelectCategory runs and is lowered right after;
			// the same bracket recurs wherever a selection is made from code.
			this.IgnoreSelection = true;
			this.SelectCategory(this.ClickedCategory, "Attributes");
			this.IgnoreSelection = false;

			this.CategorizeHelpView.Lines = "Double clicking on the Attribute expanded the tree\n\nAll items associated with the Attribute are displayed in the items pane\n\nScroll through and view files and/or Thumbnails.\n\nSelected items can be opened by double clicking or selecting and hitting Enter.\n\nAn item or multiple items can be selected.".Split('\n');
			}
		}

		/// <summary>
		/// Selects the double-clicked user category, then picks help text by where it sits in the
		/// tree.
		/// </summary>
		private void UserView_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.ClickedCategory != null)
			{
			this.IgnoreSelection = true;
			this.SelectCategory(this.ClickedCategory, "Categories");
			this.IgnoreSelection = false;

				// Only direct children of the user root are matched by name ("Files", "Outlook",
				// or any other name). The root itself and deeper categories get the generic text
				// below.
				if ((this.ClickedCategory != this.RootUserCategory) && (this.ClickedCategory.ParentCategory == this.RootUserCategory))
				{
					switch (this.ClickedCategory.Name)
					{
						case "Files":
							this.CategorizeHelpView.Lines = "Double clicking a category displays all items associated with the category.\n\nOpen an item by double clicking or selecting with a single click and hitting Enter.  Note:  A Windows anomaly may cause the application to open behind the PDL window.\n\nAn item may be selected with the up/down arrows on the keyboard.\n\nCategorize an Item or Items by selecting them and checking one or more boxes in the category tree.\n\nThe user can also select an individual item by using the up/down arrows on the keyboard.\n\nThe user can delete single or multiple items with the delete key.\n\nRight click a selected Item to open a menu. (Delete, Launch and Select Columns). The Delete command deletes item(s).  Launch command opens the item.  Select Columns opens a dialog box allowing the user to view item attributes in columns.\n\nThe user can attach a note to a selected item by typing the note in the Notes pane.\n\nRight click on an item to open the menu command to Create, Delete and Rename categories, expand or collapse the tree, select all items and add a Snippet.".Split('\n');
							break;
						case "Outlook":
							this.CategorizeHelpView.Lines = "Double clicking a category displays all items associated with the category.\n\nOpen an item by double clicking or selecting with a single click and hitting Enter.  Note: A Windows anomaly may cause the application to open behind the PDL window.\n\nTo Categorize an Item or Items, select an item or group of items and check one or more boxes in the category tree to cause the items to be associated with the checked categories.\n\nAn item may be selected with the up/down arrows on the keyboard.\n\nThe user can delete single or multiple items with the delete key.\n\nRight click a selected Item to open a menu. (Delete, Launch and Select Columns). The Delete command deletes item(s).  Launch command opens the item.  Select Columns opens a dialog box allowing the user to view item attributes in columns.\n\nThe user can attach a note to a selected item by typing the note in the Notes pane.\n\nRight click on a selected item to open the menu to Create, Delete and Rename categories, Expand or Collapse the tree, Select All Items or Add a Snippet.".Split('\n');
							break;
						default:
							this.CategorizeHelpView.Lines = "Double clicking on the category resulted in all items being displayed which are associated with this category.\n\nThe user can open an item with the associated application by simply Double Clicking on it. However, sometimes the application may open behind the PDL window.\n\nThe user can also select an individual item by using the up/down arrows on the keyboard.\n\nCategorizing an Item or Items in the Items pane is easy. Simply select a single or group of items (standard Windows methods). Then check one or more boxes in the category tree by clicking on the box. This will cause the items to be associated with all the checked categories.\n\nThe user can delete single or multiple items with the delete key.\n\nRight Click on a selected Item opens a menu. (Delete, Launch and Select Columns). The Delete command is used for deleting the item. The Launch command will open the application. This Select Columns command opens the Select Columns dialog box which allows the user to view item attributes in columns.\n\nThe user can attach a note to a selected item by simply typing the note in the Notes pane.\n\nSelecting another category will allow the user to Right Click and then select a menu command and perform operations like creating /deleting/Rename categories, expanding/collapsing the tree, selecting all items and adding a Snippet. However, the items displayed in the Items pane still belong to the category which was previously Double Clicked.".Split('\n');
							break;
					}
				}
				else
				{
					this.CategorizeHelpView.Lines = "Double clicking a category displays all items associated with this category.\n\nOpen an Item by double clicking or selecting with a single click and hitting Enter.  Note: A Windows anomaly may cause the application to open behind the PDL window.\n\nAn Item may be selected with the up/down arrows on the keyboard.\n\nTo categorize an Item or Items, select an Item or group of Items and check one or more boxes in the category tree to cause the items to be associated with the checked categories.\n\nThe user can delete selected item(s) with the delete key.\n\nRight click a selected Item to open a menu. (Delete, Launch and Select Columns). The Delete command deletes item(s).  Launch command opens the item.  Select Columns opens a dialog box which allowing the user to view item attributes in columns.\n\nThe user can attach a note to a selected item by typing the note in the Notes pane.\n\nRight click on an item to open the menu command to Create, Delete and Rename categories, expand or collapse the tree, select all items and add a Snippet.".Split('\n');
				}
			}
		}

		/// <summary>
		/// Runs when the user tree gains focus: records FocusView and loads notes for the current
		/// selection.
		/// </summary>
		private void UserView_Enter(object sender, System.EventArgs e)
		{
			this.FocusView = "Categories";

			// Category notes can be edited only when the current selection came from the user
			// tree. Otherwise the box is emptied and made read-only.
			if ((this.SelectedCategory != null) && (this.SelectedCategoryWindow == "Categories"))
			{
				this.CategorizeNotesView.ReadOnly = false;
				// IgnoreNotesChanges brackets the programmatic Lines assignment and is cleared
				// again at once.
				this.IgnoreNotesChanges = true;
				this.CategorizeNotesView.Lines = this.SelectedCategory.Notes.Split('\n');
				this.IgnoreNotesChanges = false;
			}
			else
			{
				this.CategorizeNotesView.ReadOnly = true;
				this.IgnoreNotesChanges = true;
				// "".Split('\n') yields a single empty line, so the box shows nothing.
				this.CategorizeNotesView.Lines = "".Split('\n');
				this.IgnoreNotesChanges = false;
			}
			// Entering a tree clears any thumbnail. Disposing the Image before dropping the
			// reference frees its GDI resources instead of waiting for collection.
			if (this.ImageBox.Image != null)
			{
				this.ImageBox.Image.Dispose();
				this.ImageBox.Image = null;
			}
		}

		/// <summary>
		/// Same as UserView_Enter, except that attribute notes are always shown read-only.
		/// </summary>
		private void StandardView_Enter(object sender, System.EventArgs e)
		{
			this.FocusView = "Attributes";

			if ((this.SelectedCategory != null) && (this.SelectedCategoryWindow == "Attributes"))
			{
				this.CategorizeNotesView.ReadOnly = true;
				this.IgnoreNotesChanges = true;
				this.CategorizeNotesView.Lines = this.SelectedCategory.Notes.Split('\n');
				this.IgnoreNotesChanges = false;
			}
			else
			{
				this.CategorizeNotesView.ReadOnly = true;
				this.IgnoreNotesChanges = true;
				this.CategorizeNotesView.Lines = "".Split('\n');
				this.IgnoreNotesChanges = false;
			}
			if (this.ImageBox.Image != null)
			{
				this.ImageBox.Image.Dispose();
				this.ImageBox.Image = null;
			}
		}

		/// <summary>
		/// Marks each selected row with the highlight colour, clears the old thumbnail, and fills
		/// the notes box from the one selected item.
		/// </summary>
		private void ItemView_Enter(object sender, System.EventArgs e)
		{
			this.FocusView = "Items";
			for (int ind = 0; ind < this.ItemView.Items.Count; ind++)
			{
				if (this.ItemView.Items[ind].Selected)
				{
					this.ItemView.Items[ind].BackColor = Color.FromArgb(128, 255, 255);
				}
			}
			if (this.ImageBox.Image != null)
			{
				this.ImageBox.Image.Dispose();
				this.ImageBox.Image = null;
			}

			// With exactly one selection, the row's Tag becomes SelectedItem; its thumbnail is
			// drawn and the form is refreshed before its editable notes are loaded. Zero or
			// several selections leave the notes empty and read-only.
			if (this.SelectedItems.Count == 1)
			{
				this.SelectedItem = (Item) this.ItemView.SelectedItems[0].Tag;

				this.DisplayThumbNail(this.SelectedItem);
				this.Refresh();

				this.CategorizeNotesView.ReadOnly = false;
				this.IgnoreNotesChanges = true;
				this.CategorizeNotesView.Lines = this.SelectedItem.Notes.Split('\n');
				this.IgnoreNotesChanges = false;
			}
			else
			{
				this.CategorizeNotesView.ReadOnly = true;
				this.IgnoreNotesChanges = true;
				this.CategorizeNotesView.Lines = "".Split('\n');
				this.IgnoreNotesChanges = false;
			}
		}

		/// <summary>
		/// On the Find tab, shows the notes of the category selected in the attribute tree.
		/// </summary>
		private void FilterStandardView_Enter(object sender, System.EventArgs e)
		{
			if (this.FilterStandardView.SelectedNode != null)
			{
				Category C = (Category) this.FilterStandardView.SelectedNode.Tag;

				this.FindNotesView.Lines = C.Notes.Split('\n');
			}
		}

		private void FilterStandardView_Leave(object sender, System.EventArgs e)
		{
		}

		private void FilterUserView_Enter(object sender, System.EventArgs e)
		{
			if (this.FilterUserView.SelectedNode != null)
			{
				Category C = (Category) this.FilterUserView.SelectedNode.Tag;
				this.FindNotesView.Lines = C.Notes.Split('\n');
			}
		}

		/// <summary>
		/// Find-tab version of ItemView_Enter: highlights selected rows, replaces the filter
		/// thumbnail, and shows the notes of a single selected item in FindNotesView.
		/// </summary>
		private void FilterItemView_Enter(object sender, System.EventArgs e)
		{
			for (int ind = 0; ind < this.FilterItemView.Items.Count; ind++)
			{
				if (this.FilterItemView.Items[ind].Selected)
				{
					this.FilterItemView.Items[ind].BackColor = Color.FromArgb(128, 255, 255);
				}
			}
			if (this.FilterImageBox.Image != null)
			{
				this.FilterImageBox.Image.Dispose();
				this.FilterImageBox.Image = null;
			}
			
			if (this.FilterItemView.SelectedItems.Count == 1)
			{
				Item I = (Item) this.FilterItemView.SelectedItems[0].Tag;

				this.DisplayFilterThumbNail(I);
				this.Refresh();

				this.FindNotesView.Lines = I.Notes.Split('\n');
			}
			else
			{
				this.FindNotesView.Lines = "".Split('\n');
			}
		}

		/// <summary>
		/// Selecting a node in either filter tree copies that category's notes into FindNotesView
		/// and writes a fixed string to the help pane.
		/// </summary>
		private void FilterStandardView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (this.FilterStandardView.SelectedNode != null)
			{
				Category C = (Category) this.FilterStandardView.SelectedNode.Tag;

				this.FindNotesView.Lines = C.Notes.Split('\n');

				this.CategorizeHelpView.Lines = "70".Split('\n');
			}
		}

		private void FilterUserView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (this.FilterUserView.SelectedNode != null)
			{
				Category C = (Category) this.FilterUserView.SelectedNode.Tag;

				this.FindNotesView.Lines = C.Notes.Split('\n');


				this.CategorizeHelpView.Lines = "75".Split('\n');
			}
		}

		/// <summary>
		/// Unchecks filter nodes for C and all its following siblings. For each sibling it first
		/// recurses into the first child, so whole subtrees are covered depth-first. Given A with
		/// child A1 and sibling B, the order is A1's chain, then A, then B. A null C does nothing.
		/// </summary>
		private void ClearAllChecks(Category C)
		{
			if (this.TimerCount >= 60)
			{
				this.TimerCount = 0;
			}
			
			for (Category sibling = C; sibling != null; sibling = sibling.SiblingCategory)
			{
				if (sibling.SubCategory != null)
				{
					this.ClearAllChecks(sibling.SubCategory);
				}
				// Categories with no filter node are skipped, and the check state is written only
				// when it is currently set.
				if ((sibling.FilterNode != null) && sibling.FilterNode.Checked) sibling.FilterNode.Checked = false;
			}
		}

		private void ClearCheckmarks_Click(object sender, System.EventArgs e)
		{
			if (this.TimerCount >= 60)
			{
				this.TimerCount = 0;
			}
			
			// Clears all three root trees: attribute, temporary and user.
			this.ClearAllChecks(this.RootStandardCategory);
			this.ClearAllChecks(this.RootTemporaryCategory);
			this.ClearAllChecks(this.RootUserCategory);
			this.CategorizeHelpView.Lines = "This button clears all check marks so that the user can start another search.".Split('\n');
		}

		private void FilterItemView_DragEnter(object sender, System.Windows.Forms.DragEventArgs E)
		{
		}

		private void FilterItemView_DragDrop(object sender, System.Windows.Forms.DragEventArgs E)
		{
		}

		/// <summary>
		/// Offers Copy for file drops, the private source-folder format, URLs and dragged
		/// ItemCollection objects, and None for anything else.
		/// </summary>
		private void FilterUserView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent ( "RenPrivateSourceFolder" ) || e.Data.GetDataPresent ( "UniformResourceLocator") )
				e.Effect = DragDropEffects.Copy ;
			else if ( e.Data.GetDataPresent ( typeof ( ItemCollection ) ) )
				e.Effect = DragDropEffects.Copy ;
			else
				e.Effect = DragDropEffects.None ;

			this.CategorizeHelpView.Lines = "77".Split('\n');
		}

		/// <summary>
		/// Handles a drop on the Find tab's user tree: it files the dropped data under the category
		/// at the drop point, then switches to the first tab.
		/// </summary>
		private void FilterUserView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (this.TimerCount >= 60)
			{
				this.TimerCount = 0;
			}
			
			// Retrieve the client coordinates of the drop location
			Point targetPoint = this.UserView.PointToClient(new Point(e.X, e.Y));

			// With this location, you need to find the target node
			TreeNode targetNode = this.UserView.GetNodeAt (targetPoint);

			this.TabControl.SelectedIndex = 0;

			if (targetNode != null)
			{
				Category C = (Category) targetNode.Tag;
				// Dragged items are merged into the target by Number, and items already present
				// are skipped. Check marks across the user tree are then recomputed with
				// IgnoreChecks raised.
				if (e.Data.GetDataPresent(typeof(ItemCollection)))
				{
					ItemCollection IC = (ItemCollection) e.Data.GetData(typeof(ItemCollection));
					IDictionaryEnumerator ide = IC.GetEnumerator();
					while (ide.MoveNext())
					{
						Item I = (Item) ide.Value;
						if (!C.Items.ContainsKey(I.Number))
							C.Items.Add(I.Number, I);
					}
					this.IgnoreChecks = true;
					this.UpdateCheckMarks(this.RootUserCategory);
					this.IgnoreChecks = false;
				}
				else
				{
					Category C1;
					// For external data, the two temporary import categories are created if
					// missing and emptied first, so they hold only what this drop adds.
					if ((C1 = this.RootTemporaryCategory.Goto("New to PDL")) == null)
					{
						C1 = new Category("New to PDL", this.RootTemporaryCategory);
						C1.Notes = "New imported items";
					}
					C1.Items.Clear();
					if ((C1 = this.RootTemporaryCategory.Goto("Last Import")) == null)
					{
						C1 = new Category("Last Import", this.RootTemporaryCategory);
						C1.Notes = "Latest imported items";
					}
					C1.Items.Clear();

					// The target is selected before importing, so the later ShowCategoryItems call
					// displays it.
					this.IgnoreSelection = true;
					this.SelectCategory(C, "Categories");
					this.IgnoreSelection = false;

					if (e.Data.GetDataPresent(DataFormats.FileDrop))
					{
						foreach (string O in (string[]) e.Data.GetData(DataFormats.FileDrop))
						{

							// Each dropped path is tested for the Directory attribute bit: folders
							// go to AddDirectory, anything else to AddFile.
							System.IO.FileInfo File = new System.IO.FileInfo(O);
							if ((File.Attributes & FileAttributes.Directory) != 0)
							{
								this.AddDirectory(O, C);
							}
							else
							{
								this.AddFile(O, C);
							}
						}
					}
					else if (e.Data.GetDataPresent("RenPrivateMessages"))
					{
						this.AddOutlookItems(C);
					}
					else if (e.Data.GetDataPresent("RenPrivateSourceFolder"))
					{
						this.AddOutlookFolder(C);
					}
					else if (e.Data.GetDataPresent("UniformResourceLocator"))
					{
						// The URL arrives as a stream of ASCII bytes ending in NUL padding; only
						// the text before the first '\0' is kept. For example, the bytes "abc\0\0"
						// give "abc".
						MemoryStream oleStream = (MemoryStream) e.Data.GetData("UniformResourceLocator");
						string URL = System.Text.Encoding.ASCII.GetString(oleStream.ToArray()).Split('\0')[0];
						this.AddURL(URL, C);
					}
					this.ShowCategoryItems();
				}
			}
			this.CategorizeHelpView.Lines = "76".Split('\n');
		}

		/// <summary>
		/// When InTree is true for the current selection under the collapsed node, the collapsed
		/// node itself is selected in its place.
		/// </summary>
		private void UserView_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			Category C = (Category) e.Node.Tag;
			if ((this.SelectedCategory != null) && (C.InTree(this.SelectedCategory)))
			{
				this.IgnoreSelection = true;
				this.SelectCategory(C, "Categories");
				this.IgnoreSelection = false;
			}
			this.CategorizeHelpView.Lines = "31".Split('\n');
		}

		/// <summary>
		/// Shows the Notes of the node under the pointer as the tree's tooltip. SetToolTip is
		/// called only when the text differs, and with no node under the pointer the tooltip is
		/// cleared to "".
		/// </summary>
		private void StandardView_MouseHover(object sender, System.EventArgs e)
		{
			if (this.StandardViewMouseNode != null)
			{
				if (this.CategoryTip.GetToolTip(this.StandardView) != ((Category) this.StandardViewMouseNode.Tag).Notes)
				{
					this.CategoryTip.SetToolTip(this.StandardView, ((Category) this.StandardViewMouseNode.Tag).Notes);
				}
			}
			else if (this.CategoryTip.GetToolTip(this.StandardView) != "")
			{
				this.CategoryTip.SetToolTip(this.StandardView, "");
			}
		}

		/// <summary>
		/// Records the node under the pointer for the hover handler; GetNodeAt returns null over
		/// empty space.
		/// </summary>
		private void StandardView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.StandardViewMouseNode = this.StandardView.GetNodeAt(new Point(e.X, e.Y));
		}

		private void UserView_MouseHover(object sender, System.EventArgs e)
		{
			if (this.UserViewMouseNode != null)
			{
				if (this.CategoryTip.GetToolTip(this.UserView) != ((Category) this.UserViewMouseNode.Tag).Notes)
				{
					this.CategoryTip.SetToolTip(this.UserView, ((Category) this.UserViewMouseNode.Tag).Notes);
				}
			}
			else if (this.CategoryTip.GetToolTip(this.UserView) != "")
			{
				this.CategoryTip.SetToolTip(this.UserView, "");
			}
		}

		private void UserView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.UserViewMouseNode = this.UserView.GetNodeAt(new Point(e.X, e.Y));
		}

		/// <summary>
		/// Removes user categories through RemoveEmptyCategories and refreshes whichever tab is
		/// active. Any other tab text skips straight to the help message.
		/// </summary>
		private void RemoveCategoriesMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.TimerCount >= 60)
			{
				this.TimerCount = 0;
			}
			
			switch (this.TabControl.SelectedTab.Text)
			{
				case "Categorize":
					// On the Categorize tab, GetColumns is called for the current selection and
					// its node is recoloured. The selection and the item pane are then cleared, so
					// no removed category stays displayed.
					if (this.SelectedCategory != null)
					{
						this.GetColumns(this.ItemView, this.SelectedCategory);
						this.SelectedCategory.Node.BackColor = Color.FromArgb(128, 255, 255);
					}
					this.SelectedCategory = null;
					this.ItemView.Columns.Clear();
					this.ItemView.Items.Clear();
					this.RemoveEmptyCategories(this.RootUserCategory);
					break;
				case "Find":
					this.RemoveEmptyCategories(this.RootUserCategory);
					this.ShowFilterItems();
					break;
			}

			this.CategorizeHelpView.Lines = "Remove Empty Categories has been successfully completed. Categories which had no associated items have been removed from the PDL".Split('\n');
		}

		/// <summary>
		/// Imports chosen files: it empties the temporary import categories, then files each path
		/// under a category chain beneath "Files" in the user tree.
		/// </summary>
		private void ImportFilesButton_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			this.ImportFileDialog.Multiselect = true;
			this.ImportFileDialog.RestoreDirectory = true;
			this.ImportFileDialog.Title = "Select Files to Import";

			this.CategorizeHelpView.Lines = "Import File is used to import any file from My Computer, My Documents or My Network Places into the Items pane for categorization. Imported files can be on a fixed disk drive, removable disk drive or Network drive or Computer.\n\nSelect individual or multiple files and click OK.\n\nOnly items new to PDL appear in the Items pane. \n\nItems imported are associated with three Temporary Attributes-Latest, New to PDL and Uncategorized.\n\nThe Latest attribute contains all the items just imported with the last command.\n\nThe New to PDL attribute displays only items new to PDL.  Items previously imported and not deleted or categorized are not displayed.\n\nUncategorized displays all items that have not been categorized.  PDL ensures that there are no duplicate items.\n\nDouble click on Latest, New to PDL or Uncategorized to display items and assign categories to individual or groups of items.\n\nItem(s) can be associated with Categories by selecting an individual or groups of items and clicking on the boxes next to categories.\n\nAll the items in a category are selected by right clicking on a category and using the \"Select All Items\" command or pressing the Ctrl and A keys.\n\nHold the ctrl key and individually select each item to select multiple non-contiguous items. ".Split('\n');

			// After a cancelled dialog the code still runs ShowCategoryItems and restores the
			// arrow cursor at the end.
			if (this.ImportFileDialog.ShowDialog() == DialogResult.OK)
			{
				Category C;
				if ((C = this.RootTemporaryCategory.Goto("New to PDL")) == null)
				{
					C = new Category("New to PDL", this.RootTemporaryCategory);
					C.Notes = "New imported items";
				}
				// "New to PDL" is emptied and selected in the Attributes window before "Last
				// Import" is emptied, so the pane later shows the new-items category.
				C.Items.Clear();
				this.IgnoreSelection = true;
				this.SelectCategory(C, "Attributes");
				this.IgnoreSelection = false;
				if ((C = this.RootTemporaryCategory.Goto("Last Import")) == null)
				{
					C = new Category("Last Import", this.RootTemporaryCategory);
					C.Notes = "Latest imported items";
				}
				C.Items.Clear();

				foreach (string O in this.ImportFileDialog.FileNames)
				{
					Category C2;
					if ((C2 = this.RootUserCategory.Goto("Files")) == null)
					{
						C2 = new Category("Files", this.RootUserCategory);
						C2.Notes = "Files";
					}
					this.RootUserCategory.Node.Expand();
					string Path;
					// Paths inside the personal documents folder are rewritten with a "My
					// Documents" prefix. With that folder at D:\Docs, "D:\Docs\A\b.txt" becomes
					// "My Documents\A\b.txt". Any other path is used as is.
					if (O.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
					{
						Path = O.Remove(0, Environment.GetFolderPath(Environment.SpecialFolder.Personal).Length);
						Path = "My Documents" + Path;
					}
					else
					{
						Path = O;
					}
					// Every segment except the last, which is the file name, becomes a nested
					// category made if missing. "My Documents\A\b.txt" yields Files > My Documents
					// > A, and the file is added to A. "E:\X\y.txt" yields Files > E: > X.
					string[] Folders = Path.Split('\\');
					for (int Index = 0; Index < Folders.Length - 1; Index++)
					{
						Category C3;
						if ((C3 = C2.Goto(Folders[Index])) == null)
						{
							C3 = new Category(Folders[Index], C2);
							C3.Notes = Folders[Index];
						}
						C2.Node.Expand();
						C2 = C3;
					}
					this.AddFile(O, C2);
				}
			}
			this.ShowCategoryItems();
			this.Cursor = Cursors.Arrow;
		}
	}
}
