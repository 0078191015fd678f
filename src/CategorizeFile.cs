using System;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Made after a file of a watched folder was added; never shown.
	/// </summary>
	public class CategorizeFile : System.Windows.Forms.Form
	{
		public CategorizeFile()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			// 
			// CategorizeFile
			// 
			this.Name = "CategorizeFile";
			this.Text = "Categorize File";
		}
	}
}
