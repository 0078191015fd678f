/*
 * Shows context help for the attribute tree, creates user categories, launches items on double
 * click and imports Outlook Inbox, Outlook Sent Items and files from disk into the category trees.
 * Most handlers report what they do by splitting a help string on '\n' into the lines of
 * CategorizeHelpView. Each import first finds or creates "New to PDL" and "Last Import" under
 * RootTemporaryCategory and empties them. It then builds a category path under RootUserCategory
 * and passes each item to AddOutlookItem or AddFile with that category as the target. Afterwards
 * it selects "New to PDL", or "Last Import" when the former is empty, with IgnoreSelection raised,
 * and calls ShowCategoryItems to fill the items pane.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Outlook;
using Redemption;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Main form for Personal Data Librarian(PDL).
	/// </summary>

	public partial class Form1 : System.Windows.Forms.Form
	{
		#region

		/// <summary>
		/// Fills the help pane according to the attribute node just selected: the standard root, a
		/// direct child of it matched by name, the temporary root, or a direct child of that. A
		/// null node gets the general Attributes help. Deeper nodes, such as a year under "Access",
		/// match none of these checks and leave the current help text in place.
		/// </summary>
		private void StandardView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			
			if(e.Node != null)
			{
				// The node's Tag is expected to hold the Category it displays; the checks below
				// compare that object by reference against the root categories.
				Category cat = (Category)e.Node.Tag;
				// Selecting the standard root itself shows its summary; this if has no else, so
				// the chain that starts at the next if is still evaluated for the root.
				if(cat == RootStandardCategory)
				{
					// Split('\n') turns each line break into a separate line; for example "A\n\nB"
					// becomes three lines, "A", an empty line and "B", so the pane shows a blank
					// line between paragraphs.
					CategorizeHelpView.Lines = "Static Attributes are logical characteristics of an item that describe parameters associated with the item.".Split('\n');
				}
				// The else-if branches for the temporary tree hang off this test, not off the root
				// test above.
				if(cat.ParentCategory == RootStandardCategory)
				{
					{

						// Names are matched exactly and case-sensitively; a child of the standard
						// root whose name is not listed falls to default and leaves the previous
						// help text showing.
						switch(cat.Name)
						{

							case "Access":
								CategorizeHelpView.Lines = "Items can be categorized or deleted.\n\nAccess is the date the items were last accessed.\n\nDouble clicking on Access expands the tree.\n\nRight clicking on an attribute opens a menu for expanding or collapsing the tree. The expand command opens the tree one level. The Expand All command will completely opens the whole tree.\n\nClick on the +sign next to the attribute expands the tree to show the year. Clicking on the +sign next to the year expands the tree to show the month. Clicking on the + sign next to month shows days. Only those month and days are shown on which items were accessed. Clicking on a -sign collapses the tree.\n\nDouble clicking on an attribute (Year, Month or Day) shows all items with this attribute.  \n\nDouble clicking on a year shows all items accessed during the year\n\nDouble clicking on a month shows all items accessed during that month\n\nDouble clicking on a day shows all items accessed on that particular day.".Split('\n');

								break;

							case "Creation":
								CategorizeHelpView.Lines = "Creation is the date the items were created.\n\nRight clicking on an attribute opens a menu for expanding or collapsing the tree. The expand command opens the tree one level. The Expand All command will completely opens the whole tree. Click on the +sign next to the attribute will expand the tree to show the year. \n\nClick on the +sign next to the attribute expands the tree to show the year. \n\nClick on the +sign next to the year to expand the tree to show the month. \n\nClick on the + sign next to month to show days. Only those months and days on which items were accessed are displayed. \n\nClicking on a -sign collapses the tree.\n\nDouble clicking on an attribute (Year, Month or Day) shows all items with this attribute.\n\nDouble clicking on a year shows all items accessed during the year\n\nDouble clicking on a month shows all items accessed during that month\n\nDouble clicking on a day shows all items accessed on that particular day.\n\nSelect an individual item by a single mouse click.\n\nSelect an individual item by using the up/down arrows on the keyboard.\n\nAn item is opened by double clicking on it or right clicking on the item and using the Launch command.\n\nHold the Ctrl key and individually select each item to select multiple non-contiguous items.".Split('\n');

								break;

							case "Extension":
								CategorizeHelpView.Lines = "Extension is a file extension like .doc for Word or.xls for Excel. \n\nClick on the + sign next to the Extension Attribute to expand the tree.\n\nRight click on an attribute to open a menu to expand/collapse the tree\n\nDouble clicking on an extension like .doc shows all items with this extension in the items pane. The top item is selected. ".Split('\n');

								break;

							case "From":
								CategorizeHelpView.Lines = "From is an Email attribute displaying the senders.\n\nDouble clicking From expands the tree to show the first letter of names of people from whom Emails were received.\n\nDouble clicking on a letter like \"A\" further expands the tree to show names or Email addresses.\n\nDouble clicking on a name or Email address displays the appropriate items in the Items pane.".Split('\n');

								break;

							case "Length":
								CategorizeHelpView.Lines = "Length is the size of the item in a byte range. The three ranges are 10,000 to 100,000 bytes, 100,000 to1 million bytes and greater than1 million bytes.\n\nDouble clicking on Length or clicking on the + sign expands the tree.\n\nDouble clicking on a byte range shows all items that correspond to that range.".Split('\n');

								break;

							case "Modified":
								CategorizeHelpView.Lines = "Modified is the date the items were last modified.\n\nRight click on an attribute to opens a menu to expand/collapse the tree. The expand command opens the tree one level and Expand All command opens the whole tree.\n\nClick on the +sign next to the attribute expands the tree to show the year. \n\nClicking on the +sign next to the year will expand the tree to show the month.\n\nClick on the + sign next to month to show days. Only those months and days are shown on which items were accessed.\n\nClicking on a -sign collapses the tree.\n\nDouble clicking on a highlighted attribute (Year, Month or Day) shows all items with this attribute. The attribute color changes.\n\nDouble clicking on a year shows all items accessed during the year\n\nDouble clicking on a month shows all items accessed during that month\n\nDouble clicking on a day shows all items accessed on that day.".Split('\n');

								break;			
			
							case "Organized":
								CategorizeHelpView.Lines = "Organized is the date the items were organized into the PDL.\n\nRight click on an attribute to open a menu to expand/collapse the tree. The expand command opens the tree one level and Expand All command opens the whole tree.\n\nClick on the +sign next to the attribute expands the tree to show the year. \n\nClicking on the +sign next to the year will expand the tree to show the month.\n\nClick on the + sign next to month to show days. Only those months and days are shown on which items were accessed.\n\nClicking on a -sign collapses the tree.\n\nDouble clicking on a highlighted attribute (Year, Month or Day) shows all items with this attribute. The attribute color changes.\n\nDouble clicking on a year shows all items accessed during the year\n\nDouble clicking on a month shows all items accessed during that month\n\nDouble clicking on a day shows all items accessed on that day.".Split('\n');

								break;

							case "Path":
								CategorizeHelpView.Lines = "Path shows the path to a group of files in a folder.  For example, a path can be C:/Document and Settings/Owner/My Pictures/France 2004.\n\nClick on the + sign next to the Path attribute to expand the tree.\n\nRight clicking on an attribute opens a menu to expand/collapse the tree\n\nDouble clicking on a path shows all items in this path in the items pane. The top item will be selected.".Split('\n');

								break;

							case "Received":
								CategorizeHelpView.Lines = "Received is the date the Emails were received. \n\nRight click on an attribute to open a menu to expand/collapse the tree. The expand command opens the tree one level and Expand All command opens the whole tree.\n\nClick on the +sign next to the attribute expands the tree to show the year. \n\nClicking on the +sign next to the year will expand the tree to show the month.\n\nClick on the + sign next to month to show days. Only those months and days are shown on which items were accessed.\n\nClicking on a -sign collapses the tree.\n\nDouble clicking on a highlighted attribute (Year, Month or Day) shows all items with this attribute. The attribute color changes.\n\nDouble clicking on a year shows all items accessed during the year\n\nDouble clicking on a month shows all items accessed during that month\n\nDouble clicking on a day shows all items accessed on that particular day.".Split('\n');

								break;

							case "Sent":
								CategorizeHelpView.Lines = "Sent is the date the Emails were sent. \n\nRight click on an attribute to open a menu to expand/collapse the tree. The expand command opens the tree one level and Expand All command opens the whole tree.\n\nClick on the + sign next to month to show days. Only those months and days are shown on which items were accessed.\n\nClicking on a -sign collapses the tree.\n\nDouble clicking on a highlighted attribute (Year, Month or Day) shows all items with this attribute. The attribute color changes.\n\nDouble clicking on a year shows all items accessed during the year\n\nDouble clicking on a month shows all items accessed during that month\n\nDouble clicking on a day shows all items accessed on that particular day.".Split('\n');
			
								break;
			
							case "To":
								CategorizeHelpView.Lines = "To is an Email attribute the addressee.\n\nDouble click To expands the tree to show the first letter of names of people to whom Email was sent.\n\nDouble clicking on a letter like \"A\" further expands the tree to show names or Email addresses\n\nDouble clicking on a name or Email address displays the appropriate items in the Items pane.".Split('\n');

								break;


							case "Type":
								CategorizeHelpView.Lines = "Type signifies whether the single or group of items is a File, an Outlook Email, a Snippet or a URL.\n\nClick on the + sign next to the Type Attribute to expand the tree.\n\nRight click on an attribute to open a menu to expand/collapse the tree. The expand command opens the tree one level and Expand All command opens the whole tree.\n\nDouble click on a Type like File shows all items of this type in the items pane. The top item is selected.".Split('\n');

								break;

							case "URL":
								CategorizeHelpView.Lines = "URL attribute selects all the URLs organized in PDL.\n\nClick on the + sign next to the URL Attribute to expand the tree.\n\nRight click opens a menu to expand/collapse the tree.\n\nDouble clicking on an URL will display the URL in the items pane \n\nDouble clicking on the URL item in the items pane opens the URL.  ".Split('\n');

								break;

							case "First Name":
								CategorizeHelpView.Lines = "The First Name attribute selects all first names organized in the PDL.\n\nClick on the + sign next to the First Name Attribute to expand the tree.\n\nRight click opens a menu to expand/collapse the tree.\n\nDouble clicking on a first name will display the First Name item in the items pane \n\nDouble clicking on the first name item in the items pane opens the contact.  ".Split('\n');

								break;

							case "Last Name":
								CategorizeHelpView.Lines = "The Last Name attribute selects all last names organized in the PDL.\n\nClick on the + sign next to the Last Name Attribute to expand the tree.\n\nRight click opens a menu to expand/collapse the tree.\n\nDouble clicking on a last name will display the last Name item in the items pane \n\nDouble clicking on the last name item in the items pane opens the contact.  ".Split('\n');

								break;

							case "Company":
								CategorizeHelpView.Lines = "The Company attribute selects all companies organized in the PDL.\n\nClick on the + sign next to the Company Attribute to expand the tree.\n\nRight click opens a menu to expand/collapse the tree.\n\nDouble clicking on a company name will display the Company item in the items pane \n\nDouble clicking on the company item in the items pane opens the contact.  ".Split('\n');


								break;

							case "Categories":
								CategorizeHelpView.Lines = "The Categories attribute selects all outlook categories organized in the PDL.\n\nClick on the + sign next to the Categories Attribute to expand the tree.\n\nRight click opens a menu to expand/collapse the tree.\n\nDouble clicking on a category name will display the Categories item in the items pane \n\nDouble clicking on the category item in the items pane opens the contact.  ".Split('\n');


								break;

							default:
								break;
						}
					}
				}
				else if(cat == RootTemporaryCategory)
				{
					// Both temporary-tree branches are reached only when the node is not a direct
					// child of the standard root.
					CategorizeHelpView.Lines = "Temporary Attributes are characteristics of an item that change as the PDL is used.\n\nFind Results: Items last found in Find Mode\n\nLast Import:  Items last imported into the PDL\n\nNew to PDL:  Items new to the PDL.\n\nUncategorized: Items imported into the PDL that have not been categorized or deleted.".Split('\n');	
				}
				else if(cat.ParentCategory == RootTemporaryCategory)
				{
						// There is no default case, so a temporary child with any other name keeps
						// the previous help text.
						switch(cat.Name)
						{

							case "Find Results":
								CategorizeHelpView.Lines = "Items last found in Find Mode".Split('\n');
								break;

							case "Last Import":
								CategorizeHelpView.Lines = "Items last imported into the PDL".Split('\n');
								break;
			
							case "New to PDL":
								CategorizeHelpView.Lines = "Items new to the PDL.".Split('\n');
								break;			

							case "Uncategorized":
								CategorizeHelpView.Lines = "Uncategorized: Imported items that have not been placed categorized or deleted.".Split('\n');
								break;
						}
					

					

				}	
			}
			else
			{
				// e.Node is null here, so the general help for the whole pane is shown instead of
				// attribute-specific text.
				CategorizeHelpView.Lines = "The Attributes pane locates items with a certain attribute.\n\nClick on the +sign to expand an attribute tree\n\nSingle click or double click on an attribute and follow the instructions in the dynamic help pane.".Split('\n');
			}
		}


		# region Menu Items
		/// <summary>
		/// Adds a child category and immediately opens its label for editing. The parent is the
		/// selected category only when that selection came from the "Categories" window; otherwise,
		/// or with nothing selected, the new category goes directly under RootUserCategory.
		/// </summary>
		private void NewCategoryMenuItem_Click(object sender, System.EventArgs e)
		{
			// Any count of 60 or more is set back to 0 here; the Outlook import handlers below
			// open with the same check.
			if(TimerCount>=60)
			{
				TimerCount = 0;
			}
			
			// Focus moves to the user tree first, so the label edit started below happens in the
			// control that owns the new node.
			UserView.Focus();
			Category parent;
			if(SelectedCategory != null && SelectedCategoryWindow=="Categories")
			{
				parent = SelectedCategory;
			}
			else
			{
				parent = RootUserCategory;
			}
			//create a new category and edit its name
			EditCategory = new Category(parent);
			// The parent is expanded before the new node is selected, so the node is visible when
			// its label editor opens.
			parent.Node.Expand();
			// Both the tree's selection and the form's SelectedNode field are pointed at the new
			// node in one assignment.
			UserView.SelectedNode = SelectedNode = EditCategory.Node;
			SelectedNode.BeginEdit();
			IsEditing = true;
			//remember node info so we can restore it if the edit is canceled
			SelectedNodeName = SelectedNode.Text;
			CategorizeHelpView.Lines = "A new sub- category has been created under the selected category.\n\nThis New Subcategory can be renamed. Single click and type over or right click and use Rename command"
				.Split('\n');	
		}

		/// <summary>
		/// Ends any pending drag and reacts to left-button releases: a double click launches the
		/// item when exactly one is selected, and a single click shows the item-pane help. Other
		/// buttons only clear the drag flag.
		/// </summary>
		private void ItemView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The flag is cleared before any button test, so it is reset on every release.
			ItemViewStartDrag = false; //mouse has been released
			
			if(e.Button == MouseButtons.Left)
			{
				// Clicks is 2 for a double click; with zero or several selected items a double
				// click does nothing here and the help text is left unchanged.
				if(e.Clicks == 2)
				{
					if(SelectedItems.Count == 1)
					{
						// The count comes from the form's SelectedItems while the item is read
						// from ItemView.SelectedItems, so the two are expected to describe the
						// same selection; the ListViewItem's Tag holds its Item.
						ListViewItem item = ItemView.SelectedItems[0];
						Item it = (Item)item.Tag;

						Launch(it);
						CategorizeHelpView.Lines = "The item has been opened with the associated application. However, sometimes the application may open behind the PDL window.".Split('\n');
					}
				}
				else
				{
					// Any left release that is not a double click, including the first click of a
					// pair, shows the general item-pane help.
					CategorizeHelpView.Lines = "A single item is selected by a single mouse click.\n\nSelect individual items with the up/down arrows on the keyboard.\n\nDelete selected item(s) with the delete key.\n\nOpen an item by double clicking on the item or selecting the item and hitting Enter. \n\nCategorize item(s) by clicking the boxes in the category tree.  The items are associated with all the checked categories.\n\nRight click on a selected Item to open a menu. (Delete, Launch and Select Columns).  Launch opens the item.  Select Columns opens Select Columns dialog box for viewing attributes in columns.\n\nAttach a note to a selected item by typing the note in the Notes pane.\n\nAll the items in a category are selected by right clicking on a category and using the \"Select All Items\" command or by simultaneously hitting the Ctrl and A keys.\n\nAll the items in a selected group become associated with all checked categories.\n\nHold the ctrl key and individually select each item to select multiple non-contiguous items.".Split('\n');
				}
			}
		}
		private void CategorizeNotesView_Leave(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Imports every item and subfolder of the Outlook Inbox into the user category Outlook
		/// &gt; Inbox. Nothing at all happens when the Outlook field is null, not even the help
		/// text or the cursor change.
		/// </summary>
		private void LoadInboxMenuItem_Click(object sender, System.EventArgs e)
		{
			if(TimerCount>=60)
			{
				TimerCount = 0;
			}
			
			
			
			if(Outlook != null)
			{

				CategorizeHelpView.Lines = "Import Outlook Inbox command imports all the Emails in Inbox in the items pane for additional categorization.".Split('\n');

				// Refresh repaints immediately, so the wait cursor and the new help text are
				// visible before the import blocks the UI thread.
				this.Cursor = Cursors.WaitCursor;
				this.Refresh();
				//clear out "new to PDL and last import folders first"
				Category newToPDL = RootTemporaryCategory.Goto("New to PDL");
				// Goto returns null when no child of that name exists, so the temporary category
				// is created on first use and reused afterwards; Notes is set only on creation.
				if(newToPDL == null)
				{
					newToPDL = new Category("New to PDL", RootTemporaryCategory);
					newToPDL.Notes = "New imported items";
				}
				// Both temporary categories are emptied before importing, so afterwards they
				// reflect only this run and not earlier imports.
				newToPDL.Items.Clear();
				Category lastImport = RootTemporaryCategory.Goto("Last Import");
				if(lastImport == null)
				{
					lastImport = new Category("Last Import", RootTemporaryCategory);
					lastImport.Notes = "Latest imported items";
				}
				lastImport.Items.Clear();

				try
				
				{
					// The chain expects a store named "Personal Folders" holding "Inbox"; if this
					// lookup or any later step throws, control moves to the catch, which repeats
					// the work once with a new Outlook instance.
					Outlook.MAPIFolder mailFolder = Outlook.GetNamespace("MAPI").Folders["Personal Folders"].Folders["Inbox"];
					
					// Find-or-create again: Outlook under the user root and Inbox under Outlook,
					// so repeated imports reuse the same categories.
					Category inboxMailRoot = RootUserCategory.Goto("Outlook");
					if(inboxMailRoot == null)
					{
						inboxMailRoot = new Category("Outlook", RootUserCategory);
						inboxMailRoot.Notes = "Outlook";
					}
					RootUserCategory.Node.Expand();
					Category outboxMailChild = inboxMailRoot.Goto("Inbox");
		
					if(outboxMailChild == null)
					{
						outboxMailChild = new Category("Inbox", inboxMailRoot);
						outboxMailChild.Notes = "Inbox";
					}
					
		
					inboxMailRoot.Node.Expand();
		
					//add Outlook items in the folder to the PDL
					foreach(object o in mailFolder.Items)
					{
						// Every item in the folder, and then every direct subfolder, is passed
						// with the same target category; ReleaseComObject drops the
						// runtime-callable wrapper reference right away instead of leaving it to
						// garbage collection.
						AddOutlookItem(mailFolder, o, outboxMailChild);	
						Marshal.ReleaseComObject(o);	
					}
					foreach(object o in mailFolder.Folders)
					{
						AddOutlookItem(mailFolder, o, outboxMailChild);
						Marshal.ReleaseComObject(o);
					}
				}



				catch(System.Exception)
				{
					// Any exception from the first attempt, including one raised partway through
					// the loops, lands here; a fresh Outlook.ApplicationClass replaces the field
					// and the same steps run once more.
					this.Outlook = new Outlook.ApplicationClass();
					try
					
					{
						Outlook.MAPIFolder mailFolder = Outlook.GetNamespace("MAPI").Folders["Personal Folders"].Folders["Inbox"];
						
						Category inboxMailRoot = RootUserCategory.Goto("Outlook");
						if(inboxMailRoot == null)
						{
							inboxMailRoot = new Category("Outlook", RootUserCategory);
							inboxMailRoot.Notes = "Outlook";
						}
						RootUserCategory.Node.Expand();
						Category outboxMailChild = inboxMailRoot.Goto("Inbox");
		
						if(outboxMailChild == null)
						{
							outboxMailChild = new Category("Inbox", inboxMailRoot);
							outboxMailChild.Notes = "Inbox";
						}
						inboxMailRoot.Node.Expand();
		
						//add Outlook items in the folder to the PDL
						foreach(object o in mailFolder.Items)
						{
							AddOutlookItem(mailFolder, o, outboxMailChild);	
							Marshal.ReleaseComObject(o);	
						}
						foreach(object o in mailFolder.Folders)
						{
							AddOutlookItem(mailFolder, o, outboxMailChild);
							Marshal.ReleaseComObject(o);
						}
					}
					catch(System.Exception)
					{
						// A second failure is only reported; execution continues to the display
						// step below.
						MessageBox.Show("Unable to invoke Outlook");
					}
						
				}
				//show items that were recently imported
				newToPDL = RootTemporaryCategory.Goto("New to PDL");
				// "New to PDL" was found or created above, so it is not null here; when it
				// gathered nothing in this run, "Last Import" is shown instead.
				if(newToPDL.Items.Count == 0)
				{
					newToPDL = RootTemporaryCategory.Goto("Last Import");
				}
				// IgnoreSelection is true only while SelectCategory runs; ShowCategoryItems is
				// then called to fill the items pane.
				IgnoreSelection = true;
				SelectCategory(newToPDL, "Attributes");
				IgnoreSelection = false;
				ShowCategoryItems();
				// The cursor and focus are restored inside the same Outlook null check that set
				// the wait cursor.
				this.Cursor = Cursors.Arrow;
				this.Focus();
			}
		}

		/// <summary>
		/// Same sequence as the Inbox import, but it reads the "Sent Items" folder and files
		/// everything under Outlook &gt; Sent Items; no Refresh follows the cursor change here.
		/// </summary>
		private void LoadOutboxMenuItem_Click(object sender, System.EventArgs e)
		{
			if(TimerCount>=60)
			{
				TimerCount = 0;
			}
			
			
			if(Outlook != null)
			{
				CategorizeHelpView.Lines = "Import Outlook Sent Items imports all the Emails in Sent Items into the items pane for additional categorization.".Split('\n');

				this.Cursor = Cursors.WaitCursor;
				//clear out "new to PDL and last import folders first"
				Category newToPDL = RootTemporaryCategory.Goto("New to PDL");
				if(newToPDL == null)
				{
					newToPDL = new Category("New to PDL", RootTemporaryCategory);
					newToPDL.Notes = "New imported items";
				}
				newToPDL.Items.Clear();
				Category lastImport = RootTemporaryCategory.Goto("Last Import");
				if(lastImport == null)
				{
					lastImport = new Category("Last Import", RootTemporaryCategory);
					lastImport.Notes = "Latest imported items";
				}
				lastImport.Items.Clear();
				
				try
				
				{
					// Same lookup rule: a missing "Personal Folders" store or "Sent Items" folder
					// throws and sends control to the single retry with a new Outlook instance.
					Outlook.MAPIFolder mailFolder = Outlook.GetNamespace("MAPI").Folders["Personal Folders"].Folders["Sent Items"];
					
					Category outboxMailRoot = RootUserCategory.Goto("Outlook");
					if(outboxMailRoot == null)
					{
						outboxMailRoot = new Category("Outlook", RootUserCategory);
						outboxMailRoot.Notes = "Outlook";
					}
					RootUserCategory.Node.Expand();
					// The Sent Items category shares the Outlook parent with Inbox, so both
					// imports end up as siblings under one Outlook category.
					Category outboxMailChild = outboxMailRoot.Goto("Sent Items");
		
					if(outboxMailChild == null)
					{
						outboxMailChild = new Category("Sent Items", outboxMailRoot);
						outboxMailChild.Notes = "Sent Items";
					}
					outboxMailRoot.Node.Expand();
		
					//add Outlook items in the folder to the PDL
					foreach(object o in mailFolder.Items)
					{
						// Items first, then direct subfolders, each wrapper released as soon as it
						// has been passed on.
						AddOutlookItem(mailFolder, o, outboxMailChild);		
						Marshal.ReleaseComObject(o);
					}
					foreach(object o in mailFolder.Folders)
					{
						AddOutlookItem(mailFolder, o, outboxMailChild);		
						Marshal.ReleaseComObject(o);
					}
				}
				catch(System.Exception)
				{
					// Second and last attempt, identical to the first but against a new Outlook
					// instance.
					this.Outlook = new Outlook.ApplicationClass();
					try
					
					{
						Outlook.MAPIFolder mailFolder = Outlook.GetNamespace("MAPI").Folders["Personal Folders"].Folders["Sent Items"];
						
						Category outboxMailRoot = RootUserCategory.Goto("Outlook");
						if(outboxMailRoot == null)
						{
							outboxMailRoot = new Category("Outlook", RootUserCategory);
							outboxMailRoot.Notes = "Outlook";
						}
						RootUserCategory.Node.Expand();
						Category outboxMailChild = outboxMailRoot.Goto("Sent Items");
		
						if(outboxMailChild == null)
						{
							outboxMailChild = new Category("Sent Items", outboxMailRoot);
							outboxMailChild.Notes = "Sent Items";
						}
						outboxMailRoot.Node.Expand();
		
						//add Outlook items in the folder to the PDL
						foreach(object o in mailFolder.Items)
						{
							AddOutlookItem(mailFolder, o, outboxMailChild);		
							Marshal.ReleaseComObject(o);
						}
						foreach(object o in mailFolder.Folders)
						{
							AddOutlookItem(mailFolder, o, outboxMailChild);		
							Marshal.ReleaseComObject(o);
						}
					}
					catch(System.Exception)
					{
						MessageBox.Show("Unable to invoke Outlook");
					}
						
				}
					

				//show items that were recently imported
				newToPDL = RootTemporaryCategory.Goto("New to PDL");
				// Same fallback: when "New to PDL" holds nothing, the "Last Import" category is
				// displayed instead.
				if(newToPDL.Items.Count == 0)
				{
					newToPDL = RootTemporaryCategory.Goto("Last Import");
				}
				IgnoreSelection = true;
				SelectCategory(newToPDL, "Attributes");
				IgnoreSelection = false;
				ShowCategoryItems();
				this.Cursor = Cursors.Arrow;
				this.Focus();
			}
		}

		//display common file dialog, go into same directory as last item organized
		private void ImportFileMenuItem_Click(object sender, System.EventArgs e)
		{
			//First stage:Selecting Files to Import
			//IE common file dialog
			this.Cursor = Cursors.WaitCursor;
			// The wait cursor is already showing while the dialog is open; the dialog allows
			// several files at once, and RestoreDirectory puts the process's current directory
			// back after it closes.
			ImportFileDialog.Multiselect = true;
			ImportFileDialog.RestoreDirectory = true;
			ImportFileDialog.Title = "Select Files to Import";

			CategorizeHelpView.Lines = "Import File is used to import any file from My Computer, My Documents or My Network Places into the Items pane for categorization. Imported files can be on a fixed disk drive, removable disk drive or Network drive or Computer.\n\nSelect individual or multiple files and click OK.\n\nOnly items new to PDL appear in the Items pane. \n\nItems imported are associated with three Temporary Attributes-Latest, New to PDL and Uncategorized.\n\nThe Latest attribute contains all the items just imported with the last command.\n\nThe New to PDL attribute displays only items new to PDL.  Items previously imported and not deleted or categorized are not displayed.\n\nUncategorized displays all items that have not been categorized.  PDL ensures that there are no duplicate items.\n\nDouble click on Latest, New to PDL or Uncategorized to display items and assign categories to individual or groups of items.\n\nItem(s) can be associated with Categories by selecting an individual or groups of items and clicking on the boxes next to categories.\n\nAll the items in a category are selected by right clicking on a category and using the \"Select All Items\" command or pressing the Ctrl and A keys.\n\nHold the ctrl key and individually select each item to select multiple non-contiguous items. ".Split('\n');
	
			Category newToPDL;
			// Temporary categories are cleared and files added only when the user confirms with
			// OK; on cancel the code goes straight to the display step with the categories as they
			// were.
			if(ImportFileDialog.ShowDialog() == DialogResult.OK)
			{
				//First stage: set up "new to PDL", "latest" and "uncategorized" folders
				newToPDL = RootTemporaryCategory.Goto("New to PDL");
				if(newToPDL == null)
				{
					newToPDL = new Category("New to PDL", RootTemporaryCategory);
					newToPDL.Notes = "New imported items";
				}
				newToPDL.Items.Clear();
				Category lastImport = RootTemporaryCategory.Goto("Last Import");
				if(lastImport == null)
				{
					lastImport = new Category("Last Import", RootTemporaryCategory);
					lastImport.Notes = "Latest imported items";
				}
				lastImport.Items.Clear();

				//Second stage: add files to the PDL under a folder named "File" and the path names to the file
				foreach(string s in ImportFileDialog.FileNames)
				{
					// fileRoot is looked up again for every file, so each path walk starts from
					// the Files category under the user root.
					Category fileRoot = RootUserCategory.Goto("Files");
					if(fileRoot == null)
					{
						fileRoot = new Category("Files", RootUserCategory);
						fileRoot.Notes = "Files";
					}
					RootUserCategory.Node.Expand();

					//expand hierarchy to put file into a category for each folder it occupies //e.g., goto(Pics) goto(Europe)
					string lastP;
					// Paths under My Documents lose that prefix and get "My Documents" in its
					// place. With My Documents at C:\Docs, "C:\Docs\Pics\Europe\a.jpg" becomes "My
					// Documents\Pics\Europe\a.jpg". Other paths are kept whole, so "D:\x\y.txt"
					// starts with a "D:" category. This StartsWith overload compares
					// case-sensitively.
					if(s.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)))
					{
						lastP = s.Remove(0,Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).Length);
						lastP = "My Documents" + lastP;
					}
					else
					{
						lastP = s;
					}
					// Splitting on backslash yields one element per folder plus the file name; the
					// example above gives "My Documents", "Pics", "Europe" and "a.jpg".
					string[] ss = lastP.Split('\\');
					//get rid of last element, which is the file name itself
					for(int j=0; j<ss.Length-1; ++j)
					{		
						// Each folder name becomes a child of the previous level, found or
						// created, so the example files a.jpg under Files > My Documents > Pics >
						// Europe, and files from the same folder share one category.
						Category child = fileRoot.Goto(ss[j]);
						if(child == null)
						{
							child = new Category(ss[j], fileRoot);
							child.Notes = ss[j];
						}
						// The current level is expanded before descending, so the whole path is
						// open in the tree after the import.
						fileRoot.Node.Expand();
						fileRoot = child;
					}
					//"ss" is not 0, file cannot just have a path of the file name only
					{
						// AddFile gets the full original path, not the shortened one, together
						// with the deepest folder category.
						AddFile(s, fileRoot);
					}
				}
			}


			//Third: show external items that were recently imported
			//first try to show all non-organized items
			newToPDL = RootTemporaryCategory.Goto("New to PDL"); 
			// This display step runs whether or not the dialog was confirmed; "Last Import" is
			// shown when "New to PDL" is empty.
			if(newToPDL.Items.Count == 0)
			{
				newToPDL = RootTemporaryCategory.Goto("Last Import");
			}
			IgnoreSelection = true;
			SelectCategory(newToPDL, "Attributes"); 
			IgnoreSelection = false;
			ShowCategoryItems();
			// The wait cursor set before the dialog is reset here on both the OK and the cancel
			// path.
			this.Cursor = Cursors.Arrow;
		}
		#endregion
		#endregion
	}
}
