/*
 * Checks that the library survives a save and a new start, and how the save files behave. PDL.xml
 * is the main save, PDLSave.xml keeps the previous save, and the save timer writes
 * PDLAutosave.xml. Most tests build state in one start and close it. Some then edit the files on
 * disk before starting again with Start(false), which keeps HOME and the saved files. Saved names
 * a file in the data folder. The last test checks sorting by column in the Items pane.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Personal_Data_Librarian.Tests
{
	public class SaveTests
	{
		/// <summary>
		/// The path of a file in the program's data folder below HOME; PDL.xml when no name is
		/// given.
		/// </summary>
		static string Saved(string Name = "PDL.xml")
		{
			return Path.Combine(Pdl.Data, Name);
		}

		[Fact]
		public void SaveAndANewStartGiveBackTheLibrary()
		{
			Pdl.Run(() =>
			{
				Item Before;
				using (Pdl P = Pdl.Start())
				{
					Category Projects = new Category("Projects", P.Categories);
					// The name holds an ampersand and angle brackets, which the XML save must
					// escape and give back unchanged.
					Category Sub = new Category("Sub & <more>", Projects);
					P.Call("AddFile", Pdl.Write("lib/a.txt", "12345"), Projects);
					P.Call("AddFile", Pdl.Write("lib/b.txt"), Sub);
					P.Call("AddURL", "http://example.com/", Projects);
					P.Call("AddSnippet", "Idea", "one\ntwo", Sub);
					// Kept so it can be compared field by field with the item loaded after the
					// restart.
					Before = P.Items.Values.Cast<Item>().Single(I => I.Name == "a.txt");
					Before.Notes = "first line\nsecond line";
					Projects.Notes = "my\nprojects";
					Projects.Columns = new Hashtable { { 1, new ItemColumn("Name", 300) }, { 2, new ItemColumn("Length", 90) } };
					Projects.SortColumn = 1;
					Projects.SortDirection = "Down";
					// Checking the splash's ShowAgain box is expected to come back as ShowSplash
					// false.
					P.Get<Splash>("SplashForm").ShowAgain.Checked = true;
					P.Click("SaveMenuItem_Click");
				}
				// A second item with a.txt's ID in other letters is passed over, its notes too.
				System.Xml.XmlDocument Library = new System.Xml.XmlDocument();
				Library.Load(Saved());
				// The twin is a deep copy of a.txt's element, given an upper-cased ID, number 999
				// and other notes.
				System.Xml.XmlElement A = (System.Xml.XmlElement)Library.SelectSingleNode("/PDL/Items/Item[@Name='a.txt']"), Twin = (System.Xml.XmlElement)A.CloneNode(true);
				Twin.SetAttribute("ID", A.GetAttribute("ID").ToUpper());
				Twin.SetAttribute("Number", "999");
				Twin["Notes"].InnerText = "the twin's";
				A.ParentNode.InsertAfter(Twin, A);
				Library.Save(Saved());
				using (Pdl P = Pdl.Start(false))
				{
					Category Projects = P.Categories.Goto("Projects");
					// Files and Outlook exist at every fresh start, so Projects is the only one
					// added.
					Assert.Equal(new[] { "Files", "Outlook", "Projects" }, P.Categories.Node.Nodes.Cast<TreeNode>().Select(N => N.Text).OrderBy(N => N));
					Assert.Equal(new[] { "a.txt", "http://example.com/" }, Pdl.Names(Projects));
					Assert.Equal(new[] { "b.txt", "Idea" }, Pdl.Names(Projects.Goto("Sub & <more>")));
					Assert.Equal("my\nprojects", Projects.Notes);
					// Column keys 1 and 2 come back with their names and widths.
					Assert.Equal(new[] { "Name:300", "Length:90" }, new[] { 1, 2 }.Select(N => ((ItemColumn)Projects.Columns[N]).Name + ":" + ((ItemColumn)Projects.Columns[N]).Width));
					Assert.Equal(1, Projects.SortColumn);
					Assert.Equal("Down", Projects.SortDirection);
					Assert.False(P.Get<bool>("ShowSplash"));
					// Single shows the twin was not loaded as a second a.txt, and the equal Notes
					// below show its notes were not taken.
					Item After = P.Items.Values.Cast<Item>().Single(I => I.Name == "a.txt");
					// Each listed public field of Item must keep the same value through the save
					// and reload.
					foreach (string Field in new[] { "Number", "Type", "ID", "Notes", "Path", "Extension", "Length", "CreationTime", "LastAccessTime", "LastWriteTime", "Organized" })
						Assert.Equal(typeof(Item).GetField(Field).GetValue(Before), typeof(Item).GetField(Field).GetValue(After));
					Assert.Equal("one\ntwo", P.Items.Values.Cast<Item>().Single(I => I.Type == "Snippet").Notes);
					Assert.Equal("http://example.com/", P.Items.Values.Cast<Item>().Single(I => I.Type == "URL").URL);
					// The reloaded item is filed again under its Extension attribute.
					Assert.Contains(After, Pdl.Find(P.Attributes, "Extension", ".txt").Items.Values.Cast<Item>());

					// Items made now get numbers not in use.
					P.Call("AddURL", "http://example.org/", null);
					// Equal counts of items and distinct numbers mean the new URL took a number
					// that no loaded item holds.
					Assert.Equal(P.Items.Count, P.Items.Values.Cast<Item>().Select(I => I.Number).Distinct().Count());
				}
			});
		}

		[Fact]
		public void ExitSavesAndKeepsTheLastSaveQuitDoesNot()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					// A first save, read back to compare with PDLSave.xml after Exit.
					P.Click("SaveMenuItem_Click");
					string First = File.ReadAllText(Saved());
					P.Call("AddURL", "http://example.com/", null);
					// Exit writes PDL.xml with the new URL and leaves the previous save's text in
					// PDLSave.xml.
					P.Click("ExitMenuItem_Click");
					Assert.True(P.Form.IsDisposed);
					Assert.Equal(First, File.ReadAllText(Saved("PDLSave.xml")));
					Assert.Contains("http://example.com/", File.ReadAllText(Saved()));
				}
				using (Pdl P = Pdl.Start(false))
				{
					P.Call("AddURL", "http://example.org/", null);
					// Quit closes without saving, so example.org never reaches PDL.xml.
					P.Click("QuitMenuItem_Click");
					Assert.True(P.Form.IsDisposed);
					Assert.DoesNotContain("http://example.org/", File.ReadAllText(Saved()));
				}
			});
		}

		[Fact]
		public void TheAutosaveWrites60TicksAfterAChange()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					// The start's layout counts as a change: its autosave comes first.
					for (int Tick = 0; Tick < 60; Tick++)
						P.Click("SaveTimerHandler");
					// Removed so that any later write can be seen.
					File.Delete(Saved("PDLAutosave.xml"));
					// 70 ticks with no change write nothing.
					for (int Tick = 0; Tick < 70; Tick++)
						P.Click("SaveTimerHandler");
					Assert.False(File.Exists(Saved("PDLAutosave.xml")));
					P.Call("AddSnippet", "Idea", "text", null);
					// After a change the autosave waits 60 ticks: 59 leave no file, and the 60th
					// writes it.
					for (int Tick = 0; Tick < 59; Tick++)
						P.Click("SaveTimerHandler");
					Assert.False(File.Exists(Saved("PDLAutosave.xml")));
					P.Click("SaveTimerHandler");
					Assert.Contains("Idea", File.ReadAllText(Saved("PDLAutosave.xml")));
				}
			});
		}

		[Theory]
		[InlineData("Yes", true)]
		[InlineData("No", false)]
		public void ANewerAutosaveIsLoadedOnYes(string Answer, bool Loaded)
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					P.Click("SaveMenuItem_Click");
					P.Call("AddSnippet", "Autosaved", "text", null);
					// An autosave holding one item that the main save lacks.
					P.Call("SaveWorkSpace", "PDLAutosave.xml");
				}
				// PDL.xml is dated a minute back so that the autosave is the newer file.
				File.SetLastWriteTime(Saved(), DateTime.Now.AddMinutes(-1));
				// The question appears while Form1 starts, so the answer is armed before Start.
				Func<string> Shown = Pdl.Modal(Answer);
				using (Pdl P = Pdl.Start(false))
				{
					Assert.Contains("automatically saved file is more recent", Shown());
					// Yes loads the autosave with its Autosaved snippet, and No keeps PDL.xml
					// without it.
					Assert.Equal(Loaded, P.Items.Values.Cast<Item>().Any(I => I.Name == "Autosaved"));
				}
			});
		}

		[Fact]
		public void AnUnreadableLibraryOffersTheLastSave()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					P.Call("AddSnippet", "Kept", "text", null);
					P.Click("SaveMenuItem_Click");
				}
				// Closing kept the last PDL.xml as PDLSave.xml.
				File.WriteAllText(Saved(), "<PDL><Items><Item");
				Func<string> Shown = Pdl.Modal("OK");
				using (Pdl P = Pdl.Start(false))
				{
					Assert.Contains("cannot be read", Shown());
					Assert.Contains("Kept", P.Items.Values.Cast<Item>().Select(I => I.Name));
					// Afterwards PDL.xml holds Kept again.
					Assert.Contains("Kept", File.ReadAllText(Saved()));
				}
			});
		}

		[Fact]
		public void AColumnClickSortsNumbersAndDatesAndASecondClickReverses()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Category Files = P.Categories.Goto("Files");
					string[] Names = { "nine.txt", "eighty.txt", "seven.txt" };
					int[] Lengths = { 9, 80, 700 };
					for (int N = 0; N < 3; N++)
					{
						// Lengths 9, 80 and 700 sort differently as numbers than as text, where
						// 700 comes before 80 and 9.
						string F = Pdl.Write("sort/" + Names[N], new string('x', Lengths[N]));
						// Months 12 - 5 * N give December, July and February 2020, so the dates
						// run opposite to the file order.
						File.SetLastWriteTime(F, new DateTime(2020, 12 - 5 * N, 2));
						P.Call("AddFile", F, Files);
					}
					// Column keys 1 to 3 fill view columns 0 to 2: Name, Length, Modified.
					Files.Columns = new Hashtable { { 1, new ItemColumn("Name", 100) }, { 2, new ItemColumn("Length", 60) }, { 3, new ItemColumn("Modified", 120) } };
					P.Set("ClickedCategory", Files);
					// With ClickedCategory set, the double-click handler shows Files in the Items
					// pane.
					P.Click("UserView_DoubleClick");
					P.Click("ItemView_ColumnClick", new ColumnClickEventArgs(1));
					Assert.Equal(new[] { "9", "80", "700" }, P.Rows(1));
					P.Click("ItemView_ColumnClick", new ColumnClickEventArgs(1));
					Assert.Equal(new[] { "700", "80", "9" }, P.Rows(1));
					// By date: February's seven.txt, then July's eighty.txt, then December's
					// nine.txt.
					P.Click("ItemView_ColumnClick", new ColumnClickEventArgs(2));
					Assert.Equal(new[] { "seven.txt", "eighty.txt", "nine.txt" }, P.Rows(0));
					P.Click("ItemView_ColumnClick", new ColumnClickEventArgs(0));
					// Name order is alphabetical.
					Assert.Equal(new[] { "eighty.txt", "nine.txt", "seven.txt" }, P.Rows(0));
				}
			});
		}
	}
}
