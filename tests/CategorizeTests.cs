/*
 * Drives the Categorize tab through its event handlers and checks the categories, attribute trees,
 * item list and notes that result. Most tests start from WithFiles, show Files by setting
 * ClickedCategory and raising a double-click, then select rows by their text and raise the handler
 * under test. A dialog's answer is set with Pdl.Modal before the click that opens it, and the
 * function Modal returns is later read for the dialog's text. Each test runs its body inside
 * Pdl.Run and disposes its instance at the end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Personal_Data_Librarian.Tests
{
	public class CategorizeTests
	{
		/// <summary>A started PDL with three files imported under Files.</summary>
		static Pdl WithFiles()
		{
			Pdl P = Pdl.Start();
			Category Files = P.Categories.Goto("Files");
			// Each file is written with its own name as content, so each is five bytes long;
			// SelectColumnsShowsTheChosenAttributes relies on that for its Length column.
			foreach (string Name in new[] { "a.txt", "b.txt", "c.doc" })
				P.Call("AddFile", Pdl.Write("files/" + Name, Name), Files);
			return P;
		}

		/// <summary>
		/// Marks exactly the rows whose first-column text is listed and clears every other row, so
		/// calling it with no names clears the selection.
		/// </summary>
		static void Select(Pdl P, params string[] Names)
		{
			foreach (ListViewItem L in P.ItemView.Items)
				L.Selected = Names.Contains(L.Text);
		}

		/// <summary>
		/// Aims two pixels inside the node's top-left corner so that a hit test at that point lands
		/// on the node; one click unless told otherwise.
		/// </summary>
		static MouseEventArgs Mouse(MouseButtons Button, TreeNode Node, int Clicks = 1)
		{
			return new MouseEventArgs(Button, Clicks, Node.Bounds.X + 2, Node.Bounds.Y + 2, 0);
		}

		[Fact]
		public void ShowingACategoryListsItsItemsWithItsColumns()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					Category Files = P.Categories.Goto("Files");
					// Once column 2 of Files is replaced, the assertion below expects exactly two
					// headers, Name and Extension.
					Files.Columns[2] = new ItemColumn("Extension", 80);
					P.Set("ClickedCategory", Files);
					P.Click("UserView_DoubleClick");
					Assert.Equal(new[] { "Name", "Extension" }, P.ItemView.Columns.Cast<ColumnHeader>().Select(C => C.Text));
					Assert.Equal(new[] { "a.txt", "b.txt", "c.doc" }, P.Rows());
					// Column 1 holds each file's extension, in the same row order as the names.
					Assert.Equal(new[] { ".txt", ".txt", ".doc" }, P.Rows(1));

					// Enter on the selected attribute, the middle button on a category.
					Category Doc = Pdl.Find(P.Attributes, "Extension", ".doc");
					P.Get<TreeView>("StandardView").SelectedNode = Doc.Node;
					// Char 13 is the carriage return that Enter sends; it shows the selected
					// attribute node's items, so c.doc alone is listed.
					P.Click("StandardView_KeyPress", new KeyPressEventArgs((char)13));
					Assert.Equal(new[] { "c.doc" }, P.Rows());
					// A middle click on Files shows that category again, so all three rows come
					// back.
					P.Click("UserView_MouseUp", Mouse(MouseButtons.Middle, Files.Node));
					Assert.Equal(3, P.ItemView.Items.Count);
				}
			});
		}

		[Fact]
		public void UncategorizedItemsListsTheItemsInNoCategory()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					// The URL is added with no category, while the three files sit in Files, so
					// the URL is the only row of Uncategorized Items.
					P.Call("AddURL", "http://example.com/", null);
					Category Uncategorized = P.Temporary.Goto("Uncategorized Items");
					P.Set("ClickedCategory", Uncategorized);
					P.Click("StandardView_DoubleClick");
					Assert.Equal(new[] { "http://example.com/" }, P.Rows());
					P.Click("StandardView_MouseUp", Mouse(MouseButtons.Right, Uncategorized.Node));
					// The right click puts the temporary category's help text into
					// CategorizeHelpView, which is what the assert reads.
					Assert.StartsWith("3: All items with this attribute", P.Get<TextBox>("CategorizeHelpView").Text);

					// Refresh after the URL was filed.
					P.Categories.Goto("Outlook").AddItem(P.Items.Values.Cast<Item>().Single(I => I.Type == "URL"));
					// The list is expected to empty only once the refresh handler runs, after the
					// URL has been filed under Outlook.
					P.Click("StandardRefreshMenuItem_Click");
					Assert.Empty(P.Rows());
				}
			});
		}

		[Fact]
		public void CheckingACategoryFilesTheSelectedItems()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					Category Files = P.Categories.Goto("Files"), Outlook = P.Categories.Goto("Outlook");
					P.Set("ClickedCategory", Files);
					P.Click("UserView_DoubleClick");
					Select(P, "a.txt", "b.txt");
					// Checking a category's box files every selected row under it; c.doc, not
					// selected, stays out of Outlook.
					Outlook.Node.Checked = true;
					Assert.Equal(new[] { "a.txt", "b.txt" }, Pdl.Names(Outlook));

					// The boxes follow the selection.
					Select(P, "c.doc");
					// c.doc is in Files but not in Outlook, so the boxes show the categories of
					// the selected item.
					Assert.False(Outlook.Node.Checked);
					Assert.True(Files.Node.Checked);
					Select(P, "a.txt");
					Assert.True(Outlook.Node.Checked);
					// Unchecking removes only the selected a.txt; b.txt, filed earlier, stays in
					// Outlook.
					Outlook.Node.Checked = false;
					Assert.Equal(new[] { "b.txt" }, Pdl.Names(Outlook));

					// With nothing selected a box won't stay checked.
					Select(P);
					Outlook.Node.Checked = true;
					Assert.False(Outlook.Node.Checked);
					// The refused check leaves Outlook's items unchanged.
					Assert.Equal(new[] { "b.txt" }, Pdl.Names(Outlook));
				}
			});
		}

		[Fact]
		public void NewRenameAndDeleteACategory()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					TreeView UserView = P.Get<TreeView>("UserView");
					// The new top-level category takes the default name New Category, which is how
					// Goto finds it.
					P.Click("NewCategoryMenuItem_Click");
					Category New = P.Categories.Goto("New Category");
					Rename(P, New, "Projects");
					Assert.Equal("Projects", New.Name);
					// Renaming also changes the category's mirror node on the Find tab.
					Assert.Equal("Projects", New.FilterNode.Text);

					// A brother's name is refused.
					P.Click("UserView_MouseDown", Mouse(MouseButtons.Right, New.Node));
					// Each UserNewMenuItem click adds a child under the right-clicked node, so the
					// two clicks give Projects two children.
					P.Click("UserNewMenuItem_Click");
					Category Child = New.Goto("New Category");
					Assert.NotNull(Child);
					P.Click("UserView_MouseDown", Mouse(MouseButtons.Right, New.Node));
					P.Click("UserNewMenuItem_Click");
					// Set up before the rename so the refusal dialog is answered OK; Shown then
					// gives its text for the assert.
					Func<string> Shown = Pdl.Modal("OK");
					// The second child is reached as the first one's sibling and given the first
					// one's name.
					Rename(P, New.SubCategory.SiblingCategory, "New Category");
					Assert.Contains("The category name must be unique", Shown());

					// Delete asks first; Cancel keeps the category. Deleting an ancestor of the shown category shows the deleted one's parent.
					P.Set("ClickedCategory", Child);
					P.Click("UserView_DoubleClick");
					P.Click("UserView_MouseDown", Mouse(MouseButtons.Right, New.Node));
					// Cancel answers the confirmation raised by the next delete, so Projects must
					// survive it.
					Pdl.Modal("Cancel");
					P.Click("UserDeleteMenuItem_Click");
					Assert.NotNull(P.Categories.Goto("Projects"));
					Pdl.Modal("OK");
					P.Click("UserDeleteMenuItem_Click");
					Assert.Null(P.Categories.Goto("Projects"));
					// Projects sat under the root, so the root Categories becomes the shown
					// category.
					Assert.Same(P.Categories, P.Get<Category>("SelectedCategory"));
					Assert.DoesNotContain("Projects", UserView.Nodes[0].Nodes.Cast<TreeNode>().Select(N => N.Text));
					// The deleted node is gone from both the Categorize tree and the Find tab's
					// category tree.
					Assert.DoesNotContain("Projects", P.Get<TreeView>("FilterUserView").Nodes[0].Nodes.Cast<TreeNode>().Select(N => N.Text));
				}
			});
		}

		/// <summary>Types a name into the node's label edit and ends it, as Enter does.</summary>
		static void Rename(Pdl P, Category C, string Name)
		{
			// Only the handler receives the new label; no edit is begun on the tree itself.
			P.Click("UserView_AfterLabelEdit", new NodeLabelEditEventArgs(C.Node, Name));
		}

		[Fact]
		public void ExpandCollapseAndSelectAllItems()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					Category Files = P.Categories.Goto("Files");
					// Files gets a child that has its own child, so expanding one level can be
					// told apart from expanding all levels.
					new Category("Deeper", new Category("Deep", Files));
					P.Click("UserView_MouseDown", Mouse(MouseButtons.Right, Files.Node));
					P.Click("UserCollapseMenuItem_Click");
					Assert.False(Files.Node.IsExpanded);
					P.Click("UserExpandMenuItem_Click");
					Assert.True(Files.Node.IsExpanded);
					// Expand opens one level only: Files' child Deep stays closed until Expand
					// All.
					Assert.False(Files.SubCategory.Node.IsExpanded);
					P.Click("UserExpandAllMenuItem_Click");
					Assert.True(Files.SubCategory.Node.IsExpanded);

					Category Type = P.Attributes.Goto("Type");
					P.Click("StandardView_MouseDown", Mouse(MouseButtons.Right, Type.Node));
					P.Click("StandardCollapseMenuItem_Click");
					Assert.False(Type.Node.IsExpanded);
					P.Click("StandardExpandAllMenuItem_Click");
					Assert.True(Type.Node.IsExpanded);
					// The Find tab's attribute tree shares the menu.
					P.Get<TabControl>("TabControl").SelectedIndex = 1;
					// With the Find tab shown, a right click on the attribute's Find node selects
					// it and the matching Categorize node together, and the shared Collapse then
					// acts on the Find node.
					P.Click("FilterStandardView_MouseDown", Mouse(MouseButtons.Right, Type.FilterNode));
					Assert.Same(Type.FilterNode, P.Get<TreeView>("FilterStandardView").SelectedNode);
					Assert.Same(Type.Node, P.Get<TreeView>("StandardView").SelectedNode);
					P.Click("StandardCollapseMenuItem_Click");
					Assert.False(Type.FilterNode.IsExpanded);
					// Back to the Categorize tab for the item-list steps below.
					P.Get<TabControl>("TabControl").SelectedIndex = 0;

					P.Set("ClickedCategory", Files);
					P.Click("UserView_DoubleClick");
					Select(P);
					// Select All on the category menu selects every row of the shown category.
					P.Click("UserSelectMenuItem_Click");
					Assert.Equal(3, P.ItemView.SelectedItems.Count);
					Select(P);
					// Ctrl+A in the list does the same, and the form's SelectedItems collection
					// follows the selection.
					P.Click("ItemView_KeyDown", new KeyEventArgs(Keys.A | Keys.Control));
					Assert.Equal(3, P.Get<ItemCollection>("SelectedItems").Count);
				}
			});
		}

		[Fact]
		public void AddSnippetMakesAnItemOfTheCategory()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					Category Files = P.Categories.Goto("Files");
					P.Set("ClickedCategory", Files);
					// The callback fills the SnippetName and SnippetText boxes of the dialog that
					// the next click opens, and the dialog is then answered OK.
					Pdl.Modal("OK", Dialog =>
					{
						Pdl.All(Dialog).Single(C => C.Name == "SnippetName").Text = "Idea";
						Pdl.All(Dialog).Single(C => C.Name == "SnippetText").Text = "first line\r\nsecond line";
					});
					P.Click("UserAddSnippetMenuItem_Click");
					Item Snippet = Files.Items.Values.Cast<Item>().Single(I => I.Type == "Snippet");
					Assert.Equal("Idea", Snippet.Name);
					// The \r\n typed in the box is kept as a single \n.
					Assert.Equal("first line\nsecond line", Snippet.Notes);
					// The snippet is also filed under the Snippet value of the Type attribute.
					Assert.Contains(Snippet, Pdl.Find(P.Attributes, "Type", "Snippet").Items.Values.Cast<Item>());
				}
			});
		}

		[Fact]
		public void NotesTypedForAnItemOrACategoryAreKeptAndSaved()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					Category Files = P.Categories.Goto("Files");
					TextBox Notes = P.Get<TextBox>("CategorizeNotesView");
					P.Set("ClickedCategory", Files);
					P.Click("UserView_DoubleClick");
					Select(P, "b.txt");
					// Entering the item list ties the notes box to the selected item, b.txt.
					P.Click("ItemView_Enter");
					Notes.Text = "read\r\nthis";
					// Typing into the box updates the item's notes at once, with \r\n stored as
					// \n.
					Assert.Equal("read\nthis", P.Items.Values.Cast<Item>().Single(I => I.Name == "b.txt").Notes);

					// Entering the category tree ties the notes box to the shown category, Files,
					// instead.
					P.Click("UserView_Enter");
					Notes.Text = "all my files";
					Assert.Equal("all my files", Files.Notes);
					P.Click("SaveMenuItem_Click");
					// Saving writes PDL.xml in the data folder, and both notes appear in it as
					// Notes elements.
					string Saved = File.ReadAllText(Path.Combine(Pdl.Data, "PDL.xml"));
					Assert.Contains("<Notes>read\nthis</Notes>", Saved);
					Assert.Contains("<Notes>all my files</Notes>", Saved);

					// A read-only pane (an attribute shown) keeps nothing.
					P.Set("ClickedCategory", P.Attributes.Goto("Type"));
					P.Click("StandardView_DoubleClick");
					P.Click("StandardView_Enter");
					Assert.True(Notes.ReadOnly);
				}
			});
		}

		/// <summary>
		/// Runs once for the Delete key and once for the menu handler, which must act alike.
		/// </summary>
		[Theory]
		[InlineData("Delete key")]
		[InlineData("ItemDeleteMenuItem_Click")]
		public void DeleteItemsAfterTheConfirmation(string How)
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					// Delete raises the chosen route, so the same steps below check both routes.
					Action Delete = () =>
					{
						if (How == "Delete key")
							P.Click("ItemView_KeyDown", new KeyEventArgs(Keys.Delete));
						else
							P.Click(How);
					};
					Category Files = P.Categories.Goto("Files");
					P.Set("ClickedCategory", Files);
					P.Click("UserView_DoubleClick");
					Select(P, "a.txt", "c.doc");
					// Cancel on the confirmation leaves all three items.
					Pdl.Modal("Cancel");
					Delete();
					Assert.Equal(3, P.Items.Count);
					Pdl.Modal("OK");
					Delete();
					// OK removes the selected a.txt and c.doc from the item table, from Files,
					// from the File value of Type, from the .doc value of Extension and from the
					// shown list.
					Assert.Equal(new[] { "b.txt" }, P.Items.Values.Cast<Item>().Select(I => I.Name));
					Assert.Equal(new[] { "b.txt" }, Pdl.Names(Files));
					Assert.Equal(new[] { "b.txt" }, Pdl.Names(Pdl.Find(P.Attributes, "Type", "File")));
					Assert.Empty(Pdl.Find(P.Attributes, "Extension", ".doc").Items);
					Assert.Equal(new[] { "b.txt" }, P.Rows());
				}
			});
		}

		[Fact]
		public void LaunchOpensTheFileAndSaysWhenItIsGone()
		{
			Pdl.Run(() =>
			{
				// Mono here runs an executable item itself; a document or URL would go to xdg-open.
				Pdl.FreshHome();
				string Dir = Path.Combine(Pdl.Home, "Launch");
				Directory.CreateDirectory(Dir);
				string Script = Path.Combine(Dir, "launched.sh"), Mark = Path.Combine(Dir, "mark");
				// The script writes its own path, $0, into the mark file, so the mark proves that
				// it ran and from which path.
				File.WriteAllText(Script, "#!/bin/sh\necho \"$0\" > " + Mark + "\n");
				// chmod +x makes the script executable, and the test waits for chmod to finish
				// before using it.
				Process.Start("chmod", "+x " + Script).WaitForExit();
				using (Pdl P = Pdl.Start(false))
				{
					P.Call("AddFile", Script, P.Categories.Goto("Files"));
					P.Set("ClickedCategory", P.Categories.Goto("Files"));
					P.Click("UserView_DoubleClick");
					Select(P, "launched.sh");
					// If the launch is refused, that dialog is answered OK and its text becomes
					// the failure message of the wait below.
					Func<string> Refused = Pdl.Modal("OK");
					P.Click("ItemActivateMenuItem_Click");
					// The launched script runs apart from the test, so the mark is waited for
					// rather than checked at once.
					Assert.True(Pdl.Wait(() => File.Exists(Mark)), Refused());
					Assert.Equal(Script, File.ReadAllText(Mark).Trim());

					// With the file deleted, Enter on the row that is still selected launches
					// again and must report the missing file.
					File.Delete(Script);
					Func<string> Shown = Pdl.Modal("OK");
					P.Click("ItemView_KeyDown", new KeyEventArgs(Keys.Enter));
					Assert.Contains("The file could not be launched", Shown());
				}
			});
		}

		[Fact]
		public void SelectColumnsShowsTheChosenAttributes()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					P.Set("ClickedCategory", P.Categories.Goto("Files"));
					P.Click("UserView_DoubleClick");
					Pdl.Modal("OK", Dialog =>
					{
						// Starting from Name, adding Length and then Extension gives Name, Length,
						// Extension; moving Extension up then gives the asserted Name, Extension,
						// Length.
						ListBox Hide = (ListBox)Pdl.All(Dialog).Single(C => C.Name == "HideList");
						Hide.SelectedItem = "Length";
						Pdl.Press(Dialog, "< Add");
						Hide.SelectedItem = "Extension";
						Pdl.Press(Dialog, "< Add");
						ListBox Show = (ListBox)Pdl.All(Dialog).Single(C => C.Name == "ShowList");
						Show.SelectedItem = "Extension";
						Pdl.Press(Dialog, "Up (Left)");
						// Removing Name is expected to leave it in first place, since the asserted
						// headers still begin with Name.
						Show.SelectedItem = "Name";
						Pdl.Press(Dialog, "Remove >");
					});
					P.Click("ColumnsMenuItem_Click");
					Assert.Equal(new[] { "Name", "Extension", "Length" }, P.ItemView.Columns.Cast<ColumnHeader>().Select(C => C.Text));
					Assert.Equal(new[] { ".txt", ".txt", ".doc" }, P.Rows(1));
					// Each file holds its own five-character name, so every length is 5.
					Assert.Equal(new[] { "5", "5", "5" }, P.Rows(2));

					// With no category shown there are no columns to select.
					P.Click("RemoveAttributesMenuItem_Click");
					P.Click("ColumnsMenuItem_Click");
					Assert.Empty(P.ItemView.Columns);
				}
			});
		}
	}
}
