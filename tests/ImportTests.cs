/*
 * Tests the import routes: the file and folder dialogs, direct AddFile and AddDirectory calls, and
 * drag and drop onto the item list or the category tree. Each test checks where the items land:
 * under Files or a chosen category, under the temporary New to PDL and Last Import categories,
 * under their attribute values and in the shown list. Dialogs are answered through Pdl.Modal
 * before the click that opens them, and drops are built as DragEventArgs with screen coordinates.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Personal_Data_Librarian.Tests
{
	public class ImportTests
	{
		/// <summary>Fills Mono's file dialog with the files and presses Open.</summary>
		static Func<string> ChooseFiles(params string[] Files)
		{
			// Picks the first ComboBox of exactly that type with the editable DropDown style and
			// sets its text to the paths, each quoted and all joined by spaces, e.g. "a.txt"
			// "b.txt" for two files.
			return Pdl.Modal("Open", Dialog => Pdl.All(Dialog).OfType<ComboBox>()
				.First(C => C.DropDownStyle == ComboBoxStyle.DropDown && C.GetType() == typeof(ComboBox))
				.Text = string.Join(" ", Files.Select(F => "\"" + F + "\"")));
		}

		/// <summary>
		/// Runs once for the button and once for the menu item, which must import alike.
		/// </summary>
		[Theory]
		[InlineData("ImportFilesButton_Click")]
		[InlineData("ImportFileMenuItem_Click")]
		public void ImportFilesFilesThemAndShowsThem(string Handler)
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					string A = Pdl.Write("in/a.txt"), B = Pdl.Write("in/b.txt");
					// ChooseFiles answers the dialog that the next click opens.
					ChooseFiles(A, B);
					P.Click(Handler);
					Category Files = Pdl.Find(P.Categories, "Files");
					Assert.Equal(new[] { "a.txt", "b.txt" }, Pdl.Names(Files));
					Assert.Equal(new[] { "a.txt", "b.txt" }, Pdl.Names(Pdl.Find(P.Temporary, "New to PDL")));
					Assert.Equal(new[] { "a.txt", "b.txt" }, Pdl.Names(Pdl.Find(P.Temporary, "Last Import")));
					Assert.Equal(new[] { "a.txt", "b.txt" }, P.Rows().OrderBy(N => N));

					// Imported again: nothing is new, and nothing is added twice.
					ChooseFiles(A);
					P.Click(Handler);
					// Re-importing a.txt adds nothing: New to PDL is empty, Last Import holds only
					// this import's a.txt, and the item count stays at 2.
					Assert.Empty(Pdl.Find(P.Temporary, "New to PDL").Items);
					Assert.Equal(new[] { "a.txt" }, Pdl.Names(Pdl.Find(P.Temporary, "Last Import")));
					Assert.Equal(2, P.Items.Count);
				}
			});
		}

		[Fact]
		public void AddedFilesAreFiledUnderTheirAttributes()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					string Small = Pdl.Write("in/small.txt", "12345");
					// 5000 bytes falls in the 1,001-10,000 length range, while the five-byte
					// small.txt falls in 0-10.
					string Big = Pdl.Write("in/big.dat", new string('x', 5000));
					P.Call("AddFile", Small, null);
					// AddDirectory adds both files of the folder; small.txt, added already, is not
					// doubled, as the two-name lists below show.
					P.Call("AddDirectory", Path.GetDirectoryName(Big), null);
					Item S = P.Items.Values.Cast<Item>().Single(I => I.Name == "small.txt");
					Assert.Equal(new[] { "big.dat", "small.txt" }, Pdl.Names(Pdl.Find(P.Temporary, "New to PDL")));
					Assert.Equal(new[] { "big.dat", "small.txt" }, Pdl.Names(Pdl.Find(P.Attributes, "Type", "File")));
					Assert.Equal(new[] { "small.txt" }, Pdl.Names(Pdl.Find(P.Attributes, "Extension", ".txt")));
					// Range names are right-aligned with spaces, so they must be matched character
					// for character.
					Assert.Equal(new[] { "small.txt" }, Pdl.Names(Pdl.Find(P.Attributes, "Length", "      0-10")));
					Assert.Equal(new[] { "big.dat" }, Pdl.Names(Pdl.Find(P.Attributes, "Length", "   1,001-10,000")));
					Assert.Equal(new[] { "big.dat", "small.txt" }, Pdl.Names(Pdl.Find(P.Attributes, "Path", Path.GetDirectoryName(Small))));
					Assert.Equal(5, S.Length);
					DateTime Written = File.GetLastWriteTime(Small);
					// For all three dates the expected day is the file's last write time, which
					// holds for a file written just before.
					foreach (string Attribute in new[] { "Creation", "Access", "Modified" })
						Assert.Contains(S, Pdl.Find(P.Attributes, Attribute, Written.Year.ToString(), Month(Written.Month), Month(Written.Day)).Items.Values.Cast<Item>());
					// Organized is filed under today's date, the day the file was added.
					Assert.Contains(S, Pdl.Find(P.Attributes, "Organized", DateTime.Now.Year.ToString(), Month(DateTime.Now.Month), Month(DateTime.Now.Day)).Items.Values.Cast<Item>());

					// Added again after it changed, it leaves its old length and dates.
					File.SetLastWriteTime(Small, new DateTime(2020, 1, 15));
					// The first re-add records the January write time; the second, after the file
					// grows to 50 bytes with a March time, moves it from 0-10 to 11-100 and from
					// month 1 to month 3, day 20.
					P.Call("AddFile", Small, null);
					File.WriteAllText(Small, new string('x', 50));
					File.SetLastWriteTime(Small, new DateTime(2020, 3, 20));
					P.Call("AddFile", Small, null);
					Assert.Empty(Pdl.Find(P.Attributes, "Length", "      0-10").Items);
					Assert.Equal(new[] { "small.txt" }, Pdl.Names(Pdl.Find(P.Attributes, "Length", "     11-100")));
					Assert.Empty(Pdl.Find(P.Attributes, "Modified", "2020", " 1").Items);
					Assert.Equal(new[] { "small.txt" }, Pdl.Names(Pdl.Find(P.Attributes, "Modified", "2020", " 3", "20")));
				}
			});
		}

		/// <summary>
		/// Pads a month or day to two characters as the attribute names do: Month(3) gives " 3" and
		/// Month(12) gives "12".
		/// </summary>
		static string Month(int N)
		{
			return N < 10 ? " " + N : N.ToString();
		}

		[Theory]
		[InlineData("ImportFolderButton_Click")]
		[InlineData("ImportFolderMenuItem_Click")]
		public void ImportFileFolderMakesCategoriesOfItsFolders(string Handler)
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Pdl.Write("docs/a.txt");
					Pdl.Write("docs/sub/b.txt");
					// An entry that can't be read (Mono takes the backslash in its name for a separator) is passed over.
					System.Diagnostics.Process.Start("touch", "'" + Path.Combine(Pdl.Home, "docs", "back\\slash.txt") + "'").WaitForExit();
					// SelectedPath is set before the click, and the folder dialog is answered OK
					// so that this path is used.
					P.Get<FolderBrowserDialog>("Dialog").SelectedPath = Path.Combine(Pdl.Home, "docs");
					Pdl.Modal("OK");
					P.Click(Handler);
					// Under Mono the paths are '/'-separated: the folder's category is named by its whole path.
					Category Docs = P.Categories.Goto("Files").SubCategory;
					Assert.EndsWith("docs", Docs.Name);
					Assert.Equal(new[] { "a.txt" }, Pdl.Names(Docs));
					Assert.EndsWith("sub", Docs.SubCategory.Name);
					Assert.Equal(new[] { "b.txt" }, Pdl.Names(Docs.SubCategory));
					// The shown list holds the files of both the folder and its sub-folder.
					Assert.Equal(new[] { "a.txt", "b.txt" }, P.Rows().OrderBy(N => N));
				}
			});
		}

		static DragEventArgs Drop(Control Target, TreeNode Node, IDataObject Data)
		{
			// With no node the drop point is (0, 0); otherwise it is two pixels inside the node,
			// turned into screen coordinates as DragEventArgs expects.
			System.Drawing.Point At = Node == null ? new System.Drawing.Point(0, 0)
				: Target.PointToScreen(new System.Drawing.Point(Node.Bounds.X + 2, Node.Bounds.Y + 2));
			// Copy is the allowed effect and None the current one, so a handler that accepts the
			// drop must set Copy itself.
			return new DragEventArgs(Data, 0, At.X, At.Y, DragDropEffects.Copy, DragDropEffects.None);
		}

		static DataObject Url(string Url)
		{
			DataObject Data = new DataObject();
			// A browser's link is null-terminated.
			Data.SetData("UniformResourceLocator", new MemoryStream(System.Text.Encoding.ASCII.GetBytes(Url + "\0")));
			return Data;
		}

		[Fact]
		public void DropOnTheItemsPaneImportsFilesFoldersAndUrls()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					string A = Pdl.Write("drop/a.txt");
					Pdl.Write("drop/dir/b.txt");
					DragEventArgs Enter = Drop(P.ItemView, null, new DataObject(DataFormats.FileDrop, new[] { A }));
					P.Click("ItemView_DragEnter", Enter);
					// DragEnter accepts a file drop by setting the effect to Copy.
					Assert.Equal(DragDropEffects.Copy, Enter.Effect);
					P.Click("ItemView_DragDrop", Drop(P.ItemView, null, new DataObject(DataFormats.FileDrop, new[] { A, Path.Combine(Pdl.Home, "drop/dir") })));
					// The dropped folder's b.txt is imported along with a.txt, and both are
					// listed.
					Assert.Equal(new[] { "a.txt", "b.txt" }, P.Rows().OrderBy(N => N));
					P.Click("ItemView_DragDrop", Drop(P.ItemView, null, Url("http://example.com/page")));
					// After the URL drop the list holds only the URL, the item of the latest drop.
					Assert.Equal(new[] { "http://example.com/page" }, P.Rows());
					Assert.Equal(new[] { "http://example.com/page" }, Pdl.Names(Pdl.Find(P.Attributes, "Type", "URL")));
					// A drop on the item list files nothing under Files.
					Assert.Empty(P.Categories.Goto("Files").Items);
				}
			});
		}

		[Fact]
		public void DropOnACategoryFilesTheDroppedItemsThere()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Category Files = P.Categories.Goto("Files");
					TreeView UserView = P.Get<TreeView>("UserView");
					string A = Pdl.Write("drop/a.txt");
					Pdl.Write("drop/dir/b.txt");
					P.Click("UserView_DragDrop", Drop(UserView, Files.Node, new DataObject(DataFormats.FileDrop, new[] { A, Path.Combine(Pdl.Home, "drop/dir") })));
					// Dropped on Files, the file goes into Files and the folder becomes its
					// sub-category holding b.txt.
					Assert.Equal(new[] { "a.txt" }, Pdl.Names(Files));
					Assert.Equal(new[] { "b.txt" }, Pdl.Names(Files.SubCategory));
					P.Click("UserView_DragDrop", Drop(UserView, Files.Node, Url("http://example.com/")));
					Assert.Contains("http://example.com/", Pdl.Names(Files));

					// Items dragged from the Items pane onto a category are added to it.
					Category Outlook = P.Categories.Goto("Outlook");
					// An ItemCollection wrapped in a DataObject is the form that rows dragged from
					// the item list take.
					ItemCollection Dragged = new ItemCollection();
					foreach (Item I in Files.Items.Values)
						Dragged.Add(I);
					DragEventArgs Enter = Drop(UserView, Outlook.Node, new DataObject(Dragged));
					P.Click("UserView_DragEnter", Enter);
					// DragEnter accepts it with Copy, and the drop then adds all of Files' items
					// to Outlook.
					Assert.Equal(DragDropEffects.Copy, Enter.Effect);
					P.Click("UserView_DragDrop", Drop(UserView, Outlook.Node, new DataObject(Dragged)));
					Assert.Equal(Pdl.Names(Files), Pdl.Names(Outlook));
				}
			});
		}
	}
}
