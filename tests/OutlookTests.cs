/*
 * Checks how the library files, imports and launches Outlook mails from a mail store made of
 * folders of .msg text files beside the tests' HOME. The constructor rebuilds that store before
 * each test and points PDL_OUTLOOK_STORE at it, and Dispose clears the variable. Each test runs
 * through Pdl.Run on an STA thread and starts a fresh Form1. It then calls private members by
 * reflection, arming Pdl.Modal before any call that opens a dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Personal_Data_Librarian.Tests
{
	/// <summary>Outlook through the stand-in of stubs/, with a store of the test's own.</summary>
	public class OutlookTests : IDisposable
	{
		/// <summary>
		/// Store sits in HOME's parent, so the emptying of HOME in Pdl.Start leaves it in place.
		/// </summary>
		static readonly string Store = Path.Combine(Path.GetDirectoryName(Pdl.Home), "store");

		public OutlookTests()
		{
			if (Directory.Exists(Store))
				Directory.Delete(Store, true);
			string Inbox = Path.Combine(Store, "Personal Folders", "Inbox");
			Directory.CreateDirectory(Inbox);
			// hello.msg carries two recipients and two categories, each expected under its own
			// attribute value in the first test.
			File.WriteAllLines(Path.Combine(Inbox, "hello.msg"), new[] { "From: Zoe Miller", "To: Al Smith; Bea Jones",
				"Subject: Hello", "Received: 2024-03-05 10:00", "Sent: 2024-03-04 09:00", "Categories: Work, Travel" });
			// A second Inbox mail with few headers, so the Inbox holds two mails.
			File.WriteAllLines(Path.Combine(Inbox, "later.msg"), new[] { "From: Yan", "Subject: Later" });
			Directory.CreateDirectory(Path.Combine(Store, "Personal Folders", "Sent Items"));
			File.WriteAllLines(Path.Combine(Store, "Personal Folders", "Sent Items", "sent.msg"), new[] { "To: Zoe Miller", "Subject: Sent" });
			Environment.SetEnvironmentVariable("PDL_OUTLOOK_STORE", Store);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("PDL_OUTLOOK_STORE", null);
		}

		static Outlook.MAPIFolder Inbox()
		{
			return new Outlook.Application().GetNamespace("MAPI").Folders["Personal Folders"].Folders["Inbox"];
		}

		[Fact]
		public void AnOutlookMailIsFiledUnderItsAttributes()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Outlook.MAPIFolder Folder = Inbox();
					// Of the Inbox's two mails, only hello.msg has the subject Hello.
					object Mail = Folder.Items.Cast<object>().Single(M => ((Outlook.MailItem)M).Subject == "Hello");
					// AddOutlookItem releases the COM object it filed; Mono refuses that for anything but a real COM object.
					Assert.Throws<ArgumentException>(() => P.Call("AddOutlookItem", Folder, Mail, P.Categories.Goto("Outlook")));
					Item I = P.Items.Values.Cast<Item>().Single();
					Assert.Equal("Outlook email", I.Type);
					Assert.Equal("Hello", I.Name);
					Assert.Equal("Zoe Miller", I.From);
					Assert.Equal(Store, I.StoreID);
					Assert.Contains(I, P.Categories.Goto("Outlook").Items.Values.Cast<Item>());
					Assert.Contains(I, Pdl.Find(P.Attributes, "From", "Z", "Zoe Miller").Items.Values.Cast<Item>());
					Assert.Contains(I, Pdl.Find(P.Attributes, "To", "A", "Al Smith").Items.Values.Cast<Item>());
					Assert.Contains(I, Pdl.Find(P.Attributes, "To", "B", "Bea Jones").Items.Values.Cast<Item>());
					// Dates are filed by year, then month and day, each as two characters with a
					// leading space: 2024-03-05 gives 2024, " 3", " 5".
					Assert.Contains(I, Pdl.Find(P.Attributes, "Received", "2024", " 3", " 5").Items.Values.Cast<Item>());
					Assert.Contains(I, Pdl.Find(P.Attributes, "Sent", "2024", " 3", " 4").Items.Values.Cast<Item>());
					Assert.Contains(I, Pdl.Find(P.Attributes, "Categories", "Travel").Items.Values.Cast<Item>());
					Assert.Contains(I, Pdl.Find(P.Attributes, "Type", "Outlook email").Items.Values.Cast<Item>());
					// A newly filed item is also listed in the temporary New to PDL category.
					Assert.Contains(I, P.Temporary.Goto("New to PDL").Items.Values.Cast<Item>());
				}
			});
		}

		[Theory]
		[InlineData("LoadInboxMenuItem_Click", "Inbox", false)]
		[InlineData("LoadOutboxMenuItem_Click", "Sent Items", false)]
		[InlineData("LoadOutboxMenuItem_Click", "Sent Items", true)]
		public void TheInboxAndSentItemsImportsStopAtMonosRelease(string Handler, string Folder, bool FirstTryFails)
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					if (FirstTryFails)
					{
						// An Outlook without a profile fails: the import tries again with a new Outlook.
						Environment.SetEnvironmentVariable("PDL_OUTLOOK_STORE", null);
						P.Set("Outlook", new Outlook.ApplicationClass());
						// The variable is restored at once so the retry finds the test store.
						Environment.SetEnvironmentVariable("PDL_OUTLOOK_STORE", Store);
					}
					// Modal is armed before the click because the message box blocks the click
					// until the timer presses OK.
					Func<string> Shown = Pdl.Modal("OK");
					P.Click(Handler);
					Assert.Contains("Unable to invoke Outlook", Shown());
					// Either folder ends with one filed item: Sent Items has one mail, and the
					// Inbox import stops after its first.
					Assert.Single(Pdl.Find(P.Categories, "Outlook", Folder).Items);
				}
			});
		}

		[Theory]
		[InlineData("ImportOutlookFolderButton_Click")]
		[InlineData("ImportOutlookMenuItem_Click")]
		public void ImportOutlookFolderFilesTheChosenFolderUntilMonosRelease(string Handler)
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					// Cancel imports nothing.
					Form Browser = null;
					// Browser is captured so the test can check that the cancelled dialog was
					// disposed.
					Pdl.Modal("Cancel", Dialog => Browser = Dialog);
					P.Click(Handler);
					Assert.True(Browser.IsDisposed);
					Assert.Empty(P.Items);
					Pdl.Modal("OK", Dialog =>
					{
						TreeView Tree = Pdl.All(Dialog).OfType<TreeView>().Single();
						// Nodes[0] is the Personal Folders root, and Inbox is picked among its
						// children.
						Tree.SelectedNode = Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(N => N.Text == "Inbox");
					});
					// The import files the Inbox's first mail and then throws at the release,
					// leaving one item in Outlook/Inbox and one in New to PDL.
					Assert.Throws<ArgumentException>(() => P.Click(Handler));
					Assert.Single(Pdl.Find(P.Categories, "Outlook", "Inbox").Items);
					Assert.Single(P.Temporary.Goto("New to PDL").Items);
				}
			});
		}

		[Fact]
		public void LaunchOfASavedMailOpensItInOutlook()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Outlook.MAPIFolder Folder = Inbox();
					// Filed with no category; the item stays in Items despite the exception, and
					// the save keeps it.
					Assert.Throws<ArgumentException>(() => P.Call("AddOutlookItem", Folder, Folder.Items.Cast<object>().First(), null));
					P.Click("SaveMenuItem_Click");
				}
				// Start(false) keeps HOME, so the saved library is loaded back.
				using (Pdl P = Pdl.Start(false))
				{
					Item Mail = P.Items.Values.Cast<Item>().Single();
					StringWriter Output = new StringWriter();
					TextWriter Before = Console.Out;
					// Launch reports on standard output, so Console.Out is swapped, and the
					// finally block restores it even if Launch throws.
					Console.SetOut(Output);
					try
					{
						P.Call("Launch", Mail);
					}
					finally
					{
						Console.SetOut(Before);
					}
					Assert.Contains("Outlook displays " + Mail.ID, Output.ToString());
					Assert.Contains("Subject: " + Mail.Subject, Output.ToString());

					// A mail that is gone from the store.
					File.Delete(Path.Combine(Store, Mail.ID));
					Func<string> Shown = Pdl.Modal("OK");
					P.Call("Launch", Mail);
					Assert.Contains("could not be launched", Shown());
				}
			});
		}
	}
}
