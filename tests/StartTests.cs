using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Personal_Data_Librarian.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartMakesTheTreesAndTheDataFolder()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Assert.Equal("Personal Data Librarian - Limited Release, Time-Limited Trial Version", P.Form.Text);
					Assert.Equal(new[] { "Categorize", "Find", "Watch" }, P.Get<TabControl>("TabControl").TabPages.Cast<TabPage>().Select(T => T.Text));
					Assert.Equal(new[] { "Static", "Temporary" }, P.Get<TreeView>("StandardView").Nodes.Cast<TreeNode>().Select(N => N.Text));
					Assert.Contains("Access", P.Attributes.Node.Nodes.Cast<TreeNode>().Select(N => N.Text));
					Assert.Equal(new[] { "Find Results", "Last Import", "New to PDL", "Uncategorized Items" },
						P.Temporary.Node.Nodes.Cast<TreeNode>().Select(N => N.Text));
					Assert.Equal(new[] { "Files", "Outlook" }, P.Categories.Node.Nodes.Cast<TreeNode>().Select(N => N.Text));
					Assert.True(Directory.Exists(Pdl.Data));

					// The window's first activation shows the welcome, once.
					Func<string> Shown = Pdl.Modal("OK");
					P.Click("Form1_Activated");
					Assert.Contains("Welcome to Personal Data Librarian", Shown());
					Func<string> Again = Pdl.Modal("OK");
					P.Click("Form1_Activated");
					// The second activation shows no dialog.
					Assert.Null(Again());
				}
			});
		}
	
		[Fact]
		public void AnItemsFileThatCantBeReadIsNotHeldOpen()
		{
			// An earlier PDL's items file, in the working folder, with a length that is no number.
			string Old = Path.Combine(Environment.CurrentDirectory, "Personal_Data_Librarian.items");
			File.WriteAllText(Old, "<Items><Item Length=\"long\" /></Items>");
			try
			{
				Pdl.Run(() =>
				{
					// This exclusive open succeeds only if PDL let go of the bad file.
					using (Pdl P = Pdl.Start())
					using (new FileStream(Old, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
						Assert.Empty(P.Items);
				});
			}
			finally
			{
				File.Delete(Old);
			}
		}

		[Fact]
		public void AboutShowsTheVersionAndTheTrialsEnd()
		{
			Pdl.Run(() =>
			{
				using (Pdl P = Pdl.Start())
				{
					Form About = null;
					// The dialog is kept to check that OK disposes it.
					Func<string> Shown = Pdl.Modal("OK", Dialog => About = Dialog);
					P.Click("AboutMenuItem_Click");
					Assert.Contains("Version 1.0.4", Shown());
					Assert.Contains("Trial, Expires " + DateTime.Parse(P.Get<string>("Expiration")), Shown());
					Assert.True(About.IsDisposed);
				}
			});
		}

		/// <summary>A saved library whose trial ends at Expiration.</summary>
		static string SavedWithExpiration(DateTime Expiration)
		{
			using (Pdl P = Pdl.Start())
			{
				// Expiration is held as text, written here with the current culture.
				P.Set("Expiration", Expiration.ToString());
				P.Click("SaveMenuItem_Click");
			}
			return File.ReadAllText(Path.Combine(Pdl.Data, "PDL.xml"));
		}

		[Fact]
		public void AnExpiredTrialClosesWithoutSaving()
		{
			Pdl.Run(() =>
			{
				string Saved = SavedWithExpiration(DateTime.Now.AddDays(-1));
				Func<string> Shown = Pdl.Modal("OK");
				// A bare Form1 is used here, since the window closes inside its own Load.
				Form1 Form = new Form1();
				// Form1_Load closes the window; Mono's Show then trips over it (a NullReferenceException in
				// XplatUIX11.SetMenu), where .NET just ends. Either way the program is over.
				Exception Failure = Record.Exception(() => Form.Show());
				Assert.True(Failure == null || Failure is NullReferenceException);
				Assert.Contains("trial period of Personal Data Librarian has ended", Shown());
				Assert.True(Form.IsDisposed);
				// The file is byte for byte the one saved before, so the expired run wrote
				// nothing.
				Assert.Equal(Saved, File.ReadAllText(Path.Combine(Pdl.Data, "PDL.xml")));
			});
		}

		[Fact]
		public void ATrialEndingWithinAWeekNagsAndGoesOn()
		{
			Pdl.Run(() =>
			{
				// Three days left is within the seven-day warning.
				SavedWithExpiration(DateTime.Now.AddDays(3));
				Func<string> Shown = Pdl.Modal("OK");
				using (Pdl P = Pdl.Start(false))
				{
					Assert.Contains("ends within seven days", Shown());
					Assert.False(P.Form.IsDisposed);
					Assert.NotNull(P.Categories.Goto("Files"));
				}
			});
		}
	}
}
