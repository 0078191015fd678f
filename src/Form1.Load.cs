/*
 * Runs once when the form loads: it tries to start an Outlook automation session, sets up the
 * category tree views, records the starting sizes of the resizable controls, and makes sure a
 * "Personal Data Librarian" folder exists under the user's documents folder. It then builds the
 * three category roots (user "Categories", "Static" and "Temporary") in one of two ways: by
 * reading a saved XML file through ReadXMLFile, or by creating a built-in default tree. The code
 * chooses among PDL.xml, PDLAutosave.xml and the backup PDLSave.xml by file times and by asking
 * the user, and after a failed read it offers the next file, a fresh default tree, or closing the
 * form. After loading, it makes sure the required temporary categories exist, rebuilds the filter
 * list's columns from FilterColumns, starts a five-second save timer, and applies the trial expiry
 * check. The root categories, FilterColumns and SaveOnExit are form fields, so whichever branch
 * runs must leave them set for the code after it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Load handler. The order matters: control sizes are captured before anything changes the
		/// layout, the data folder is checked before any file in it is read, and the root
		/// categories must be set, by ReadXMLFile or by a default-tree block, before the expand and
		/// lookup steps near the end dereference them.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{

			// Creating Outlook.Application goes through COM automation and throws when Outlook
			// cannot be started. The catch turns that into a null field, so any code that uses
			// Outlook later has to allow for it being null.
			try
			{
				Outlook = new Outlook.Application();
			}
			catch(Exception)
			{
				Outlook = null;
			}
			// ShowAlways lets the category tooltip appear even while the form is not the active
			// window.
			CategoryTip.ShowAlways = true;
			UserView.CheckBoxes	= true;
			// With a tab as PathSeparator, TreeNode.FullPath joins node texts with tabs. A
			// category name that contains a backslash, the default separator, then cannot be
			// mistaken for two path levels.
			UserView.PathSeparator				= "\t";
			FilterUserView.CheckBoxes			= true;
			FilterUserView.PathSeparator		= "\t";
			// A sorted tree keeps sibling nodes in alphabetical order, so the creation order of
			// the default static and temporary categories below does not set their display order.
			StandardView.Sorted = true;
			StandardView.PathSeparator			= "\t";
			FilterStandardView.CheckBoxes 		= true;
			FilterStandardView.Sorted			= true;
			FilterStandardView.PathSeparator	= "\t";
			// Temp1 is a scratch handle that is reassigned for each category created or looked up.
			// Only its last value matters: it is the "Last Import" category when its items are
			// cleared near the end.
			Category Temp1 = null;
			// The Old* fields store the tab-page sizes as the form opened, before any resize. They
			// are recorded here, ahead of every other layout change in this method.
			OrganizeTabPageOldWidth							= OrganizeTabPage.Width;
			OrganizeTabPageOldHeight						= OrganizeTabPage.Height;
			FilterTabPageOldWidth							= FilterTabPage.Width;
			FilterTabPageOldHeight							= FilterTabPage.Height;
			// Each chained assignment starts the Old and Current value of a control dimension at
			// the same number. For example, a group box 300 pixels wide gets 300 in both fields.
			OrganizeGroupBoxOldWidth = OrganizeGroupBoxCurrentWidth			= OrganizeGroupBox.Width;
			FilterGroupBoxOldWidth = FilterGroupBoxCurrentWidth				= FilterGroupBox.Width;
			StandardViewOldHeight = StandardViewCurrentHeight				= StandardBox.Height;
			FilterStandardViewOldHeight = FilterStandardViewCurrentHeight	= FilterStandardBox.Height;
			ItemViewOldHeight = ItemViewCurrentHeight						= ItemView.Height;
			FilterItemViewOldHeight = FilterItemViewCurrentHeight			= FilterItemView.Height;
			CategorizeHelpNotesBoxOldWidth = CategorizeHelpNotesBoxCurrentWidth = CategorizeHelpNotesBox.Width;
			CategorizeHelpViewOldWidth = CategorizeHelpViewCurrentWidth		= CategorizeHelpView.Width;
			FindHelpNotesBoxOldWidth = FindHelpNotesBoxCurrentWidth			= FindHelpNotesBox.Width;
			FindHelpViewOldWidth = FindHelpViewCurrentWidth					= FindHelpView.Width;
			// The starting client area, kept separately from the per-control sizes.
			ClientSizeWidth = ClientSize.Width;
			ClientSizeHeight = ClientSize.Height;
			// A third copy of each control dimension, also taken from the controls before any
			// layout change.
			OrganizeGroupBoxWidth = OrganizeGroupBox.Width;
			FilterGroupBoxWidth = FilterGroupBox.Width;
			StandardBoxHeight = StandardBox.Height;
			FilterStandardBoxHeight = FilterStandardBox.Height;
			ItemViewHeight = ItemView.Height;
			FilterItemViewHeight = FilterItemView.Height;
			CategorizeHelpNotesBoxWidth = CategorizeHelpNotesBox.Width;
			CategorizeHelpViewWidth = CategorizeHelpView.Width;
			FindHelpNotesBoxWidth = FindHelpNotesBox.Width;
			FindHelpViewWidth = FindHelpView.Width;


			// The data folder is the documents folder (SpecialFolder.Personal) plus "\Personal
			// Data Librarian". All three XML files used below live in it.
			if(!System.IO.Directory.Exists( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian"))
			{
				// Directory.CreateDirectory creates the folder and returns its DirectoryInfo.
				// DirectoryInfo.Create on a folder that already exists does nothing.
				System.IO.DirectoryInfo Newdir = System.IO.Directory.CreateDirectory( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian");
				try
				{
					Newdir.Create();
				}
				catch(Exception)
				{
					// Every abort point in this method clears SaveOnExit before calling Close().
					MessageBox.Show("Unable to create the Personal Data Librarian folder in your documents folder");
					SaveOnExit = false;
					Close();
				}
			}
			// Splitting on '\n' turns each "\n\n" into an empty element, which shows as a blank
			// line. For example, "A\n\nB" becomes {"A", "", "B"}, three lines in the text box.
			CategorizeHelpView.Lines =
				("Welcome to the Personal Data Librarian\n\n" +
				"Right click on a category to create a subcategory.\n\n" +
				"Drag files from Windows Explorer to import files.\n\n" +
				"Drag items and folders from Outlook to import items.\n\n" +
				"Drag URLs from your browser to import URLs.").Split(new Char[] {'\n'});
			
			// Only PDL.xml is tested here. When it is missing, the method builds the default tree
			// even if PDLAutosave.xml or PDLSave.xml is present, and none of them is read.
			if(!System.IO.File.Exists( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml"))
			{
				// A null parent makes this a root category. Its Node goes into StandardView and
				// its FilterNode into FilterStandardView, and each node's Tag points back to the
				// Category so that code working from a tree node can reach the Category object.
				RootStandardCategory = new Category("Static",null);
				RootStandardCategory.Notes = "The root of all static attributes";
				RootStandardCategory.Node = StandardView.Nodes.Add("Static");
				RootStandardCategory.Node.Tag=RootStandardCategory;
				RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
				RootStandardCategory.FilterNode.Tag=RootStandardCategory;
				// The standard root starts with an empty column table.
				RootStandardCategory.Columns = new Hashtable(); 
				// The temporary root is a second top-level node in the same two trees as "Static",
				// so both roots share StandardView and FilterStandardView.
				RootTemporaryCategory = new Category("Temporary",null);
				RootTemporaryCategory.Notes = "The root of all temporary attributes";
				RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
				RootTemporaryCategory.Node.Tag=RootTemporaryCategory;
				RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
				RootTemporaryCategory.FilterNode.Tag=RootTemporaryCategory;
				RootTemporaryCategory.Columns = new Hashtable();
				// Passing a parent to the constructor attaches the child under that root. The
				// constructor also gives the child its tree nodes: the "Find Results" fallback
				// near the end removes a FilterNode immediately after construction. The default
				// tree has 16 children under "Static" and 4 under "Temporary".
				Temp1 = new Category("Access",RootStandardCategory);
				Temp1.Notes	= "The date the item was last accessed";
				Temp1 = new Category("First Name",RootStandardCategory);
				Temp1.Notes	= "First name";
				Temp1 = new Category("Last Name",RootStandardCategory);
				Temp1.Notes	= "Last name";
				Temp1 = new Category("Company",RootStandardCategory);
				Temp1.Notes	= "Company name";
				Temp1 = new Category("Categories",RootStandardCategory);
				Temp1.Notes	= "Outlook categories";
				Temp1 = new Category("Creation",RootStandardCategory);
				Temp1.Notes	= "The date the item was created";
				Temp1 = new Category("Extension",RootStandardCategory);
				Temp1.Notes	= "The extension of the item";
				// "Find Results", "Last Import", "New to PDL" and "Uncategorized Items" go under
				// the temporary root. The same four are re-created near the end if a loaded file
				// lacks them.
				Temp1 = new Category("Find Results",RootTemporaryCategory);
				Temp1.Notes	= "The results from the last find settings";
				Temp1 = new Category("From",RootStandardCategory);
				Temp1.Notes	= "The sender of the message";
				Temp1 = new Category("Last Import",RootTemporaryCategory);
				Temp1.Notes	= "Latest imported items";
				Temp1 = new Category("Length",RootStandardCategory);
				Temp1.Notes	= "The length of the item";
				Temp1 = new Category("Modified",RootStandardCategory);
				Temp1.Notes	= "The date the item was last modified";
				Temp1 = new Category("New to PDL",RootTemporaryCategory);
				Temp1.Notes	= "New imported items";
				Temp1 = new Category("Organized",RootStandardCategory);
				Temp1.Notes	= "The date the item was importen into Personal Data Librarian";
				Temp1 = new Category("Path",RootStandardCategory);
				Temp1.Notes	= "The path of the item";
				Temp1 = new Category("Received",RootStandardCategory);
				Temp1.Notes	= "The date the message was received";
				Temp1 = new Category("Sent",RootStandardCategory);
				Temp1.Notes	= "The date the message was sent";
				Temp1 = new Category("To",RootStandardCategory);
				Temp1.Notes	= "The recipient of the message";
				Temp1 = new Category("Type",RootStandardCategory);
				Temp1.Notes	= "The item type";
				Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
				Temp1.Notes	= "Items that are not in any category";
				// The user category root lives in UserView and FilterUserView, the two trees that
				// have check boxes. Its name matches a child of "Static", but the two are in
				// separate trees.
				RootUserCategory = new Category("Categories",null);
				RootUserCategory.Notes = "The root of all categories";
				RootUserCategory.Node = UserView.Nodes.Add("Categories");
				RootUserCategory.Node.Tag=RootUserCategory;
				RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
				RootUserCategory.FilterNode.Tag=RootUserCategory;
				// Two starting user categories, "Files" and "Outlook", are created with matching
				// notes.
				Temp1 = new Category("Files",RootUserCategory);
				Temp1.Notes	= "Files";
				Temp1 = new Category("Outlook",RootUserCategory);
				Temp1.Notes	= "Outlook";
				// Column tables use 1-based consecutive integer keys. The column-building loop
				// near the end stops at the first missing key, so a table with keys 1, 2 and 4
				// shows only columns 1 and 2.
				RootUserCategory.Columns = new Hashtable(); 
				RootUserCategory.Columns.Add(1,new ItemColumn("Name",400));
				// The filter list starts with the same single "Name" column, 400 pixels wide, as
				// the user root.
				FilterColumns.Add(1,new ItemColumn("Name",400));
				// On a first run, this text replaces the welcome text set just above, so only the
				// first-run message is shown.
				CategorizeHelpView.Lines = 
					("2: Welcome to the Personal Data Librarian\n\n" +
					"This appears to be the first time you run it. We strongly recommend that you skim the manual. This is a fairly complex piece of software and you will not be aware of several important features unless you look at the manual.").Split(new Char[] {'\n'});
			}
			else
			{
				// An autosave is offered only when both files exist and PDL.xml was last written
				// strictly earlier than PDLAutosave.xml. For example, PDL.xml at 10:00 and the
				// autosave at 10:05 brings up the prompt, while equal times go straight to loading
				// PDL.xml.
				if(System.IO.File.Exists( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml")&&
					System.IO.File.Exists( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLAutosave.xml")&&
					System.IO.File.GetLastWriteTime( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml")
					< System.IO.File.GetLastWriteTime( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLAutosave.xml"))
				{
					// Yes tries the autosave first. No falls to the else branch, which runs the
					// same recovery chain starting from PDL.xml.
					if(MessageBox.Show("An automatically saved file is more recent than your most recently manually saved file. Do you want to load the automatically saved file?","Load auto saved file",MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// ReadXMLFile returns false when a file cannot be loaded. Each failure
						// moves one step down the chain: autosave, then PDL.xml, then PDLSave.xml,
						// then a default tree or closing the form.
						if(!ReadXMLFile( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLAutosave.xml"))
						{
							MessageBox.Show("The automatically saved file containing your data cannot be read. Click OK to load the most recently manually saved file","Load error");
							// After the autosave fails, PDL.xml is tried without asking. The user
							// is asked only if PDL.xml fails too.
							if(!ReadXMLFile( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml"))
							{
								// OK moves on to the backup file PDLSave.xml. Cancel builds an
								// empty default tree.
								if(MessageBox.Show("The file containing your data cannot be read. Click OK to load the file saved the previous time. Click Cancel to create a new, empty file","Load error",MessageBoxButtons.OKCancel) == DialogResult.OK)
								{
									// This is the last saved file in the chain.
									if(!ReadXMLFile( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLSave.xml"))
									{
										// Any result other than OK, meaning Cancel or dismissing
										// the box, closes the form without saving. OK builds the
										// default tree below.
										if(MessageBox.Show("The backup file containing your data cannot be read. Click OK to load a new, empty file. Click Cancel to quit the application","Load error",MessageBoxButtons.OKCancel) != DialogResult.OK)
										{
											SaveOnExit = false;
											Close();
										}
										else
										{

										// The same default tree as on a first run, without the
										// first-run help text.
										RootStandardCategory = new Category("Static",null);
										RootStandardCategory.Notes = "The root of all static attributes";
										RootStandardCategory.Node = StandardView.Nodes.Add("Static");
										RootStandardCategory.Node.Tag=RootStandardCategory;
										RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
										RootStandardCategory.FilterNode.Tag=RootStandardCategory;
										RootStandardCategory.Columns = new Hashtable(); 
										RootTemporaryCategory = new Category("Temporary",null);
										RootTemporaryCategory.Notes = "The root of all temporary attributes";
										RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
										RootTemporaryCategory.Node.Tag=RootTemporaryCategory;
										RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
										RootTemporaryCategory.FilterNode.Tag=RootTemporaryCategory;
										RootTemporaryCategory.Columns = new Hashtable();
										Temp1 = new Category("Access",RootStandardCategory);
										Temp1.Notes	= "The date the item was last accessed";
										Temp1 = new Category("First Name",RootStandardCategory);
										Temp1.Notes	= "First name";
										Temp1 = new Category("Last Name",RootStandardCategory);
										Temp1.Notes	= "Last name";
										Temp1 = new Category("Company",RootStandardCategory);
										Temp1.Notes	= "Company name";
										Temp1 = new Category("Categories",RootStandardCategory);
										Temp1.Notes	= "Outlook categories";
										Temp1 = new Category("Creation",RootStandardCategory);
										Temp1.Notes	= "The date the item was created";
										Temp1 = new Category("Extension",RootStandardCategory);
										Temp1.Notes	= "The extension of the item";
										Temp1 = new Category("Find Results",RootTemporaryCategory);
										Temp1.Notes	= "The results from the last find settings";
										Temp1 = new Category("From",RootStandardCategory);
										Temp1.Notes	= "The sender of the message";
										Temp1 = new Category("Last Import",RootTemporaryCategory);
										Temp1.Notes	= "Latest imported items";
										Temp1 = new Category("Length",RootStandardCategory);
										Temp1.Notes	= "The length of the item";
										Temp1 = new Category("Modified",RootStandardCategory);
										Temp1.Notes	= "The date the item was last modified";
										Temp1 = new Category("New to PDL",RootTemporaryCategory);
										Temp1.Notes	= "New imported items";
										Temp1 = new Category("Organized",RootStandardCategory);
										Temp1.Notes	= "The date the item was importen into Personal Data Librarian";
										Temp1 = new Category("Path",RootStandardCategory);
										Temp1.Notes	= "The path of the item";
										Temp1 = new Category("Received",RootStandardCategory);
										Temp1.Notes	= "The date the message was received";
										Temp1 = new Category("Sent",RootStandardCategory);
										Temp1.Notes	= "The date the message was sent";
										Temp1 = new Category("To",RootStandardCategory);
										Temp1.Notes	= "The recipient of the message";
										Temp1 = new Category("Type",RootStandardCategory);
										Temp1.Notes	= "The item type";
										Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
										Temp1.Notes	= "Items that are not in any category";
										RootUserCategory = new Category("Categories",null);
										RootUserCategory.Notes = "The root of all categories";
										RootUserCategory.Node = UserView.Nodes.Add("Categories");
										RootUserCategory.Node.Tag=RootUserCategory;
										RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
										RootUserCategory.FilterNode.Tag=RootUserCategory;
										Temp1 = new Category("Files",RootUserCategory);
										Temp1.Notes	= "Files";
										Temp1 = new Category("Outlook",RootUserCategory);
										Temp1.Notes	= "Outlook";
										RootUserCategory.Columns = new Hashtable(); 
										RootUserCategory.Columns.Add(1,new ItemColumn("Name",400));
										FilterColumns.Add(1,new ItemColumn("Name",400));
										}
									}
									else
									{
										// The backup loaded, so it is copied over PDL.xml
										// (overwrite allowed). The next start then finds a
										// readable primary file. A failed copy is ignored because
										// the data is already in memory.
										try
										{
											System.IO.File.Copy( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLSave.xml", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml",true);
										}
										catch(Exception)
										{
										}
									}
								}
								else
								{
							
									// The user chose Cancel at the backup offer, so an empty
									// default tree is built instead.
									RootStandardCategory = new Category("Static",null);
									RootStandardCategory.Notes = "The root of all static attributes";
									RootStandardCategory.Node = StandardView.Nodes.Add("Static");
									RootStandardCategory.Node.Tag=RootStandardCategory;
									RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
									RootStandardCategory.FilterNode.Tag=RootStandardCategory;
									RootStandardCategory.Columns = new Hashtable(); 
									RootTemporaryCategory = new Category("Temporary",null);
									RootTemporaryCategory.Notes = "The root of all temporary attributes";
									RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
									RootTemporaryCategory.Node.Tag=RootTemporaryCategory;
									RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
									RootTemporaryCategory.FilterNode.Tag=RootTemporaryCategory;
									RootTemporaryCategory.Columns = new Hashtable();
									Temp1 = new Category("Access",RootStandardCategory);
									Temp1.Notes	= "The date the item was last accessed";
									Temp1 = new Category("First Name",RootStandardCategory);
									Temp1.Notes	= "First name";
									Temp1 = new Category("Last Name",RootStandardCategory);
									Temp1.Notes	= "Last name";
									Temp1 = new Category("Company",RootStandardCategory);
									Temp1.Notes	= "Company name";
									Temp1 = new Category("Categories",RootStandardCategory);
									Temp1.Notes	= "Outlook categories";
									Temp1 = new Category("Creation",RootStandardCategory);
									Temp1.Notes	= "The date the item was created";
									Temp1 = new Category("Extension",RootStandardCategory);
									Temp1.Notes	= "The extension of the item";
									Temp1 = new Category("Find Results",RootTemporaryCategory);
									Temp1.Notes	= "The results from the last find settings";
									Temp1 = new Category("From",RootStandardCategory);
									Temp1.Notes	= "The sender of the message";
									Temp1 = new Category("Last Import",RootTemporaryCategory);
									Temp1.Notes	= "Latest imported items";
									Temp1 = new Category("Length",RootStandardCategory);
									Temp1.Notes	= "The length of the item";
									Temp1 = new Category("Modified",RootStandardCategory);
									Temp1.Notes	= "The date the item was last modified";
									Temp1 = new Category("New to PDL",RootTemporaryCategory);
									Temp1.Notes	= "New imported items";
									Temp1 = new Category("Organized",RootStandardCategory);
									Temp1.Notes	= "The date the item was importen into Personal Data Librarian";
									Temp1 = new Category("Path",RootStandardCategory);
									Temp1.Notes	= "The path of the item";
									Temp1 = new Category("Received",RootStandardCategory);
									Temp1.Notes	= "The date the message was received";
									Temp1 = new Category("Sent",RootStandardCategory);
									Temp1.Notes	= "The date the message was sent";
									Temp1 = new Category("To",RootStandardCategory);
									Temp1.Notes	= "The recipient of the message";
									Temp1 = new Category("Type",RootStandardCategory);
									Temp1.Notes	= "The item type";
									Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
									Temp1.Notes	= "Items that are not in any category";
									RootUserCategory = new Category("Categories",null);
									RootUserCategory.Notes = "The root of all categories";
									RootUserCategory.Node = UserView.Nodes.Add("Categories");
									RootUserCategory.Node.Tag=RootUserCategory;
									RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
									RootUserCategory.FilterNode.Tag=RootUserCategory;
									Temp1 = new Category("Files",RootUserCategory);
									Temp1.Notes	= "Files";
									Temp1 = new Category("Outlook",RootUserCategory);
									Temp1.Notes	= "Outlook";
									RootUserCategory.Columns = new Hashtable(); 
									RootUserCategory.Columns.Add(1,new ItemColumn("Name",400));
									FilterColumns.Add(1,new ItemColumn("Name",400));
								}
							}
						}
					}
					else
					{
						// The user declined the autosave. Loading starts from PDL.xml and, if that
						// fails, follows the same backup-then-default chain.
						if(!ReadXMLFile( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml"))
						{
							// OK tries PDLSave.xml. Cancel builds the default tree.
							if(MessageBox.Show("The file containing your data cannot be read. Click OK to load the file saved the previous time. Click Cancel to create a new, empty file","Load error",MessageBoxButtons.OKCancel) == DialogResult.OK)
							{
								// The backup is read only after the user agrees to it.
								if(!ReadXMLFile( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLSave.xml"))
								{
									// Anything but OK closes the form without saving.
									if(MessageBox.Show("The backup file containing your data cannot be read. Click OK to load a new, empty file. Click Cancel to quit the application","Load error",MessageBoxButtons.OKCancel) != DialogResult.OK)
									{
										SaveOnExit = false;
										Close();
									}
									else
									{

									// A fresh default tree is built after the backup read fails
									// and the user accepts an empty file.
									RootStandardCategory = new Category("Static",null);
									RootStandardCategory.Notes = "The root of all static attributes";
									RootStandardCategory.Node = StandardView.Nodes.Add("Static");
									RootStandardCategory.Node.Tag=RootStandardCategory;
									RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
									RootStandardCategory.FilterNode.Tag=RootStandardCategory;
									RootStandardCategory.Columns = new Hashtable(); 
									RootTemporaryCategory = new Category("Temporary",null);
									RootTemporaryCategory.Notes = "The root of all temporary attributes";
									RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
									RootTemporaryCategory.Node.Tag=RootTemporaryCategory;
									RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
									RootTemporaryCategory.FilterNode.Tag=RootTemporaryCategory;
									RootTemporaryCategory.Columns = new Hashtable();
									Temp1 = new Category("Access",RootStandardCategory);
									Temp1.Notes	= "The date the item was last accessed";
									Temp1 = new Category("First Name",RootStandardCategory);
									Temp1.Notes	= "First name";
									Temp1 = new Category("Last Name",RootStandardCategory);
									Temp1.Notes	= "Last name";
									Temp1 = new Category("Company",RootStandardCategory);
									Temp1.Notes	= "Company name";
									Temp1 = new Category("Categories",RootStandardCategory);
									Temp1.Notes	= "Outlook categories";
									Temp1 = new Category("Creation",RootStandardCategory);
									Temp1.Notes	= "The date the item was created";
									Temp1 = new Category("Extension",RootStandardCategory);
									Temp1.Notes	= "The extension of the item";
									Temp1 = new Category("Find Results",RootTemporaryCategory);
									Temp1.Notes	= "The results from the last find settings";
									Temp1 = new Category("From",RootStandardCategory);
									Temp1.Notes	= "The sender of the message";
									Temp1 = new Category("Last Import",RootTemporaryCategory);
									Temp1.Notes	= "Latest imported items";
									Temp1 = new Category("Length",RootStandardCategory);
									Temp1.Notes	= "The length of the item";
									Temp1 = new Category("Modified",RootStandardCategory);
									Temp1.Notes	= "The date the item was last modified";
									Temp1 = new Category("New to PDL",RootTemporaryCategory);
									Temp1.Notes	= "New imported items";
									Temp1 = new Category("Organized",RootStandardCategory);
									Temp1.Notes	= "The date the item was importet into Personal Data Librarian";
									Temp1 = new Category("Path",RootStandardCategory);
									Temp1.Notes	= "The path of the item";
									Temp1 = new Category("Received",RootStandardCategory);
									Temp1.Notes	= "The date the message was received";
									Temp1 = new Category("Sent",RootStandardCategory);
									Temp1.Notes	= "The date the message was sent";
									Temp1 = new Category("To",RootStandardCategory);
									Temp1.Notes	= "The recipient of the message";
									Temp1 = new Category("Type",RootStandardCategory);
									Temp1.Notes	= "The item type";
									Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
									Temp1.Notes	= "Items that are not in any category";
									RootUserCategory = new Category("Categories",null);
									RootUserCategory.Notes = "The root of all categories";
									RootUserCategory.Node = UserView.Nodes.Add("Categories");
									RootUserCategory.Node.Tag=RootUserCategory;
									RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
									RootUserCategory.FilterNode.Tag=RootUserCategory;
									Temp1 = new Category("Files",RootUserCategory);
									Temp1.Notes	= "Files";
									Temp1 = new Category("Outlook",RootUserCategory);
									Temp1.Notes	= "Outlook";
									RootUserCategory.Columns = new Hashtable(); 
									RootUserCategory.Columns.Add(1,new ItemColumn("Name",400));
									FilterColumns.Add(1,new ItemColumn("Name",400));
									}
								}
								else
								{
									// The backup loaded, so it replaces PDL.xml. Copy errors are
									// swallowed.
									try
									{
										System.IO.File.Copy( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLSave.xml", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml",true);
									}
									catch(Exception)
									{
									}
								}
							}
							else
							{
							
								// The default tree is built because the user chose Cancel when
								// PDL.xml could not be read.
								RootStandardCategory = new Category("Static",null);
								RootStandardCategory.Notes = "The root of all static attributes";
								RootStandardCategory.Node = StandardView.Nodes.Add("Static");
								RootStandardCategory.Node.Tag=RootStandardCategory;
								RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
								RootStandardCategory.FilterNode.Tag=RootStandardCategory;
								RootStandardCategory.Columns = new Hashtable(); 
								RootTemporaryCategory = new Category("Temporary",null);
								RootTemporaryCategory.Notes = "The root of all temporary attributes";
								RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
								RootTemporaryCategory.Node.Tag=RootTemporaryCategory;
								RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
								RootTemporaryCategory.FilterNode.Tag=RootTemporaryCategory;
								RootTemporaryCategory.Columns = new Hashtable();
								Temp1 = new Category("Access",RootStandardCategory);
								Temp1.Notes	= "The date the item was last accessed";
								Temp1 = new Category("First Name",RootStandardCategory);
								Temp1.Notes	= "First name";
								Temp1 = new Category("Last Name",RootStandardCategory);
								Temp1.Notes	= "Last name";
								Temp1 = new Category("Company",RootStandardCategory);
								Temp1.Notes	= "Company name";
								Temp1 = new Category("Categories",RootStandardCategory);
								Temp1.Notes	= "Outlook categories";
								Temp1 = new Category("Creation",RootStandardCategory);
								Temp1.Notes	= "The date the item was created";
								Temp1 = new Category("Extension",RootStandardCategory);
								Temp1.Notes	= "The extension of the item";
								Temp1 = new Category("Find Results",RootTemporaryCategory);
								Temp1.Notes	= "The results from the last find settings";
								Temp1 = new Category("From",RootStandardCategory);
								Temp1.Notes	= "The sender of the message";
								Temp1 = new Category("Last Import",RootTemporaryCategory);
								Temp1.Notes	= "Latest imported items";
								Temp1 = new Category("Length",RootStandardCategory);
								Temp1.Notes	= "The length of the item";
								Temp1 = new Category("Modified",RootStandardCategory);
								Temp1.Notes	= "The date the item was last modified";
								Temp1 = new Category("New to PDL",RootTemporaryCategory);
								Temp1.Notes	= "New imported items";
								Temp1 = new Category("Organized",RootStandardCategory);
								Temp1.Notes	= "The date the item was importen into Personal Data Librarian";
								Temp1 = new Category("Path",RootStandardCategory);
								Temp1.Notes	= "The path of the item";
								Temp1 = new Category("Received",RootStandardCategory);
								Temp1.Notes	= "The date the message was received";
								Temp1 = new Category("Sent",RootStandardCategory);
								Temp1.Notes	= "The date the message was sent";
								Temp1 = new Category("To",RootStandardCategory);
								Temp1.Notes	= "The recipient of the message";
								Temp1 = new Category("Type",RootStandardCategory);
								Temp1.Notes	= "The item type";
								Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
								Temp1.Notes	= "Items that are not in any category";
								RootUserCategory = new Category("Categories",null);
								RootUserCategory.Notes = "The root of all categories";
								RootUserCategory.Node = UserView.Nodes.Add("Categories");
								RootUserCategory.Node.Tag=RootUserCategory;
								RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
								RootUserCategory.FilterNode.Tag=RootUserCategory;
								Temp1 = new Category("Files",RootUserCategory);
								Temp1.Notes	= "Files";
								Temp1 = new Category("Outlook",RootUserCategory);
								Temp1.Notes	= "Outlook";
								RootUserCategory.Columns = new Hashtable(); 
								RootUserCategory.Columns.Add(1,new ItemColumn("Name",400));
								FilterColumns.Add(1,new ItemColumn("Name",400));
							}
						}
					}
				}
				else
				{
					// There is no newer autosave (either it is missing or PDL.xml is at least as
					// recent), so PDL.xml is loaded directly.
					if(!ReadXMLFile( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml"))
					{
						// This is the same prompt and chain as in the two branches above.
						if(MessageBox.Show("The file containing your data cannot be read. Click OK to load the file saved the previous time. Click Cancel to create a new, empty file","Load error",MessageBoxButtons.OKCancel) == DialogResult.OK)
						{
							// The backup read is reached only after OK.
							if(!ReadXMLFile( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLSave.xml"))
							{
								// Cancel here closes the form without saving. OK builds an empty
								// default tree.
								if(MessageBox.Show("The backup file containing your data cannot be read. Click OK to load a new, empty file. Click Cancel to quit the application","Load error",MessageBoxButtons.OKCancel) != DialogResult.OK)
								{
									SaveOnExit = false;
									Close();
								}
								else
								{

								// The default tree is built after both the primary file and the
								// backup fail.
								RootStandardCategory = new Category("Static",null);
								RootStandardCategory.Notes = "The root of all static attributes";
								RootStandardCategory.Node = StandardView.Nodes.Add("Static");
								RootStandardCategory.Node.Tag=RootStandardCategory;
								RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
								RootStandardCategory.FilterNode.Tag=RootStandardCategory;
								RootStandardCategory.Columns = new Hashtable(); 
								RootTemporaryCategory = new Category("Temporary",null);
								RootTemporaryCategory.Notes = "The root of all temporary attributes";
								RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
								RootTemporaryCategory.Node.Tag=RootTemporaryCategory;
								RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
								RootTemporaryCategory.FilterNode.Tag=RootTemporaryCategory;
								RootTemporaryCategory.Columns = new Hashtable();
								Temp1 = new Category("Access",RootStandardCategory);
								Temp1.Notes	= "The date the item was last accessed";
								Temp1 = new Category("First Name",RootStandardCategory);
								Temp1.Notes	= "First name";
								Temp1 = new Category("Last Name",RootStandardCategory);
								Temp1.Notes	= "Last name";
								Temp1 = new Category("Company",RootStandardCategory);
								Temp1.Notes	= "Company name";
								Temp1 = new Category("Categories",RootStandardCategory);
								Temp1.Notes	= "Outlook categories";
								Temp1 = new Category("Creation",RootStandardCategory);
								Temp1.Notes	= "The date the item was created";
								Temp1 = new Category("Extension",RootStandardCategory);
								Temp1.Notes	= "The extension of the item";
								Temp1 = new Category("Find Results",RootTemporaryCategory);
								Temp1.Notes	= "The results from the last find settings";
								Temp1 = new Category("From",RootStandardCategory);
								Temp1.Notes	= "The sender of the message";
								Temp1 = new Category("Last Import",RootTemporaryCategory);
								Temp1.Notes	= "Latest imported items";
								Temp1 = new Category("Length",RootStandardCategory);
								Temp1.Notes	= "The length of the item";
								Temp1 = new Category("Modified",RootStandardCategory);
								Temp1.Notes	= "The date the item was last modified";
								Temp1 = new Category("New to PDL",RootTemporaryCategory);
								Temp1.Notes	= "New imported items";
								Temp1 = new Category("Organized",RootStandardCategory);
								Temp1.Notes	= "The date the item was importen into Personal Data Librarian";
								Temp1 = new Category("Path",RootStandardCategory);
								Temp1.Notes	= "The path of the item";
								Temp1 = new Category("Received",RootStandardCategory);
								Temp1.Notes	= "The date the message was received";
								Temp1 = new Category("Sent",RootStandardCategory);
								Temp1.Notes	= "The date the message was sent";
								Temp1 = new Category("To",RootStandardCategory);
								Temp1.Notes	= "The recipient of the message";
								Temp1 = new Category("Type",RootStandardCategory);
								Temp1.Notes	= "The item type";
								Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
								Temp1.Notes	= "Items that are not in any category";
								RootUserCategory = new Category("Categories",null);
								RootUserCategory.Notes = "The root of all categories";
								RootUserCategory.Node = UserView.Nodes.Add("Categories");
								RootUserCategory.Node.Tag=RootUserCategory;
								RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
								RootUserCategory.FilterNode.Tag=RootUserCategory;
								Temp1 = new Category("Files",RootUserCategory);
								Temp1.Notes	= "Files";
								Temp1 = new Category("Outlook",RootUserCategory);
								Temp1.Notes	= "Outlook";
								RootUserCategory.Columns = new Hashtable(); 
								RootUserCategory.Columns.Add(1,new ItemColumn("Name",400));
								FilterColumns.Add(1,new ItemColumn("Name",400));
								}
							}
							else
							{
								// The backup loaded, so it is copied over PDL.xml and any copy
								// failure is ignored.
								try
								{
									System.IO.File.Copy( System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDLSave.xml", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Personal Data Librarian\PDL.xml",true);
								}
								catch(Exception)
								{
								}
							}
						}
						else
						{
							
							// The default tree is built because the user chose Cancel at the first
							// load error.
							RootStandardCategory = new Category("Static",null);
							RootStandardCategory.Notes = "The root of all static attributes";
							RootStandardCategory.Node = StandardView.Nodes.Add("Static");
							RootStandardCategory.Node.Tag=RootStandardCategory;
							RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
							RootStandardCategory.FilterNode.Tag=RootStandardCategory;
							RootStandardCategory.Columns = new Hashtable(); 
							RootTemporaryCategory = new Category("Temporary",null);
							RootTemporaryCategory.Notes = "The root of all temporary attributes";
							RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
							RootTemporaryCategory.Node.Tag=RootTemporaryCategory;
							RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
							RootTemporaryCategory.FilterNode.Tag=RootTemporaryCategory;
							RootTemporaryCategory.Columns = new Hashtable();
							Temp1 = new Category("Access",RootStandardCategory);
							Temp1.Notes	= "The date the item was last accessed";
							Temp1 = new Category("First Name",RootStandardCategory);
							Temp1.Notes	= "First name";
							Temp1 = new Category("Last Name",RootStandardCategory);
							Temp1.Notes	= "Last name";
							Temp1 = new Category("Company",RootStandardCategory);
							Temp1.Notes	= "Company name";
							Temp1 = new Category("Categories",RootStandardCategory);
							Temp1.Notes	= "Outlook categories";
							Temp1 = new Category("Creation",RootStandardCategory);
							Temp1.Notes	= "The date the item was created";
							Temp1 = new Category("Extension",RootStandardCategory);
							Temp1.Notes	= "The extension of the item";
							Temp1 = new Category("Find Results",RootTemporaryCategory);
							Temp1.Notes	= "The results from the last find settings";
							Temp1 = new Category("From",RootStandardCategory);
							Temp1.Notes	= "The sender of the message";
							Temp1 = new Category("Last Import",RootTemporaryCategory);
							Temp1.Notes	= "Latest imported items";
							Temp1 = new Category("Length",RootStandardCategory);
							Temp1.Notes	= "The length of the item";
							Temp1 = new Category("Modified",RootStandardCategory);
							Temp1.Notes	= "The date the item was last modified";
							Temp1 = new Category("New to PDL",RootTemporaryCategory);
							Temp1.Notes	= "New imported items";
							Temp1 = new Category("Organized",RootStandardCategory);
							Temp1.Notes	= "The date the item was importen into Personal Data Librarian";
							Temp1 = new Category("Path",RootStandardCategory);
							Temp1.Notes	= "The path of the item";
							Temp1 = new Category("Received",RootStandardCategory);
							Temp1.Notes	= "The date the message was received";
							Temp1 = new Category("Sent",RootStandardCategory);
							Temp1.Notes	= "The date the message was sent";
							Temp1 = new Category("To",RootStandardCategory);
							Temp1.Notes	= "The recipient of the message";
							Temp1 = new Category("Type",RootStandardCategory);
							Temp1.Notes	= "The item type";
							Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
							Temp1.Notes	= "Items that are not in any category";
							RootUserCategory = new Category("Categories",null);
							RootUserCategory.Notes = "The root of all categories";
							RootUserCategory.Node = UserView.Nodes.Add("Categories");
							RootUserCategory.Node.Tag=RootUserCategory;
							RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
							RootUserCategory.FilterNode.Tag=RootUserCategory;
							Temp1 = new Category("Files",RootUserCategory);
							Temp1.Notes	= "Files";
							Temp1 = new Category("Outlook",RootUserCategory);
							Temp1.Notes	= "Outlook";
							RootUserCategory.Columns = new Hashtable(); 
							RootUserCategory.Columns.Add(1,new ItemColumn("Name",400));
							FilterColumns.Add(1,new ItemColumn("Name",400));
						}
					}
				}
			}
			// Every load branch has to leave the three roots set for these calls. Expanding the
			// roots shows their first level of children in both the main and the filter trees.
			RootUserCategory.Node.Expand();
			RootStandardCategory.Node.Expand();
			RootTemporaryCategory.Node.Expand();
			RootUserCategory.FilterNode.Expand();
			RootStandardCategory.FilterNode.Expand();
			RootTemporaryCategory.FilterNode.Expand();
			// If nothing has set FilterColumns, it gets a single "Name" column, 400 pixels wide,
			// so the column loop below has at least key 1.
			if(FilterColumns == null)
			{
				FilterColumns = new Hashtable();
				FilterColumns.Add(1,new ItemColumn("Name",400));
			}
			// Goto returns null when the temporary root has no child with that name. Missing
			// required temporary categories are re-created here, so a loaded file without them
			// still ends up with all four.
			if((Temp1 =RootTemporaryCategory.Goto("Uncategorized Items")) == null)
			{
				Temp1 = new Category("Uncategorized Items",RootTemporaryCategory);
				Temp1.Notes	= "Items that are not in any category";
			}
			// The columns are cleared first so that rebuilding does not add headers next to ones
			// already present. Columns are added in key order 1, 2, 3 and so on, not in Hashtable
			// enumeration order.
			FilterItemView.Columns.Clear();
			// The loop runs while key n exists. For example, keys {1, 2, 3} give three headers
			// with the stored names and widths, and an empty table gives none.
			for(int n=1;FilterColumns.ContainsKey(n);n++)
			{
				ColumnHeader ch = new ColumnHeader();
				ch.Text	= ((ItemColumn)FilterColumns[n]).Name;
				ch.Width  = ((ItemColumn)FilterColumns[n]).Width;
				FilterItemView.Columns.Add(ch);
			}
			// When "Find Results" has to be re-created, its FilterNode is removed straight away,
			// so it appears in StandardView but not in the filter tree. Its notes wording differs
			// from the one in the default tree.
			if((Temp1 =RootTemporaryCategory.Goto("Find Results")) == null)
			{
				Temp1 = new Category("Find Results",RootTemporaryCategory);
				Temp1.FilterNode.Remove();
				Temp1.Notes	= "Results from the current find settings";
			}
			// Re-creates "New to PDL" when the loaded tree lacks it.
			if((Temp1 =RootTemporaryCategory.Goto("New to PDL")) == null)
			{
				Temp1 = new Category("New to PDL",RootTemporaryCategory);
				Temp1.Notes	= "New imported items";
			}

			// After this block Temp1 always refers to "Last Import", whether it was found or just
			// created.
			if((Temp1 =RootTemporaryCategory.Goto("Last Import")) == null)
			{
				Temp1 = new Category("Last Import",RootTemporaryCategory);
				Temp1.Notes	= "Latest imported items";
			}
			// The "Last Import" category's items are emptied on every start.
			Temp1.Items.Clear();
			// Splitting an empty string gives one empty element, so the find notes box is left
			// with a single blank line and is made read-only.
			FindNotesView.Lines = ("").Split(new Char[] {'\n'});
			FindNotesView.ReadOnly			= true;
			// Disposing the old image releases its resources before the reference is dropped. The
			// null check keeps an empty box from being disposed.
			if(FilterImageBox.Image!=null)
			{
				FilterImageBox.Image.Dispose();
				FilterImageBox.Image = null;
			}
			// The filter selection is emptied before ShowFilterItems() is called to refresh the
			// filter item display.
			FilterSelectedItems.Clear();
			ShowFilterItems();
			// The tick handler is attached here, and Form.Load runs once per form, so there is a
			// single subscription. An interval of 5000 ms means SaveTimerHandler runs every five
			// seconds.
			SaveTimer.Tick	+= new System.EventHandler(SaveTimerHandler);
			SaveTimer.Interval	= 5000;
			SaveTimer.Start();
			// The dialog opens at the documents folder, the same base folder that holds the data
			// folder.
			Dialog.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			// The autoload menu check and the watcher's event raising both come from
			// WatchMyDocuments, so the menu state matches whether DocumentWatcher reports changes.
			AutoloadMenuItem.Checked = WatchMyDocuments;
			DocumentWatcher.EnableRaisingEvents = WatchMyDocuments;
			// Release chooses the window title. The non-release title marks the trial build.
			if(Release)
			{
				Text = "Personal Data Librarian";
			}
			else
			{
				Text = "Personal Data Librarian - Limited Release, Time-Limited Trial Version";
			}
			// Trial builds compare the current time against Expiration, parsed by DateTime.Parse.
			// Release builds skip the check entirely.
			if(!Release)
			{
				// From the expiry moment onward, the Expired dialog is shown modally and the form
				// closes without saving. The return ends the handler there.
				if(DateTime.Now >= DateTime.Parse(Expiration))
				{
					Expired	Exp = new Expired();
					Exp.ShowDialog(this);
					SaveOnExit = false;
					this.Close();
					return;
				}
				else if(DateTime.Now.AddDays(7) >= DateTime.Parse(Expiration))
				{
					// Nag is shown modally with this form as owner, and loading continues normally
					// once it is closed.
					Nag	ng = new Nag();
					ng.ShowDialog(this);
				}
			}
		}
	}

}
