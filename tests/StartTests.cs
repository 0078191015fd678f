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
				}
			});
		}
	}
}
