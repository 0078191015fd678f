/*
 * Checks folder watching: adding and removing watched file folders and Outlook folders, imports by
 * the watchers and by the Import button, Autoload of My Documents, and Reset Windows. Watch drives
 * the Add button through the folder browser. Layout reads the pane sizes and Rearrange changes
 * them. Tests that need watcher events either start with watching on or turn a watcher on through
 * Add, then pump the UI with Pdl.Wait until the item arrives.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Personal_Data_Librarian.Tests
{
	public class WatchTests
	{
		/// <summary>Adds a folder with the Watch tab's file folder Add, as the user picks it.</summary>
		static Func<string> Watch(Pdl P, string Folder, bool Refuse = false)
		{
			// Refused returns null unless Refuse arms a second Modal for the refusal message.
			Func<string> Refused = () => null;
			// The path is set on the form's folder browser before it opens, so pressing its OK
			// picks Folder.
			P.Get<FolderBrowserDialog>("Dialog").SelectedPath = Folder;
			// The second Modal is armed inside the first answer, after the browser was found, so
			// it waits for the message that follows OK and does not catch the browser.
			Pdl.Modal("OK", Dialog => { if (Refuse) Refused = Pdl.Modal("OK"); });
			P.Click("AddWatchFolderButton_Click");
			return Refused;
		}

		[Fact]
		public void FileFoldersAddRefusesOneWatchedAndRemoveStopsWatching()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					string Folder = Path.GetDirectoryName(Pdl.Write("watched/a.txt"));
					ListView List = P.Get<ListView>("WatchFolders");
					Watch(P, Folder);
					Assert.Equal(new[] { Folder }, List.Items.Cast<ListViewItem>().Select(L => L.Text));
					// A second Add of the same folder shows the refusal and leaves one row.
					Assert.Contains("You are already watching this folder", Watch(P, Folder, true)());
					Assert.Single(List.Items);
					FileSystemWatcher Watcher = (FileSystemWatcher)List.Items[0].Tag;
					Assert.True(Watcher.EnableRaisingEvents);
					List.Items[0].Selected = true;
					P.Get<TabControl>("TabControl").SelectedIndex = 2;
					List.Items[0].Selected = true;
					P.Click("RemoveWatchFolderButton_Click");
					Assert.Empty(List.Items);
					// Removing the row also switches its watcher off.
					Assert.False(Watcher.EnableRaisingEvents);
				}
			});
		}

		[Fact]
		public void AFileCreatedInAWatchedFolderIsImported()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					string Folder = Path.GetDirectoryName(Pdl.Write("watched/a.txt"));
					Watch(P, Folder);
					// Written after Watch, so only the watcher can bring it in; Wait pumps the UI
					// for up to 10 seconds.
					Pdl.Write("watched/new.txt");
					Assert.True(Pdl.Wait(() => P.Items.Values.Cast<Item>().Any(I => I.Name == "new.txt")));
					Assert.Contains("new.txt", Pdl.Names(P.Temporary.Goto("New to PDL")));
				}
			});
		}

		[Fact]
		public void ImportWatchedFoldersImportsThemAndTheListsAreSaved()
		{
			// An Outlook store holding only Inbox/Projects, placed next to HOME so that Start
			// keeps it; finally clears the variable even if the test fails.
			string Store = Path.Combine(Path.GetDirectoryName(Pdl.Home), "empty-store");
			Directory.CreateDirectory(Path.Combine(Store, "Personal Folders", "Inbox", "Projects"));
			Environment.SetEnvironmentVariable("PDL_OUTLOOK_STORE", Store);
			try
			{
				Pdl.Run(() =>
				{
					string Folder;
					using (Pdl P = Pdl.Start())
					{
						Folder = Path.GetDirectoryName(Pdl.Write("watched/a.txt"));
						Watch(P, Folder);
						// With the watchers off, b.txt reaches the library only through the Import
						// button.
						P.Watchers(false);
						Pdl.Write("watched/b.txt");
						P.Click("ImportWatchedFoldersButton_Click");
						Assert.Equal(new[] { "a.txt", "b.txt" }, P.Rows().OrderBy(N => N));

						// An Outlook folder: Add through the Outlook browser, refused twice, Remove.
						ListView Outlook = P.Get<ListView>("OutlookFolders");
						Form Browser = null;
						Action<Form> Pick = Dialog =>
						{
							Browser = Dialog;
							TreeView Tree = Pdl.All(Dialog).OfType<TreeView>().Single();
							// The tree path is Personal Folders, Inbox, Projects, and the row text
							// is that path after a leading \\.
							Tree.SelectedNode = Tree.Nodes[0].Nodes[0].Nodes[0];
						};
						Pdl.Modal("OK", Pick);
						P.Click("AddOutlookFolderButton_Click");
						Assert.Equal(new[] { @"\\Personal Folders\Inbox\Projects" }, Outlook.Items.Cast<ListViewItem>().Select(L => L.Text));
						Assert.True(Browser.IsDisposed);
						Func<string> Refused = () => null;
						// The refusal is armed inside the browser's answer, as in Watch.
						Pdl.Modal("OK", Dialog => { Pick(Dialog); Refused = Pdl.Modal("OK"); });
						P.Click("AddOutlookFolderButton_Click");
						Assert.Contains("You are already watching this folder", Refused());
						Assert.True(Browser.IsDisposed);
						// A hand-made second row, selected on tab 2 and removed, so the saved list
						// keeps only Projects.
						Outlook.Items.Add("other");
						P.Get<TabControl>("TabControl").SelectedIndex = 2;
						Outlook.Items[1].Selected = true;
						P.Click("RemoveOutlookFolderButton_Click");
						Assert.Single(Outlook.Items);
						// The save writes both watch lists to PDL.xml.
						P.Click("SaveMenuItem_Click");
						System.Xml.XmlDocument Saved = new System.Xml.XmlDocument();
						Saved.Load(Path.Combine(Pdl.Data, "PDL.xml"));
						Assert.NotNull(Saved.SelectSingleNode("/PDL/WatchFolders/Folder"));
						Assert.NotNull(Saved.SelectSingleNode("/PDL/OutlookFolders/Folder"));
					}
					using (Pdl P = Pdl.Start(false))
					{
						Assert.Equal(new[] { Folder }, P.Get<ListView>("WatchFolders").Items.Cast<ListViewItem>().Select(L => L.Text));
						Assert.Equal(new[] { @"\\Personal Folders\Inbox\Projects" }, P.Get<ListView>("OutlookFolders").Items.Cast<ListViewItem>().Select(L => L.Text));
						// After the restart the category path Outlook/Inbox/Projects exists.
						Assert.NotNull(Pdl.Find(P.Categories, "Outlook", "Inbox", "Projects"));
						Pdl.Write("watched/c.txt");
						P.Click("ImportWatchedFoldersButton_Click");
						// The rows list only c.txt, the one file not yet in the reloaded library.
						Assert.Equal(new[] { "c.txt" }, P.Rows());
					}
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("PDL_OUTLOOK_STORE", null);
			}
		}

		[Fact]
		public void AutoloadMyDocumentsImportsNewFilesWhileOn()
		{
			Pdl.Run(() =>
			{
				// Start(true, true) keeps the watchers on, so the My Documents watcher can import.
				using (Pdl P = Pdl.Start(true, true))
				{
					Assert.True(P.Get<MenuItem>("AutoloadMenuItem").Checked);
					Pdl.Write("on.txt");
					Assert.True(Pdl.Wait(() => P.Items.Values.Cast<Item>().Any(I => I.Name == "on.txt")));
					P.Click("AutoloadMenuItem_Click");
					Assert.False(P.Get<MenuItem>("AutoloadMenuItem").Checked);
					Pdl.Write("off.txt");
					// While Autoload is off, off.txt must not arrive within 3 seconds.
					Assert.False(Pdl.Wait(() => P.Items.Values.Cast<Item>().Any(I => I.Name == "off.txt"), 3));
					P.Click("AutoloadMenuItem_Click");
					Pdl.Write("again.txt");
					Assert.True(Pdl.Wait(() => P.Items.Values.Cast<Item>().Any(I => I.Name == "again.txt")));
				}
			});
		}

		/// <summary>
		/// The eight sizes that Reset Windows must restore: the client area, group boxes, item
		/// views and help box.
		/// </summary>
		static int[] Layout(Pdl P)
		{
			return new[] { P.Form.ClientSize.Width, P.Form.ClientSize.Height, P.Get<GroupBox>("OrganizeGroupBox").Width,
				P.Get<GroupBox>("StandardBox").Height, P.ItemView.Height, P.Get<TextBox>("CategorizeHelpView").Width,
				P.Get<GroupBox>("FilterGroupBox").Width, P.Get<ListView>("FilterItemView").Height };
		}

		static void Rearrange(Pdl P)
		{
			P.Form.ClientSize = new Size(P.Form.ClientSize.Width + 120, P.Form.ClientSize.Height + 80);
			P.Get<GroupBox>("OrganizeGroupBox").Width += 40;
			// The splitter handlers are called with zero arguments so that the form takes in the
			// changed sizes.
			P.Click("OrganizeTabSplitter_SplitterMoved", new SplitterEventArgs(0, 0, 0, 0));
			P.ItemView.Height -= 30;
			P.Click("OrganizeItemSplitter_SplitterMoved", new SplitterEventArgs(0, 0, 0, 0));
			// Pumps pending layout before Layout reads the sizes.
			Application.DoEvents();
		}

		[Fact]
		public void ResetWindowsGivesBackTheStartSizes()
		{
			Pdl.Run(() =>
			{
				int[] Start;
				using (Pdl P = Pdl.Start())
				{
					Start = Layout(P);
					Rearrange(P);
					Assert.NotEqual(Start, Layout(P));
					// The rearranged layout is saved before the reset, for the second start to
					// load.
					P.Click("SaveMenuItem_Click");
					P.Click("ResetWindowsMenuItem_Click");
					Assert.Equal(Start, Layout(P));
				}
				using (Pdl P = Pdl.Start(false))
				{
					// The second start loads the saved, rearranged layout, so it differs from the
					// start sizes.
					Assert.NotEqual(Start, Layout(P));
					Rearrange(P);
					P.Click("ResetWindowsMenuItem_Click");
					Assert.Equal(Start, Layout(P));
					// Later resizes and the next save go on from the reset layout.
					P.Click("SaveMenuItem_Click");
					// The saved OrganizeWidth is the reset value Start[2], not the rearranged one.
					Assert.Contains("<OrganizeWidth Value=\"" + Start[2] + "\" />", File.ReadAllText(Path.Combine(Pdl.Data, "PDL.xml")));
				}
			});
		}
	}
}
