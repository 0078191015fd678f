/*
 * Event handlers of the main form: two import commands, an autosave timer tick and a help-text
 * switch for the category tree. Each import handler sets a wait cursor, fills the help pane and
 * shows a picker. If the user confirms, it empties the "New to PDL" and "Last Import" temporary
 * categories and builds a chain of user categories that mirrors the chosen path under "Files" or
 * "Outlook". It then passes the innermost category to AddDirectory or AddOutlookItem. After the
 * picker closes, whether confirmed or not, it selects one of the two temporary categories under
 * the "Attributes" view and lists its items. The handlers share form state: RootTemporaryCategory,
 * RootUserCategory, IgnoreSelection, TimerCount and CategorizeHelpView.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using Redemption;

namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Imports a disk or network folder chosen in the shared Dialog. It creates the categories
		/// for the folder's path and has AddDirectory fill the deepest one, then shows the
		/// resulting temporary category.
		/// </summary>
		void ImportFolderButton_Click (object sender, EventArgs e)
		{
			// The wait cursor stays until the last line of the handler, which sets the arrow again
			// on both the OK and the cancel path.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			// Hides the new-folder button so the user can only pick a folder that already exists.
			Dialog.ShowNewFolderButton = false;
			// Splitting on '\n' gives one help line per newline, so each "\n\n" leaves an empty
			// line that shows as a gap between paragraphs.
			CategorizeHelpView.Lines = ("Import File Folders Button or Command opens a dialog box for importing folders "
				+ "from My Computer, My Documents or My Network Places into the Items pane for categorization. \n\n"
				+ "The PDL creates a main Files category. The imported folders and their subfolders will become "
				+ "categories/subcategories and retain their hierarchy. The categories/subcategories uses the names "
				+ "of the folders/subfolders.\n\n"
				+ "The folders can be in a fixed disk drive, removable disk drive or any Network drive.\n\n"
				+ "The user selects a folder and then clicks OK.\n\n"
				+ "Folders imported are associated with the two Temporary Attributes-Last Import and New to PDL.\n\n"
				+ "The Last Import attribute contains all the items the user just imported. (In any folder or subfolder).\n\n"
				+ "New to PDL attribute displays only items that are new to PDL. Items previously imported to the PDL "
				+ "are not displayed.\n\n"
				+ "The PDL ensures there are no duplicate items.\n\n"
				+ "Double click on Last Import or New to PDL to see the items for categorization or deletion. \n\n"
				+ "Items in the Items pane are associated with categories by selecting an individual item and clicking "
				+ "on the boxes next to categories.\n\n"
				+ "All the items in the selected group become associated with all the checked categories.\n\n"
				+ "All the items in a category are selected by right clicking on a category and using the "
				+ "\"Select All Items\" command or by simultaneously hitting the Ctrl and A keys.\n\n"
				+ "Hold the ctrl key and individually select each item to select multiple non-contiguous items. ").Split('\n');

			// Only OK leads to the import; on cancel the code skips straight to choosing which
			// temporary category to show.
			if (Dialog.ShowDialog() == DialogResult.OK)
			{
				Category tmp;

				// Goto returns null when no child of that name exists, so the temporary category
				// is created the first time and reused afterwards.
				if ((tmp = RootTemporaryCategory.Goto("New to PDL")) == null)
				{
					tmp = new Category("New to PDL", RootTemporaryCategory);
					tmp.Notes = "New imported items";
				}
				// Clearing runs for both a found and a new category, so items from an earlier
				// import are not left in "New to PDL".
				tmp.Items.Clear();

				if ((tmp = RootTemporaryCategory.Goto("Last Import")) == null)
				{
					tmp = new Category("Last Import", RootTemporaryCategory);
					tmp.Notes = "Latest imported items";
				}
				// Same reset for "Last Import", so both temporary categories start empty for this
				// import.
				tmp.Items.Clear();

				Category target_category;

				// Every folder import goes under one shared "Files" user category, created only if
				// it is missing.
				if ((target_category = RootUserCategory.Goto("Files")) == null)
				{
					target_category = new Category("Files", RootUserCategory);
					target_category.Notes = "Files";
				}

				// Expands the user root so the "Files" branch is visible once the path categories
				// are added below it.
				RootUserCategory.Node.Expand();

				string path_base;
				// Paths inside the user's personal folder are renamed to start with "My
				// Documents". For example, with a personal folder of C:\Users\a\Documents and a
				// selection of C:\Users\a\Documents\Work\Tax, Remove leaves "\Work\Tax". The
				// result is "My Documents\Work\Tax", which splits into "My Documents", "Work",
				// "Tax". StartsWith is case-sensitive here, so a path that differs only in letter
				// case takes the else branch.
				if(Dialog.SelectedPath.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
				{
					path_base = Dialog.SelectedPath.Remove(0,Environment.GetFolderPath(Environment.SpecialFolder.Personal).Length);
					path_base = "My Documents" + path_base;
				}
				else
				{
					// Any other folder keeps its full path, so D:\Data splits into "D:" and
					// "Data". The drive becomes a category of its own under "Files".
					path_base = Dialog.SelectedPath;
				}
				// Each backslash-separated segment becomes one category level, in order from the
				// outermost segment to the innermost.
				string[] path = path_base.Split('\\');
				// Walks down the tree one segment at a time. It reuses an existing child of the
				// same name or creates one, so importing the same folder twice does not duplicate
				// the category chain.
				for (int i = 0; i < path.Length; i++)
				{
					if ((tmp = target_category.Goto(path[i])) == null)
					{
						tmp = new Category(path[i], target_category);
						tmp.Notes = path[i];
					}
					// Expands the parent before stepping into the child, so the whole chain is
					// open in the tree when the loop ends.
					target_category.Node.Expand();
					// After the last pass, target_category is the category for the selected folder
					// itself, and the import goes into it.
					target_category = tmp;
				}

				// Passes the real selected path, not the renamed "My Documents" form, because that
				// form exists only for naming categories.
				AddDirectory(Dialog.SelectedPath, target_category);
			}

			Category last_import, new_to_pdl;

			// This part also runs after a cancel, so the selection falls back to whatever the
			// temporary categories hold from earlier.
			new_to_pdl = RootTemporaryCategory.Goto("New to PDL");

			// Prefers showing only new items. For example, if an import adds 12 items that were
			// all known before, "New to PDL" stays empty and "Last Import" is shown instead.
			if (new_to_pdl.Items.Count == 0)
			{
				last_import = RootTemporaryCategory.Goto("Last Import");
			}
			else
			{
				last_import = new_to_pdl;
			}

			// The flag is true only for the duration of the SelectCategory call, and it is reset
			// right after so later user selections are handled normally.
			IgnoreSelection = true;
			SelectCategory(last_import, "Attributes");
			IgnoreSelection = false;

			// Fills the Items pane for the category just selected.
			ShowCategoryItems();

			this.Cursor = System.Windows.Forms.Cursors.Arrow;
		}

		/// <summary>
		/// Imports a folder chosen in OutlookBrowser from the Outlook store named "Personal
		/// Folders". It mirrors the folder path as categories under "Outlook" and passes each item
		/// and subfolder of the chosen folder to AddOutlookItem.
		/// </summary>
		void ImportOutlookFolderButton_Click (object sender, EventArgs e)
		{
			OutlookBrowser ob = new OutlookBrowser();
			// Gets the MAPI namespace of the Outlook object model, which gives access to the
			// stores and their folder trees.
			Outlook.NameSpace ns = Outlook.GetNamespace("MAPI");
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			Dialog.ShowNewFolderButton = false;
			// Looks up the store by its display name through the Folders indexer, and the
			// browser's tree starts at that store.
			ob.RootFolder = ns.Folders["Personal Folders"];
			CategorizeHelpView.Lines = ("Import Outlook Folder command imports all or "
				+ "any particular Outlook folder into the PDL. Folders appear under "
				+ "Outlook in the Category tree and all items appear in the Items pane. \n\n"
				+ "The PDL creates a main Outlook category and imported folders and their "
				+ "subfolders become categories/subcategories and retain their hierarchy. The "
				+ "categories/subcategories are the names of the folders/subfolders.\n\n"
				+ "To import Outlook Folders selects the folder and click OK.\n\n"
				+ "Folders imported are associated with the two Temporary Attributes-Last Import and "
				+ "New to PDL.\n\n"
				+ "The Last Import attribute contains all the items the user just imported. (In any "
				+ "folder or subfolder).\n\n"
				+ "New to PDL attribute displays only items that are new to PDL. Items previously imported "
				+ "to the PDL are not displayed.\n\n"
				+ "Double click on Last Import or New to PDL to see the items for categorization or "
				+ "deletion.\n\n"
				+ "Items in the Items pane are associated with categories by selecting an individual item "
				+ "and clicking on the boxes next to categories.\n\n"
				+ "All the items in a selected group become associated with all checked categories.\n\n"
				+ "All the items in a category are selected by right clicking on a category and using "
				+ "the \"Select All Items\" command or by simultaneously hitting the Ctrl and A keys.\n\n"
				+ "Hold the ctrl key and individually select each item to select multiple non-contiguous "
				+ "items. ").Split('\n');
			// Passing the form as owner keeps the browser modal over this window.
			if (ob.ShowDialog(this) == DialogResult.OK)
			{
				Category tmp;

				if ((tmp = RootTemporaryCategory.Goto("New to PDL")) == null)
				{
					tmp = new Category("New to PDL", RootTemporaryCategory);
					tmp.Notes = "New imported items";
				}
				// The temporary categories are reset as soon as OK is pressed, even when no folder
				// path comes back below.
				tmp.Items.Clear();

				if ((tmp = RootTemporaryCategory.Goto("Last Import")) == null)
				{
					tmp = new Category("Last Import", RootTemporaryCategory);
					tmp.Notes = "Latest imported items";
				}
				tmp.Items.Clear();

				// An OK with no selected path imports nothing, but the cleared temporary
				// categories stay empty.
				if (ob.SelectedFolderPath != null)
				{
					// Splitting a path such as \\Personal Folders\Inbox\Old gives "", "",
					// "Personal Folders", "Inbox", "Old". The loop below starts at index 3,
					// skipping the two empty leading parts and the store name.
					string[] path = ob.SelectedFolderPath.Split('\\');
					// The Outlook folder starts at the store and is moved down in step with the
					// categories, so both end at the same level.
					Outlook.MAPIFolder folder = ob.RootFolder;

					RootUserCategory.Node.Expand();

					Category target_category;

					// All Outlook imports share one "Outlook" user category, which is created only
					// if it is missing.
					if ((target_category = RootUserCategory.Goto("Outlook")) == null)
					{
						target_category = new Category("Outlook", RootUserCategory);
						target_category.Notes = "Outlook";
					}
				
					// For the example path, this creates or reuses "Outlook" > "Inbox" > "Old" and
					// ends with folder set to the Old folder.
					for (int i = 3; i < path.Length; i++)
					{
						if ((tmp = target_category.Goto(path[i])) == null)
						{
							tmp = new Category(path[i], target_category);
							tmp.Notes = path[i];
						}
						target_category.Node.Expand();
						target_category = tmp;
						// Looks up the child folder by name, using the same segment that named the
						// category.
						folder = folder.Folders[path[i]];
					}

					// Each item is passed together with its parent folder and the target category.
					// Its COM reference is released right after the call, so the loop does not
					// keep one runtime wrapper alive per item.
					foreach (object item in folder.Items)
					{
						AddOutlookItem(folder, item, target_category);
						Marshal.ReleaseComObject(item);
					}

					// Subfolders go through the same AddOutlookItem call with the same release
					// afterwards. Only the chosen folder's direct items and direct subfolders are
					// passed from here.
					foreach (object item in folder.Folders)
					{
						AddOutlookItem(folder, item, target_category);
						Marshal.ReleaseComObject(item);
					}
				}
			}
			// Dispose runs on both the OK and the cancel path, before the temporary category is
			// chosen.
			ob.Dispose();

			Category last_import, new_to_pdl;

			new_to_pdl = RootTemporaryCategory.Goto("New to PDL");

			// The same choice as in the folder import: show "New to PDL" when it has items,
			// otherwise "Last Import".
			if (new_to_pdl.Items.Count == 0)
			{
				last_import = RootTemporaryCategory.Goto("Last Import");
			}
			else
			{
				last_import = new_to_pdl;
			}
			IgnoreSelection = true;
			SelectCategory(last_import, "Attributes");
			IgnoreSelection = false;
			ShowCategoryItems();
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
		}

		/// <summary>
		/// Counts timer ticks and autosaves to PDLAutosave.xml when the count reaches exactly 60.
		/// Nothing here resets TimerCount, so later ticks save again only if other code sets it
		/// back below 60.
		/// </summary>
		private void SaveTimerHandler (object O, EventArgs E)
		{
			TimerCount++;

			if (TimerCount == 60)
			{
				SaveWorkSpace("PDLAutosave.xml");
			}
		}

		/// <summary>
		/// Chooses the help text from where the selected node sits in the user tree. The cases are
		/// the root itself, a direct child named "Files" or "Outlook", any other direct child, a
		/// deeper category, or no node at all. It relies on every node's Tag holding its Category.
		/// </summary>
		private void UserView_AfterSelect (object sender, TreeViewEventArgs e)
		{
			if (e.Node != null)
			{
				Category c = (Category)e.Node.Tag;

				// Compares references, so only the root object itself matches, not another
				// category with the same name.
				if (c == RootUserCategory)
				{
					CategorizeHelpView.Lines = (
						"A single mouse click on a category selects the category.\n\n"
						+ "Right click a category to open a menu for creating, deleting, and "
						+ "renaming categories, expanding and collapsing the tree, selecting all "
						+ "items and adding a Snippet to the selected category.  A Snippet is a note "
						+ "attached as an item to a category.\n\n"
						+ "Import Files, Import File Folder and Import Outlook Folder buttons on "
						+ "the Menu Bar are used to import items into the PDL.  The Import File "
						+ "Folder button can be used to bring My Documents into PDL under the Files "
						+ "category.  All folders and sub-folders appear as PDL categories. Outlook "
						+ "folders can be imported using the Import Outlook Folders button and appear "
						+ "as Inbox and Sent Items sub-categories under the Outlook category.\n\n"
						+ "Individual items, URLs or folders can be directly dragged and dropped into "
						+ "a category or the Items pane from Windows Explorer, Internet Explorer or "
						+ "Outlook.\n\n"
						+ "Double clicking places all items associated with the category in the Items "
						+ "Pane. You can also hit the Enter key.\n\n"
						+ "Items can be associated with categories. Items are files, emails, URLs, "
						+ "images, etc.\n\n"
						+ "Categorize item(s) by clicking the boxes in the category tree.  The items "
						+ "are associated with all the checked categories.\n\n"
						+ "Open an item by double clicking or selecting with a single click and hitting "
						+ "Enter.  Note: A Windows anomaly may cause the application to open behind "
						+ "the PDL window.\n\n" + "An item may be selected with the up/down arrows on "
						+ "the keyboard.\n\n"
						+ "Delete selected single or multiple items with the delete key. \n\n" 
						+ "The user can attach a note to a selected item by typing the note in the "
						+ "Notes pane.\n\n"
						+ "Right click on a selected item to open a menu. (Delete, Launch and Select "
						+ "Columns). The Launch command will open the application.  Select Columns "
						+ "opens a  dialog box for viewing attributes in columns.\n\n"
						+ "All items are selected by right clicking on a category with the \"Select All "
						+ "Items\" command or pressing the Ctrl and A keys.\n\n"
						+ "Multiple items are selected by holding the Ctrl key and individually "
						+ "clicking on each item.\n\n"
						+ "Right clicking on the category is used to create a Snippet.  You can name "
						+ "the Snippet that then appears in the Items pane and the contents "
						+ "appear in the Notes pane.").Split('\n');
				}
				else if (c.ParentCategory == RootUserCategory)
				{
					// Direct children of the root are matched by name, so a renamed "Files" or
					// "Outlook" category falls to the default text.
					switch (c.Name)
					{
						case "Files":
							CategorizeHelpView.Lines = (
								"This category contains all files imported into the PDL.\n\n"
								+ "A single mouse click on a category selects the category.\n\n"
								+ "Right clicking on a selected category opens a menu for managing the tree "
								+ "- deleting and renaming categories, expanding or collapsing the tree, "
								+ "selecting all items or adding a Snippet. A Snippet is a note "
								+ "that can be attached to a category.\n\n"
				
								+ "Import Files, Import Folders and Import Outlook Folders buttons on "
								+ "the Menu Bar are used to import items into the PDL.  The import "
								+ "File Folders button brings My Documents into PDL under the Files "
								+ "category.  All folders and sub-folders appear as PDL categories. Outlook "
								+ "folders are imported using the Import Outlook Folders button and "
								+ "appear as Inbox and Sent Items sub-categories under the Outlook category.\n\n"
					
								+ "Individual items, URLs or folders can be directly dragged and dropped "
								+ "into a category or the Items pane from Windows Explorer, Internet "
								+ "Explorer or Outlook.\n\n"
					
								+ "Double clicking places all items associated with the category in the "
								+ "Items Pane. You can also select the item and hit the Enter key.\n\n"
					
								+ "Items can be associated with categories. Items are files, Emails, "
								+ "URLs, images, etc.\n\n"
					
								+ "Categorize item(s) by clicking the boxes in the category tree.  The "
								+ "items are associated with all the checked categories.\n\n"
					
								+ "Open an item by double clicking on it. Note: A Windows anomaly may cause "
								+ "the application to open behind the PDL window.\n\n"
					
								+ "Select individual items with the up/down arrows on the keyboard.\n\n"
					
								+ "The user can delete item(s) with the delete key.\n\n"
					
								+ "Right click on a selected Item to open a menu. (Delete, Launch and Select "
								+ "Columns).  Launch opens the item.  "
								+ "Select Columns opens Select Columns dialog box for viewing attributes "
								+ "in columns.\n\n"
					
								+ "All the items in a category are selected by right clicking on a category "
								+ "and using \"Select All Items\" or pressing Ctrl and A keys.\n\n"
					
								+ "Hold the ctrl key and individually click each item to select multiple "
								+ "non-contiguous items. \n\n"
					
								+ "Right click on a category to create a Snippet.  The Snippet's name "
								+ "appears in the Items pane and the contents appear in the Notes pane. "
								+ "Multiple Snippets can be attached to a category.").Split('\n');
							break;
			
						case "Outlook":
							CategorizeHelpView.Lines = (
								"This category contains all Outlook Folders and items imported into PDL.\n\n"

								+ "A single mouse click selects a category.\n\n" 
								
								+ "Select individual items with the up/down arrows on the keyboard.\n\n"
					
								+ "Delete selected item(s) with the delete key.\n\n"
					
								+ "Right clicking on a selected category opens a menu for managing the tree "
					
								+ "- deleting and renaming categories, expanding or collapsing the tree, "
					
								+ "selecting all items or adding a Snippet. A Snippet is a note "
					
								+ "that can be attached to a category.\n\n"
					
								+ "Outlook folders, including Personal Folders are imported using the "
					
								+ "Import Outlook Folders button and appear as sub-categories "
					
								+ "under the Outlook category.\n\n"
					
								+ "Individual items or folders can be dragged and dropped into any "
					
								+ "category or the Items Pane from Outlook.\n\n"
					
								+ "Double clicking places all items associated with the category in the "
					
								+ "Items Pane. You can also select the item and hit the Enter key.\n\n"
					
								+ "Categorize item(s) by clicking the boxes in the category tree.  The "
					
								+ "items are associated with all the checked categories.\n\n"
					
								+ "Open an item by double clicking on it. Note: A Windows anomaly may cause "
					
								+ "the application to open behind the PDL window.\n\n"
					
								+ "Right click on a selected Item to open a menu. (Delete, Launch and Select "
					
								+ "Columns).  Launch opens the item.  "
					
								+ "Select Columns opens Select Columns dialog box for viewing attributes "
					
								+ "in columns.\n\n"
					
								+ "All the items in a category are selected by right clicking on a category "
					
								+ "and using \"Select All Items\" or pressing Ctrl and A keys.\n\n"
					
								+ "Hold the ctrl key and individually click desired items to select multiple "
					
								+ "non-contiguous items.\n\n"
					
								+ "Hold the ctrl key and individually select each item to select multiple "
					
								+ "non-contiguous items. \n\n"
					
								+ "Right click on a category to create a Snippet.  The Snippet's name "
					
								+ "appears in the Items pane and the contents appear in the Notes pane. "
					
								+ "Multiple Snippets can be attached to a category.").Split('\n');
							break;
			
						// The default text is the same as the text used for categories deeper than
						// the first level.
						default:	
							CategorizeHelpView.Lines = (
								"A single mouse click on a category selects the category and allows the user to create a category tree.\n\n"
								
								+ "Right Clicking on a selected category opens a menu which allows the user to perform operations like creating /deleting/rename categories. This allows the user to easily create a category tree. The menu enables expanding/collapsing the tree, selecting all items and adding a Snippet. The Snippet is a note that can be attached to a category.\n\n"
					
								+ "Associating items with PDL categories is best accomplished "
								+ "by using the Import Files, Import Folders and Import Outlook folders buttons on the Menu Bar. The import File Folders button can be used to bring My Documents into PDL under the Files category.  All folders and sub-folders will simply appear as PDL categories. The Inbox and Sent Items folders can be imported using the Import Outlook Folders button. They will appear as Inbox and Sent Items sub-categories under the Outlook category.\n\n"
					
								+ "Individual items or folders can also be directly dragged and dropped into a category from Windows Explorer or Outlook.\n\n"
					
								+ "Double clicking on a Category will result in all items associated with the category to appear in the Items Pane. Please note that Double Clicking is equivalent to Selecting plus hitting Enter key.\n\n"
					
								+ "Once the user has created a single category or a category tree the user can associate items with categories. "
								+ "Items are files, Emails, URLs, images, etc.\n\n"
					
								+ "Categorizing an Item or Items in the Items pane is easy. Simply select a single or group of items (standard Windows methods). Then check one or more boxes in the category tree by clicking on the box. This will cause the items to be associated with all the checked categories.\n\n"
					
								+ "The user can open an item with the correct application by simply Double Clicking on it. However, some times the application may open behind the PDL window.\n\n"
					
								+ "The user can also select an individual item by using the up/down arrows on the keyboard.\n\n"
					
								+ "The user can delete single or multiple items with the delete key.\n\n"
					
								+ "Right Click on a selected Item opens a menu. " 
								+ "(Delete, Launch and Select Columns). The Launch command will open the application. "
								+ "This Select Columns command opens the Select Columns dialog box which allows the user to view item attributes in columns.\n\n"
					
								+ "All the items in a category can be selected by Right Clicking on a category and using the \"Select All Items\" command. Ctrl key + A will cause all items in the Items pane to be selected.\n\n"
					
								+ "Multiple items can be selected by holding the ctrl key and individually selecting each item. \n\n"
					
								+ "Right Clicking on the category also allows the user to create a Snippet. The user will be able to name the Snippet. The name will appear just like any other item in the Items pane. The contents of this Snippet will appear in the Notes pane. Multiple Snippets can be attached to a category" 
								).Split('\n');
							break;
					}
				}
				else
				{
					// Any category below the first level gets the general categorizing help,
					// whatever its name.
					CategorizeHelpView.Lines = (
						"A single mouse click on a category selects the category and allows the user to create a category tree.\n\n"
				
						+ "Right Clicking on a selected category opens a menu which allows the user to perform operations like creating /deleting/rename categories. This allows the user to easily create a category tree. The menu enables expanding/collapsing the tree, selecting all items and adding a Snippet. The Snippet is a note that can be attached to a category.\n\n"
				
						+ "Associating items with PDL categories is best accomplished "
						+ "by using the Import Files, Import Folders and Import Outlook folders buttons on the Menu Bar. The import File Folders button can be used to bring My Documents into PDL under the Files category.  All folders and sub-folders will simply appear as PDL categories. The Inbox and Sent Items folders can be imported using the Import Outlook Folders button. They will appear as Inbox and Sent Items sub-categories under the Outlook category.\n\n"
				
						+ "Individual items or folders can also be directly dragged and dropped into a category from Windows Explorer or Outlook.\n\n"
				
						+ "Double clicking on a Category will result in all items associated with the category to appear in the Items Pane. Please note that Double Clicking is equivalent to Selecting plus hitting Enter key.\n\n"
				
						+ "Once the user has created a single category or a category tree the user can associate items with categories. "
						+ "Items are files, Emails, URLs, images, etc.\n\n"
				
						+ "Categorizing an Item or Items in the Items pane is easy. Simply select a single or group of items (standard Windows methods). Then check one or more boxes in the category tree by clicking on the box. This will cause the items to be associated with all the checked categories.\n\n"
				
						+ "The user can open an item with the correct application by simply Double Clicking on it. However, some times the application may open behind the PDL window.\n\n"
				
						+ "The user can also select an individual item by using the up/down arrows on the keyboard.\n\n"
				
						+ "The user can delete single or multiple items with the delete key.\n\n"
				
						+ "Right Click on a selected Item opens a menu. " 
						+ "(Delete, Launch and Select Columns). The Launch command will open the application. "
						+ "This Select Columns command opens the Select Columns dialog box which allows the user to view item attributes in columns.\n\n"
				
						+ "All the items in a category can be selected by Right Clicking on a category and using the \"Select All Items\" command. Ctrl key + A will cause all items in the Items pane to be selected.\n\n"

						+ "Multiple items can be selected by holding the ctrl key and individually selecting each item. \n\n"
				
						+ "Right Clicking on the category also allows the user to create a Snippet. The user will be able to name the Snippet. The name will appear just like any other item in the Items pane. The contents of this Snippet will appear in the Notes pane. Multiple Snippets can be attached to a category" 
						).Split('\n');
				}
			}
			else
			{
				// A selection event without a node shows the short general description of the
				// Categories pane.
				CategorizeHelpView.Lines = "The Categories pane is used for creating a category tree into which items can be categorized.\n\nItems can be files, Email items, URLs and Snippets (notes attached to a category).\n\nDouble clicking on a category displays all items associated with that category.\n\nClick on the +sign to expand a category tree.\n\nSingle click or double click on a category and follow the instructions in the dynamic help pane.".Split('\n');
			}
		}
	}
}
