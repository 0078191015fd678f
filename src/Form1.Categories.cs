/*
 * Runs the category tree panel of the main form. Selecting a category fills the item list with
 * that category's items, using the category's own column layout. Dropping onto a tree node either
 * adds items the program already knows to that category or imports files, folders, mail items or a
 * URL into it. Menu handlers create, rename, delete, expand and collapse categories. Categories
 * form a linked tree: SubCategory is the first child and SiblingCategory is the next sibling, and
 * the recursive removal and check-mark routines walk these links. IgnoreChecks, IgnoreNotesChanges
 * and IgnoreSelection are set true while the code itself changes tree checks, notes text or
 * selection, and are reset afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Xml;
using Redemption;
using Outlook;
using System.Windows;
using System.IO;

namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds ItemView from SelectedCategory, one row per item. The cells follow the
		/// category's Columns, which are keyed 1, 2, 3 and so on. The first listed column creates
		/// the row's ListViewItem and every later column appends a sub-item. Missing values show as
		/// empty cells: null strings, DateTime.MinValue dates and a Length of -1.
		/// </summary>
		private void ShowCategoryItems()
		{
			// Row currently being built; it is assigned when an item's first cell is written.
			ListViewItem item = null;     //  the first item

			if (SelectedCategory != null)
			{
				// The sorter is detached while rows are rebuilt. A new one is attached only after
				// all rows exist, followed by a single Sort.
				ItemView.ListViewItemSorter = null;
				ItemView.Items.Clear();
				System.Collections.IDictionaryEnumerator ItemEnumerator = SelectedCategory.Items.GetEnumerator();
				while (ItemEnumerator.MoveNext())
				{
					// First means no cell has been written for this item yet. Whichever column is
					// keyed 1 becomes the row's main text, and that need not be Name.
					bool First = true;

					// Keys are read from 1 upward and the loop stops at the first missing key. For
					// example, Columns {1: Name, 2: Length, 3: Modified} gives name, size and
					// write time in that order, while keys 1, 2, 4 show only two columns.
					for (int i = 1; SelectedCategory.Columns.ContainsKey(i); i++)
					{
						// A column name matched by no case adds no cell, so that row then has
						// fewer sub-items than ItemView has columns.
						switch (((ItemColumn)SelectedCategory.Columns[i]).Name)
						{
							case "Name":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Name != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Name);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Name != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Name);
									else
										item.SubItems.Add("");
								}
								break;
							case "Type":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Type != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Type);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Type != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Type);
									else
										item.SubItems.Add("");
								}
								break;
							case "Organized":
								if (First)
								{
									// DateTime.MinValue is the no-date marker for every date
									// column, giving an empty cell rather than the formatted
									// minimum date.
									if (((Item)ItemEnumerator.Value).Organized != DateTime.MinValue)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Organized.ToString());
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Organized != DateTime.MinValue)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Organized.ToString());
									else
										item.SubItems.Add("");
								}
								break;
							case "Creation":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).CreationTime != DateTime.MinValue)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).CreationTime.ToString());
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).CreationTime != DateTime.MinValue)
										item.SubItems.Add(((Item)ItemEnumerator.Value).CreationTime.ToString());
									else
										item.SubItems.Add("");
								}
								break;
							case "Access":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).LastAccessTime != DateTime.MinValue)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).LastAccessTime.ToString());
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).LastAccessTime != DateTime.MinValue)
										item.SubItems.Add(((Item)ItemEnumerator.Value).LastAccessTime.ToString());
									else
										item.SubItems.Add("");
								}
								break;

							case "Modified":
								if (First)
								{  
									if (((Item)ItemEnumerator.Value).LastWriteTime != DateTime.MinValue)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).LastWriteTime.ToString());
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).LastWriteTime != DateTime.MinValue)
										item.SubItems.Add(((Item)ItemEnumerator.Value).LastWriteTime.ToString());
									else
										item.SubItems.Add("");
								}
								break;
							case "Path":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Path != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Path);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Path != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Path);
									else
										item.SubItems.Add("");
								}
								break;

							case "Extension":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Extension != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Extension);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Extension != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Extension);
									else
										item.SubItems.Add("");
								}
								break;

							case "Length":
								if (First)
								{
									// -1 marks an unknown length; a Length of 0 is still shown as
									// "0".
									if (((Item)ItemEnumerator.Value).Length != -1)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Length.ToString());
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Length != -1)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Length.ToString());
									else
										item.SubItems.Add("");
								}
								break;
							case "From":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).From != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).From);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).From != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).From);
									else
										item.SubItems.Add("");
								}
								break;

							case "To":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).To != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).To);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).To != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).To);
									else
										item.SubItems.Add("");
								}
								break;
							case "Subject":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Subject != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Subject);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Subject != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Subject);
									else
										item.SubItems.Add("");
								}
								break;

							case "Received":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Received != DateTime.MinValue)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Received.ToString());
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Received != DateTime.MinValue)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Received.ToString());
									else
										item.SubItems.Add("");
								}
								break;
							case "Sent":
								if (First)
								{

									if (((Item)ItemEnumerator.Value).Sent != DateTime.MinValue)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Sent.ToString());
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Sent != DateTime.MinValue)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Sent.ToString());
									else
										item.SubItems.Add("");
								}
								break;

							case "Email":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Email != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Email);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Email != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Email);
									else
										item.SubItems.Add("");
								}
								break;

							case "URL":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).URL != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).URL);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).URL != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).URL);
									else
										item.SubItems.Add("");
								}
								break;
							case "First Name":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).FirstName != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).FirstName);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).FirstName != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).FirstName);
									else
										item.SubItems.Add("");
								}
								break;
							case "Last Name":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).LastName != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).LastName);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).LastName != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).LastName);
									else
										item.SubItems.Add("");
								}
								break;

							case "Company":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Company != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Company);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Company != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Company);
									else
										item.SubItems.Add("");
								}
								break;

							case "Categories":
								if (First)
								{
									if (((Item)ItemEnumerator.Value).Categories != null)
										item = ItemView.Items.Add(((Item)ItemEnumerator.Value).Categories);
									else
										item = ItemView.Items.Add("");
									First = false;
								}
								else
								{
									if (((Item)ItemEnumerator.Value).Categories != null)
										item.SubItems.Add(((Item)ItemEnumerator.Value).Categories);
									else
										item.SubItems.Add("");
								}
								break;
						}
					}
					// The row keeps its Item in Tag so the row can be mapped back to the Item it
					// shows.
					if (item != null)
						item.Tag = (Item)ItemEnumerator.Value;
				}
				// The comparer takes the sort column and direction stored on the category, so each
				// category is shown in its own stored order.
				ItemView.ListViewItemSorter = new ItemComparer(ItemView, SelectedCategory.SortColumn, SelectedCategory.SortDirection);
				ItemView.Sort();
			}
			// Selection is reset both in the control and in SelectedItems. With SelectedItems
			// empty, UpdateCheckMarks unchecks every node in the user tree.
			ItemView.SelectedItems.Clear();
			SelectedItems.Clear();
			IgnoreChecks = true;
			UpdateCheckMarks(RootUserCategory);
			IgnoreChecks = false;
			// Only when the item list has focus are the notes text and image cleared and the notes
			// made read-only. IgnoreNotesChanges stays true while the text is replaced.
			if (ItemView.Focused)
			{
				IgnoreNotesChanges = true;
				CategorizeNotesView.Lines = "".Split('\n');
				if(ImageBox.Image != null)
				{
					// Disposing before dropping the reference releases the image's resources at
					// once instead of leaving them to the garbage collector.
					ImageBox.Image.Dispose();
					ImageBox.Image = null;
				}
				CategorizeNotesView.ReadOnly = true;
				IgnoreNotesChanges = false;
			}
			// When there are rows, the first is selected and the list takes focus; an empty list
			// leaves focus unchanged.
			if (ItemView.Items.Count > 0)
			{
				ItemView.Items[0].Selected = true;
				ItemView.Focus();
			}
		}

		/// <summary>
		/// Accepts a drag only if it carries dropped files, the RenPrivateSourceFolder format, a
		/// URL or the program's own ItemCollection. These get the Copy effect; anything else gets
		/// None.
		/// </summary>
		private void UserView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop) ||
				e.Data.GetDataPresent("RenPrivateSourceFolder") ||
				e.Data.GetDataPresent("UniformResourceLocator") ||
				e.Data.GetDataPresent("Personal_Data_Librarian.ItemCollection"))
			{
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
				CategorizeHelpView.Lines = "37: Drop the dragged items on to a category to add them to it.\n\nTo import the items without categorizing them, drop them on the Items panel.".Split('\n');
			}
			else
				e.Effect = System.Windows.Forms.DragDropEffects.None;
		}

		/// <summary>
		/// Handles a drop on the user category tree. Items already in the program are only added to
		/// the target category. External data goes through AddFile, AddDirectory, AddOutlookItems,
		/// AddOutlookFolder or AddURL, after which one of the temporary import categories is shown.
		/// </summary>
		private void UserView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (TimerCount >= 60)  // reset registration
				TimerCount = 0;
			this.Cursor = Cursors.WaitCursor;

			// Drag coordinates are in screen space, so they are converted to the tree's client
			// space before the hit test.
			TreeNode TargetNode = UserView.GetNodeAt(UserView.PointToClient(new System.Drawing.Point(e.X, e.Y)));
			if (TargetNode != null)
			{
				Category TargetCategory = (Category)TargetNode.Tag;
				// Items are added keyed by Number; a Number already present is skipped, so the
				// target never holds the same item twice.
				if (e.Data.GetDataPresent("Personal_Data_Librarian.ItemCollection"))  // actually possible only with multiple files!
				{
					ItemCollection DraggedItems = (ItemCollection)e.Data.GetData("Personal_Data_Librarian.ItemCollection");
					System.Collections.IDictionaryEnumerator ItemEnumerator = DraggedItems.GetEnumerator();
					while (ItemEnumerator.MoveNext())
					{
						Item ItemToAdd = (Item)ItemEnumerator.Value;
						if (!TargetCategory.Items.ContainsKey(ItemToAdd.Number))   // should never!
							TargetCategory.Items.Add(ItemToAdd.Number, ItemToAdd);
					}
					IgnoreChecks = true;
					UpdateCheckMarks(RootUserCategory);
					IgnoreChecks = false;
				}
				else  // first item of object type (all others use individually)
				{
					// Both temporary categories under RootTemporaryCategory, "New to PDL" and
					// "Last Import", are created if absent and emptied before this drop is
					// imported.
					Category NewToPDLCategory;
					if ((NewToPDLCategory = RootTemporaryCategory.Goto("New to PDL")) == null)
					{
						NewToPDLCategory = new Category("New to PDL", RootTemporaryCategory);
						NewToPDLCategory.Notes = "New imported items";
					}
					NewToPDLCategory.Items.Clear();
					if ((NewToPDLCategory = RootTemporaryCategory.Goto("Last Import")) == null)
					{
						NewToPDLCategory = new Category("Last Import", RootTemporaryCategory);
						NewToPDLCategory.Notes = "Latest imported items";
					}
					NewToPDLCategory.Items.Clear();

					if (e.Data.GetDataPresent(DataFormats.FileDrop))
					{
						foreach (string s in (string[])e.Data.GetData(DataFormats.FileDrop))
						{
							System.IO.FileInfo f = new System.IO.FileInfo(s);
							// A dropped folder becomes a category named after its last path
							// segment; for example, C:\Docs\Work gives "Work". A category that
							// TargetCategory.Goto finds under that name is reused rather than
							// duplicated, and AddDirectory fills it.
							if ((f.Attributes & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
							{
                                string[] SourceFolder = s.Split('\\');
                                string Folder = SourceFolder[SourceFolder.Length - 1];
                                Category DestinationCategory;
								if ((DestinationCategory = TargetCategory.Goto(Folder)) == null)
								{
									DestinationCategory = new Category(Folder, TargetCategory);
									DestinationCategory.Notes = Folder;
								}
								// The target is expanded so the folder's category is visible in
								// the tree.
								TargetCategory.Node.Expand();
								AddDirectory(s, DestinationCategory);
							}
							else  // single file
								AddFile(s, TargetCategory);
						}
					}
					else if (e.Data.GetDataPresent("RenPrivateMessages"))
					{
                        // AddOutlookItems receives only the target category, not the drag data.
                        AddOutlookItems(TargetCategory);
					}
					else if (e.Data.GetDataPresent("RenPrivateSourceFolder"))
					{
						AddOutlookFolder(TargetCategory);
					}
					else if (e.Data.GetDataPresent("UniformResourceLocator"))
					{
						// The URL arrives as a MemoryStream of ASCII bytes. Splitting on '\0' and
						// taking the first part drops the terminating null and anything after it.
						MemoryStream Stream = (MemoryStream)e.Data.GetData("UniformResourceLocator");
						string StreamName = System.Text.Encoding.ASCII.GetString(Stream.ToArray()).Split('\0')[0];
						AddURL(StreamName, TargetCategory);
					}
					// Switches to "New to PDL" if this drop put any items there, otherwise to
					// "Last Import". The switch runs with IgnoreSelection raised and passes the
					// "Attributes" pane.
					NewToPDLCategory = RootTemporaryCategory.Goto("New to PDL");
					if (NewToPDLCategory.Items.Count  == 0)
						NewToPDLCategory = RootTemporaryCategory.Goto("Last Import");
					IgnoreSelection = true;
					SelectCategory(NewToPDLCategory, "Attributes");
					IgnoreSelection = false;
					ShowCategoryItems();
				}
				// Shown for both drop kinds once the drop hit a node.
				CategorizeHelpView.Lines = "35: The items you dropped on the catagory have now been imported and added to the category.".Split('\n');
			}
			else
				CategorizeHelpView.Lines = "36: You dropped the items outside any categories.\n\nThe drag and drop operation has been aborted.".Split('\n');
			// Restores the normal cursor that was replaced by the wait cursor at the start.
			this.Cursor = Cursors.Arrow;
			this.Focus();
		}


		/// <summary>
		/// Makes C the current category and shows it. The old category's column layout is saved and
		/// its node recoloured, C's layout is loaded, and C is highlighted yellow. C is recorded as
		/// the user or attribute category according to Pane, its notes are shown read-only, and its
		/// items are listed. Any Pane other than "Categories" is recorded as a standard category.
		/// </summary>
		private void SelectCategory(Category C, string Pane)
		{
			if (SelectedCategory != null)
			{
				// GetColumns must run before SelectedCategory is replaced; otherwise the current
				// widths would be saved into the new category.
				GetColumns(ItemView, SelectedCategory);
				SelectedCategory.Node.BackColor = System.Drawing.Color.FromArgb(128,255,255);
			}
			SelectedCategory = C;
			SetColumns(ItemView, SelectedCategory);
			SelectedCategory.Node.BackColor = System.Drawing.Color.Yellow;
			if (Pane == "Categories")
				SelectedUserCategory = C;
			else
				SelectedStandardCategory = C;
			SelectedCategoryWindow = Pane;
			CategorizeNotesView.ReadOnly = true;
			IgnoreNotesChanges = true;
			// Notes are split into lines for the text box, so C.Notes must not be null here.
			CategorizeNotesView.Lines = SelectedCategory.Notes.Split('\n');
			IgnoreNotesChanges = false;
			if(ImageBox.Image != null)
			{
				ImageBox.Image.Dispose();
				ImageBox.Image = null;
			}
			UserView.Focus();
			UserView.SelectedNode = C.Node;
			ShowCategoryItems();
			// With no items, focus goes back to the tree named by Pane; otherwise the item list
			// takes it.
			if (ItemView.Items.Count == 0)
			{
				switch (Pane)
				{
					case "Categories":
						UserView.Focus();
						break;
					case "Attributes":
						StandardView.Focus();
						break;
				}
			}
			else
				ItemView.Focus();
			// When the caller raised IgnoreSelection, C's node is selected again in the tree that
			// matches Pane.
			if (IgnoreSelection)
			{
				switch(Pane)
				{
					case "Categories":
						UserView.SelectedNode = C.Node;
						break;
					case "Attributes":
						StandardView.SelectedNode = C.Node;
						break;
				}
			}
		}

		/// <summary>
		/// Records the category under the pointer as ClickedCategory, or null when no node is hit;
		/// the delete handler uses it. Mouse coordinates here are already client-relative, unlike
		/// in the drag handler.
		/// </summary>
		private void UserView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode node;
			if ((node = UserView.GetNodeAt(new System.Drawing.Point(e.X, e.Y))) != null)
				ClickedCategory = (Category)node.Tag;
			else
				ClickedCategory = null;
			// EndEdit(false) commits a label edit in progress rather than cancelling it.
			if (IsEditing)
				EditCategory.Node.EndEdit(false);
			// A middle click selects the clicked category directly, with IgnoreSelection raised.
			if (e.Button == MouseButtons.Middle)
			{
				if (ClickedCategory != null)
				{
					IgnoreSelection = true;
					SelectCategory(ClickedCategory, "Categories");
					IgnoreSelection = false;
				}
				CategorizeHelpView.Lines = "43".Split('\n');
			}
		}

		/// <summary>
		/// Creates a new child under the selected node's category, or under RootUserCategory when
		/// no node is selected. It expands the parent and starts a label edit on the new node.
		/// EditCategory and IsEditing record the pending edit, which MouseUp may end and
		/// AfterLabelEdit completes.
		/// </summary>
		private void UserNewMenuItem_Click(object sender, System.EventArgs e)
		{
			if (TimerCount >= 60)  // reset registration
				TimerCount = 0;
			Category Parent;
			if (SelectedNode == null)         // shouldn't occur!
				Parent = RootUserCategory;
			else
				Parent = (Category)SelectedNode.Tag;
			Category NewChild = EditCategory = new Category(Parent);
			Parent.Node.Expand();
			UserView.SelectedNode = SelectedNode = NewChild.Node;
			SelectedNode.BeginEdit();
			IsEditing = true;
			// Keeps the node's text as it was before the edit starts.
			SelectedNodeName = SelectedNode.Text;
			CategorizeHelpView.Lines = "Category is renamed by selecting it and using the Actions pull down menu or with a right click and Edit Category Name command and typing the name.\n\nA sub-category is created by selecting the category and using the Actions pull down menu or with right click and New Category command.".Split('\n');
		}

		/// <summary>
		/// Removes one item, matched by Number, from ThisCategory, its later siblings and all their
		/// descendants. The loop walks siblings and the recursion descends into each first child,
		/// so passing a tree's root removes the item from the whole tree.
		/// </summary>
		private void RemoveCategoryItems(Category ThisCategory, Item ThisItem)
		{
			while (ThisCategory != null)
			{
				if (ThisCategory.Items.ContainsKey(ThisItem.Number))
					ThisCategory.Items.Remove(ThisItem.Number);
				if (ThisCategory.SubCategory != null)
					RemoveCategoryItems(ThisCategory.SubCategory, ThisItem);
				ThisCategory = ThisCategory.SiblingCategory;
			}
		}

		/// <summary>
		/// Same tree walk as the single-item overload, removing every item of TheseItems from each
		/// category; a category without an item simply skips it.
		/// </summary>
		private void RemoveCategoryItems(Category ThisCategory, ItemCollection TheseItems)
		{
			while (ThisCategory != null)
			{
				System.Collections.IDictionaryEnumerator ItemEnumerator = TheseItems.GetEnumerator();
				while (ItemEnumerator.MoveNext())
				{
					Item ThisItem = (Item)ItemEnumerator.Value;
					if (ThisCategory.Items.ContainsKey(ThisItem.Number))
						ThisCategory.Items.Remove(ThisItem.Number);
				}
				if (ThisCategory.SubCategory != null)
					RemoveCategoryItems(ThisCategory.SubCategory, TheseItems);
				ThisCategory = ThisCategory.SiblingCategory;
			}
		}

		/// <summary>
		/// After confirmation, unlinks ClickedCategory from its parent's child list and removes its
		/// nodes from both trees. When ClickedCategory.InTree(SelectedCategory) holds, the current
		/// view is saved and cleared and the parent is selected first. ClickedCategory must have a
		/// ParentCategory.
		/// </summary>
		private void UserDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			if (TimerCount >= 60)  // reset registration
				TimerCount = 0;
			if (MessageBox.Show("Please confirm", "Category Deletion", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				if(SelectedCategory != null && ClickedCategory.InTree(SelectedCategory))
				{
					GetColumns(ItemView, SelectedCategory);
					SelectedCategory.Node.BackColor = System.Drawing.Color.FromArgb(128,255,255);
					SelectedCategory = null;
					ItemView.Columns.Clear();
					ItemView.Items.Clear();
					CategorizeNotesView.ReadOnly = true;
					IgnoreNotesChanges = true;
					CategorizeNotesView.Lines = "".Split('\n');
					IgnoreNotesChanges = false;
					if(ImageBox.Image != null)
					{
						ImageBox.Image.Dispose();
						ImageBox.Image = null;
					}
					IgnoreSelection = true;
					SelectCategory(ClickedCategory.ParentCategory, "Categories");
					IgnoreSelection = false;
				}
				// Children form a singly linked list starting at the parent's SubCategory.
				// Deleting the head moves SubCategory to the next sibling; otherwise the loop
				// finds the predecessor and links it past the deleted one. For example, with
				// children A, B, C, deleting B sets A.SiblingCategory to C.
				if (ClickedCategory == ClickedCategory.ParentCategory.SubCategory)
					ClickedCategory.ParentCategory.SubCategory = ClickedCategory.SiblingCategory;
				else
				{
					Category TempCategory = ClickedCategory.ParentCategory.SubCategory;
					while (TempCategory.SiblingCategory != ClickedCategory)
						TempCategory = TempCategory.SiblingCategory;
					TempCategory.SiblingCategory = TempCategory.SiblingCategory.SiblingCategory;
				}
				// The category also has a node in the filter tree, which is removed alongside the
				// user tree node.
				ClickedCategory.FilterNode.Remove();
				SelectedNode.Remove();
				CategorizeHelpView.Lines = "The category has been deleted".Split('\n');
			}
		}

		/// <summary>
		/// Starts a label edit on the selected node; AfterLabelEdit validates the result.
		/// </summary>
		private void UserEditMenuItem_Click(object sender, System.EventArgs e)
		{
			if (TimerCount >= 60)  // reset registration
				TimerCount = 0;
			SelectedNode.BeginEdit();
			SelectedNodeName = SelectedNode.Text;
			CategorizeHelpView.Lines = "Type in a new, unique name for the category and hit Enter.".Split('\n');
		}

		/// <summary>
		/// Accepts a new label only if no other child of the same parent already has it; the root
		/// category is not checked. Names are compared case-sensitively, so "Work" and "work" can
		/// coexist. Label is null when the user cancels the edit, and then the name stays as it
		/// was.
		/// </summary>
		private void UserView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			if (TimerCount >= 60)  // reset registration
				TimerCount = 0;
			IsEditing = false;
			// EditParent is reused as a cursor over the siblings, starting at the parent's first
			// child.
			Category EditParent = EditCategory = (Category)e.Node.Tag;
			bool FoundIt = false;
			if (EditCategory != RootUserCategory)  //  but was there a dup at root?
			{
				EditParent = EditCategory.ParentCategory.SubCategory;
				while (EditParent != null)
				{
					if (EditParent != EditCategory && EditParent.Name == e.Label)
					{
						FoundIt = true;
						break;
					}
					EditParent = EditParent.SiblingCategory;
				}
			}
			if (!FoundIt)
			{
				if (e.Label != null)
				{
					EditCategory.Name = e.Label;
					// The filter tree node is kept in step with the new name; the user tree node
					// takes the accepted label from the edit itself.
					EditCategory.FilterNode.Text = e.Label;
				}
				CategorizeHelpView.Lines = "The category has been renamed".Split('\n');
			}
			else
			{
				// Cancelling the edit puts the node's previous label back.
				e.CancelEdit = true;
				MessageBox.Show("The category name must be unique");
			}
			EditCategory = null;
		}

		/// <summary>
		/// Checks a category's node only when the category contains every item in SelectedItems,
		/// compared by key. For example, with two items selected, a category holding just one of
		/// them is unchecked, and with nothing selected every node is unchecked. Siblings and then
		/// children are visited recursively, so a call on the root covers the whole tree.
		/// </summary>
		private void UpdateCheckMarks(Category ThisCategory)    // if something was checked in other window, update
		{
			bool Value = false;
			if (SelectedItems.Count > 0)
			{
				Value = true;
				System.Collections.IDictionaryEnumerator ItemEnumerator = SelectedItems.GetEnumerator();
				while (ItemEnumerator.MoveNext())
					Value = Value && ThisCategory.Items.ContainsKey(ItemEnumerator.Key);
			}
			IgnoreChecks = true;
			// The node's Checked state is written only when it differs from the computed value.
			if (Value != ThisCategory.Node.Checked)
				ThisCategory.Node.Checked = Value;
			if (ThisCategory.SiblingCategory != null)
				UpdateCheckMarks(ThisCategory.SiblingCategory);
			if (ThisCategory.SubCategory != null)
				UpdateCheckMarks(ThisCategory.SubCategory);
			IgnoreChecks = false;
		}

		/// <summary>
		/// Expands only the selected node's direct children.
		/// </summary>
		private void UserExpandMenuItem_Click(object sender, System.EventArgs e)
		{
			SelectedNode.Expand();
			CategorizeHelpView.Lines = "The category tree under the selected category has been expanded one level.".Split('\n');
		}

		/// <summary>
		/// Collapses the selected node.
		/// </summary>
		private void UserCollapseMenuItem_Click(object sender, System.EventArgs e)
		{
			SelectedNode.Collapse();
			CategorizeHelpView.Lines = "47".Split('\n');
		}

		/// <summary>
		/// Expands every level below the selected node.
		/// </summary>
		private void UserExpandAllMenuItem_Click(object sender, System.EventArgs e)
		{
			SelectedNode.ExpandAll();
			CategorizeHelpView.Lines = "The category tree under the selected category has been completely expanded to multiple levels.".Split('\n');
		}

		/// <summary>
		/// Writes an empty element named Name whose only attribute is Value, holding the number in
		/// text form.
		/// </summary>
		private void XMLWriteSimple(System.Xml.XmlTextWriter XMLWriter, string Name, int Value)
		{
			XMLWriter.WriteStartElement(Name);
			XMLWriter.WriteAttributeString("Value", Value.ToString());
			XMLWriter.WriteEndElement();
		}

		/// <summary>
		/// String overload: writes the same element shape with the text as given.
		/// </summary>
		private void XMLWriteSimple(System.Xml.XmlTextWriter XMLWriter, string Name, string Value)
		{
			XMLWriter.WriteStartElement(Name);
			XMLWriter.WriteAttributeString("Value", Value);
			XMLWriter.WriteEndElement();
		}

		/// <summary>
		/// Runs when the form closes. It captures the filter list's column titles and widths as
		/// ItemColumns keyed from 1, the same 1-based keys ShowCategoryItems reads. It then copies
		/// PDL.xml in the program's My Documents folder to PDLSave.xml, overwriting it, and saves
		/// the workspace if SaveOnExit is set.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FilterColumns.Clear();
			for (int i = 0; i < FilterItemView.Columns.Count; i++)
				FilterColumns.Add(i + 1, new ItemColumn(FilterItemView.Columns[i].Text, FilterItemView.Columns[i].Width));
				// The copy runs before SaveWorkSpace, so PDLSave.xml holds the previously saved
				// workspace. A failed copy, for example when no PDL.xml exists yet, is ignored and
				// closing continues.
				try
				{
                    System.IO.File.Copy(System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Personal Data Librarian\\PDL.xml", System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Personal Data Librarian\\PDLSave.xml", true);
				}
				catch(System.Exception)
				{
				}
			if (SaveOnExit)
				SaveWorkSpace("PDL.xml");
            // Quits the Outlook application object only when it has no active explorer window; any
            // exception is swallowed. The cast to _Application selects the Quit method, since
            // Application also exposes a Quit event.
            try  // course of action: if Outlook window was closed, quit outlook
            {
                if (this.Outlook != null && this.Outlook.ActiveExplorer() == null)
                {
                    ((Outlook._Application)this.Outlook).Quit();
                }
            }
            catch (System.Exception)
            {
            }

		}
	}
}
