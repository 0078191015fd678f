/*
 * Checks the Find tab: the items that match the checked category and attribute nodes, what the tab
 * switch turns on and off, how panes resize, the removal of empty nodes, and thumbnails. WithFiles
 * gives three files spread over Files and its Sub category. Tab switches tabs and pumps window
 * messages so that the handlers tied to the switch run before the asserts.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Personal_Data_Librarian.Tests
{
	public class FindTests
	{
		/// <summary>Files a.txt and b.doc under Files, c.txt under Files/Sub.</summary>
		static Pdl WithFiles()
		{
			Pdl P = Pdl.Start();
			Category Files = P.Categories.Goto("Files");
			// Sub sits under Files so a test can see a category count its sub-category's items.
			Category Sub = new Category("Sub", Files);
			P.Call("AddFile", Pdl.Write("find/a.txt"), Files);
			P.Call("AddFile", Pdl.Write("find/b.doc"), Files);
			P.Call("AddFile", Pdl.Write("find/c.txt"), Sub);
			return P;
		}

		static void Tab(Pdl P, int Index)
		{
			P.Get<TabControl>("TabControl").SelectedIndex = Index;
			// DoEvents lets the messages queued by the tab change be handled before the test goes
			// on.
			Application.DoEvents();
		}

		[Fact]
		public void FindListsTheItemsInAllCheckedCategories()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					Tab(P, 1);
					Category Files = P.Categories.Goto("Files");
					Files.FilterNode.Checked = true;
					// A category counts its sub-categories' items.
					Assert.Equal(new[] { "a.txt", "b.doc", "c.txt" }, P.Rows(0, "FilterItemView").OrderBy(N => N));
					Pdl.Find(P.Attributes, "Extension", ".txt").FilterNode.Checked = true;
					// Checking an attribute as well narrows the result to items matching both, so
					// b.doc drops out.
					Assert.Equal(new[] { "a.txt", "c.txt" }, P.Rows(0, "FilterItemView").OrderBy(N => N));
					Files.FilterNode.Checked = false;
					Files.Goto("Sub").FilterNode.Checked = true;
					// With only Sub and .txt checked, c.txt alone matches.
					Assert.Equal(new[] { "c.txt" }, P.Rows(0, "FilterItemView"));
					// One found item selected: its right-click menu offers Launch.
					P.Get<ListView>("FilterItemView").Items[0].Selected = true;
					// A right click at (2, 2) in the found list opens the item menu for the single
					// selected row.
					P.Click("FilterItemView_MouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
					Assert.True(P.Get<MenuItem>("ItemActivateMenuItem").Visible);

					Tab(P, 0);
					// The found items are kept in the temporary Find Results category, which the
					// Categorize tab shows.
					Assert.Equal(new[] { "c.txt" }, Pdl.Names(P.Temporary.Goto("Find Results")));

					Tab(P, 1);
					// Clear Checkmarks unchecks the checked nodes and empties the found list.
					P.Click("ClearCheckmarks_Click");
					Assert.False(Files.Goto("Sub").FilterNode.Checked);
					Assert.Empty(P.Rows(0, "FilterItemView"));
				}
			});
		}

		[Fact]
		public void SwitchingTabsSwitchesTheImportsAndTheMode()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					// The three import buttons and the Import File menu item are off on the Find
					// tab and on again on Categorize; Clear Checkmarks does the reverse, and the
					// mode label names the tab.
					string[] Imports = { "ImportFilesButton", "ImportFolderButton", "ImportOutlookFolderButton" };
					Tab(P, 1);
					Assert.All(Imports, B => Assert.False(P.Get<Button>(B).Enabled));
					Assert.False(P.Get<MenuItem>("ImportFileMenuItem").Enabled);
					Assert.True(P.Get<Button>("ClearCheckmarks").Enabled);
					Assert.Equal("Find", P.Get<Label>("ModeLabel").Text);
					Tab(P, 0);
					Assert.All(Imports, B => Assert.True(P.Get<Button>(B).Enabled));
					Assert.True(P.Get<MenuItem>("ImportFileMenuItem").Enabled);
					Assert.False(P.Get<Button>("ClearCheckmarks").Enabled);
					Assert.Equal("Categorize", P.Get<Label>("ModeLabel").Text);
				}
			});
		}

		[Fact]
		public void ResizingKeepsThePanesProportions()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Control Page = P.Get<TabPage>("OrganizeTabPage"), Left = P.Get<GroupBox>("OrganizeGroupBox");
					// The left group box's share of the page width, which is compared after the
					// resize to two decimal places.
					double Share = (double)Left.Width / Page.Width;
					P.Form.Size = new Size(P.Form.Width + 300, P.Form.Height + 200);
					Application.DoEvents();
					Assert.Equal(Share, (double)Left.Width / Page.Width, 2);

					// After the Find tab's notes splitter moved, a resize still leaves the notes their room.
					Control Box = P.Get<GroupBox>("FindHelpNotesBox"), Help = P.Get<TextBox>("FindHelpView");
					Box.Width += 100;
					// The handler is raised by hand after widening the box, as if the splitter had
					// been moved.
					P.Click("FilterNotesSplitter_SplitterMoved", new SplitterEventArgs(0, 0, 0, 0));
					P.Form.Size = new Size(P.Form.Width + 50, P.Form.Height);
					Application.DoEvents();
					// The help box must stay narrower than its group box after the resize.
					Assert.True(Help.Width < Box.Width, Help.Width + " < " + Box.Width);
				}
			});
		}

		[Fact]
		public void RemoveEmptyAttributesAndCategories()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					Category Files = P.Categories.Goto("Files");
					new Category("Empty", Files);
					// Remove Attributes drops the From attribute, which holds no item here, keeps
					// Extension, which does, and leaves the temporary Uncategorized Items in
					// place.
					P.Click("RemoveAttributesMenuItem_Click");
					Assert.Null(P.Attributes.Goto("From"));
					Assert.NotNull(P.Attributes.Goto("Extension"));
					Assert.NotNull(P.Temporary.Goto("Uncategorized Items"));
					// Remove Categories drops the empty Empty and Outlook categories, keeps Sub,
					// which holds c.txt, and removes Outlook from the Find tab's tree as well.
					P.Click("RemoveCategoriesMenuItem_Click");
					Assert.Null(Files.Goto("Empty"));
					Assert.Null(P.Categories.Goto("Outlook"));
					Assert.NotNull(Files.Goto("Sub"));
					Assert.DoesNotContain("Outlook", P.Categories.FilterNode.Nodes.Cast<TreeNode>().Select(N => N.Text));
				}
			});
		}

		[Fact]
		public void OneSelectedImageShowsItsThumbnail()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = WithFiles())
				{
					// A folder named with capitals, as My Pictures is: the item's ID is lower-cased.
					string Dir = Path.Combine(Pdl.Home, "find", "My Pictures"), Png = Path.Combine(Dir, "picture.png");
					Directory.CreateDirectory(Dir);
					using (Bitmap B = new Bitmap(40, 20))
						B.Save(Png, ImageFormat.Png);
					Category Files = P.Categories.Goto("Files");
					// The picture is filed under Files and the URL under no category, giving one
					// image item and one item that is no file.
					P.Call("AddFile", Png, Files);
					P.Call("AddURL", "http://example.com/", null);
					Item Url = P.Items.Values.Cast<Item>().Single(I => I.Type == "URL");
					P.Set("ClickedCategory", Files);
					P.Click("UserView_DoubleClick");
					PictureBox Image = P.Get<PictureBox>("ImageBox");
					foreach (ListViewItem L in P.ItemView.Items)
						L.Selected = L.Text == "picture.png";
					// Only picture.png is selected, so entering the list shows its thumbnail.
					P.Click("ItemView_Enter");
					Assert.NotNull(Image.Image);
					// An item that is no file has no picture.
					P.Call("DisplayThumbNail", Url);
					Assert.Null(Image.Image);
					foreach (ListViewItem L in P.ItemView.Items)
						L.Selected = L.Text == "a.txt";
					// a.txt is a file but no picture, so the box is emptied.
					P.Click("ItemView_Enter");
					Assert.Null(Image.Image);

					// Find, and back to Categorize with the picture selected, then a resize.
					foreach (ListViewItem L in P.ItemView.Items)
						L.Selected = L.Text == "picture.png";
					// picture.png is selected again so it is still the selection when the
					// Categorize tab comes back.
					P.Click("ItemView_Enter");
					Tab(P, 1);
					Files.FilterNode.Checked = true;
					ListView Found = P.Get<ListView>("FilterItemView");
					foreach (ListViewItem L in Found.Items)
						L.Selected = L.Text == "picture.png";
					// Entering the found list with the picture selected shows it in the Find tab's
					// own image box.
					P.Click("FilterItemView_Enter");
					Assert.NotNull(P.Get<PictureBox>("FilterImageBox").Image);
					P.Call("DisplayFilterThumbNail", Url);
					Assert.Null(P.Get<PictureBox>("FilterImageBox").Image);
					// A picture that can't be read shows none.
					P.Click("FilterItemView_Enter");
					// A .png whose content is plain text can't be read as an image.
					P.Call("AddFile", Pdl.Write("find/My Pictures/broken.png", "not a picture"), Files);
					P.Call("DisplayFilterThumbNail", P.Items.Values.Cast<Item>().Single(I => I.Name == "broken.png"));
					Assert.Null(P.Get<PictureBox>("FilterImageBox").Image);
					foreach (ListViewItem L in Found.Items)
						L.Selected = L.Text == "b.doc";
					// With b.doc selected alone, the Find thumbnail is cleared.
					P.Click("FilterItemView_Enter");
					Assert.Null(P.Get<PictureBox>("FilterImageBox").Image);
					Tab(P, 0);
					// The box is cleared by hand, yet after the resize it holds a picture again,
					// so a resize redraws the thumbnail of the selected picture.
					Image.Image = null;
					P.Form.Size = new Size(P.Form.Width + 50, P.Form.Height);
					Application.DoEvents();
					Assert.NotNull(Image.Image);
				}
			});
		}
	}
}
