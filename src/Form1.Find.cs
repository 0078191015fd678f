/*
 * Builds and maintains the Find tab of the main form. ShowFilterItems turns the contents of
 * FilteredItems into rows of FilterItemView, with one column per entry of FilterColumns, and sorts
 * the rows with ItemComparer. The check handlers of the two find trees and the switch to the Find
 * tab all call ShowFilterItems, so check changes rebuild the whole list. Selecting rows fills
 * FilterSelectedItems, and a single focused selection shows that item's notes and, for picture
 * files, a scaled thumbnail. The tab-change handler also rescales the panes to the tab pages,
 * toggles the import commands and reuses a temporary "Find Results" category, while the
 * StandardView handlers set ClickedCategory and expand or collapse SelectedNode.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Redemption;

namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Rebuilds the Find result list from scratch. It clears the previous notes and thumbnail,
		/// runs FilterCategory over the standard, temporary and user roots, then adds one
		/// ListViewItem per entry of FilteredItems, with its Tag pointing back at the Item. Rows
		/// are sorted once at the end, and the first row is selected when any exist.
		/// FilterUserView_AfterCheck, FilterStandardView_AfterCheck and the Find branch of
		/// TabControl_SelectedIndexChanged all call it.
		/// </summary>
		private void ShowFilterItems()
	    {
	      // FilteredItems is emptied before the three FilterCategory calls, so the loop below
	      // lists what it holds after those calls rather than results from an earlier run.
	      FilteredItems.Clear();
	      // Splitting an empty string yields a one-element array holding an empty string, so this
	      // leaves the notes box with a single blank line.
	      FindNotesView.Lines = "".Split('\n');
	          
	      // The old thumbnail is disposed before the reference is dropped, so its image resources
	      // are released at once instead of waiting for garbage collection. The same
	      // dispose-then-null pattern is used wherever FilterImageBox is emptied.
	      if(FilterImageBox.Image != null)
	        {
	          FilterImageBox.Image.Dispose();
	          FilterImageBox.Image = null;
	        }
	      FilterItemView.Items.Clear();
	      // The flag starts false and is threaded through the three FilterCategory calls, each
	      // call receiving the value the previous one returned.
	      bool first = false;
	      ListViewItem LVI = null;

	      first = FilterCategory(RootStandardCategory,first);
	      first = FilterCategory(RootTemporaryCategory,first);
	      first = FilterCategory(RootUserCategory,first);
	     
          // The wait cursor covers row building and sorting. At the end the cursor is set to Arrow
          // rather than restored to whatever it was before.
          this.Cursor = Cursors.WaitCursor;
          
	      // The sorter is detached while rows are added, so the list is not re-sorted as each item
	      // goes in. A new comparer is attached and Sort is called once after the loop.
	      FilterItemView.ListViewItemSorter = null;
	      
	      foreach(Item I in FilteredItems.Values) 
	        {
	          // FirstColumn records whether this row's ListViewItem has been created yet. The
	          // first recognised column creates a new ListViewItem from its text, and each later
	          // one appends a sub-item, so the on-screen column order follows the key order of
	          // FilterColumns.
	          bool FirstColumn = true;
              // FilterColumns is read by consecutive integer keys starting at 1, and the loop
              // stops at the first missing key. With keys 1, 2 and 4, only columns 1 and 2 are
              // shown.
              for(int index = 1; FilterColumns.ContainsKey(index); index++)
                {
                  // Each entry is cast to ItemColumn, and only its Name is used to choose which
                  // attribute of the Item fills the cell.
                  string k = ((ItemColumn)FilterColumns[index]).Name;
                  
                  // Every case below has the same shape for one attribute, and a missing value
                  // becomes an empty string so each row keeps one cell per recognised column. A
                  // column name that matches no case adds no cell and leaves FirstColumn
                  // unchanged.
                  switch(k)
                    {
                      case "Name":
                        if(FirstColumn == true)
                          {
                            if(I.Name != null)
                              {
                                LVI = new ListViewItem(I.Name);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Name != null)
                              {
                                LVI.SubItems.Add(I.Name);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                      case "Type":
                        if(FirstColumn == true)
                          {
                            if(I.Type != null)
                              {
                                LVI = new ListViewItem(I.Type);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Type != null)
                              {
                                LVI.SubItems.Add(I.Type);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                      // Date attributes treat DateTime.MinValue as "not set" and show a blank
                      // cell. Set dates are printed with the default DateTime.ToString format of
                      // the current culture; the Creation, Access, Modified, Received and Sent
                      // cases below follow the same rule.
                      case "Organized":
                        if(FirstColumn == true)
                          {
                            if(I.Organized != System.DateTime.MinValue)
                              {
                                LVI = new ListViewItem((I.Organized).ToString());
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Organized != System.DateTime.MinValue)
                              {
                                LVI.SubItems.Add((I.Organized).ToString());
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                      case "Creation":
                        if(FirstColumn == true)
                          {
                            if(I.CreationTime != System.DateTime.MinValue)
                              {
                                LVI = new ListViewItem((I.CreationTime).ToString());
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.CreationTime != System.DateTime.MinValue)
                              {
                                LVI.SubItems.Add((I.CreationTime).ToString());
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                      case "Access":
                        if(FirstColumn == true)
                          {
                            if(I.LastAccessTime != System.DateTime.MinValue)
                              {
                                LVI = new ListViewItem((I.LastAccessTime).ToString());
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.LastAccessTime != System.DateTime.MinValue)
                              {
                                LVI.SubItems.Add((I.LastAccessTime).ToString());
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                       case "Modified":
                        if(FirstColumn == true)
                          {
                            if(I.LastWriteTime!=System.DateTime.MinValue)
                              {
                                LVI = new ListViewItem((I.LastWriteTime).ToString());
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.LastWriteTime!=System.DateTime.MinValue)
                              {
                                LVI.SubItems.Add((I.LastWriteTime).ToString());
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Path":
                        if(FirstColumn == true)
                          {
                            if(I.Path != null)
                              {
                                LVI = new ListViewItem(I.Path);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Path != null)
                              {
                                LVI.SubItems.Add(I.Path);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Extension":
                        if(FirstColumn == true)
                          {
                            if(I.Extension != null)
                              {
                                LVI = new ListViewItem(I.Extension);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Extension != null)
                              {
                                LVI.SubItems.Add(I.Extension);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    // Length treats -1 as "not set" and shows a blank cell. Any other value,
                    // including 0, is printed as a number.
                    case "Length":
                        if(FirstColumn == true)
                          {
                            if(I.Length != -1)
                              {
                                LVI = new ListViewItem((I.Length).ToString());
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Length != -1)
                              {
                                LVI.SubItems.Add((I.Length).ToString());
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                     case "From":
                        if(FirstColumn == true)
                          {
                            if(I.From != null)
                              {
                                LVI = new ListViewItem(I.From);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.From != null)
                              {
                                LVI.SubItems.Add(I.From);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "To":
                        if(FirstColumn == true)
                          {
                            if(I.To != null)
                              {
                                LVI = new ListViewItem(I.To);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.To != null)
                              {
                                LVI.SubItems.Add(I.To);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Subject":
                        if(FirstColumn == true)
                          {
                            if(I.Subject != null)
                              {
                                LVI = new ListViewItem(I.Subject);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Subject != null)
                              {
                                LVI.SubItems.Add(I.Subject);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Received":
                        if(FirstColumn == true)
                          {
                            if(I.Received != System.DateTime.MinValue)
                              {
                                LVI = new ListViewItem((I.Received).ToString());
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Received != System.DateTime.MinValue)
                              {
                                LVI.SubItems.Add((I.Received).ToString());
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Sent":
                        if(FirstColumn == true)
                          {
                            if(I.Sent != System.DateTime.MinValue)
                              {
                                LVI = new ListViewItem((I.Sent).ToString());
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Sent != System.DateTime.MinValue)
                              {
                                LVI.SubItems.Add((I.Sent).ToString());
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Email":
                        if(FirstColumn == true)
                          {
                            if(I.Email != null)
                              {
                                LVI = new ListViewItem(I.Email);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Email != null)
                              {
                                LVI.SubItems.Add(I.Email);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "URL":
                        if(FirstColumn == true)
                          {
                            if(I.URL != null)
                              {
                                LVI = new ListViewItem(I.URL);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.URL != null)
                              {
                                LVI.SubItems.Add(I.URL);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "First Name":
                        if(FirstColumn == true)
                          {
                            if(I.FirstName != null)
                              {
                                LVI = new ListViewItem(I.FirstName);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.FirstName != null)
                              {
                                LVI.SubItems.Add(I.FirstName);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Last Name":
                        if(FirstColumn == true)
                          {
                            if(I.LastName != null)
                              {
                                LVI = new ListViewItem(I.LastName);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.LastName != null)
                              {
                                LVI.SubItems.Add(I.LastName);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Company":
                        if(FirstColumn == true)
                          {
                            if(I.Company != null)
                              {
                                LVI = new ListViewItem(I.Company);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Company != null)
                              {
                                LVI.SubItems.Add(I.Company);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    case "Categories":
                        if(FirstColumn == true)
                          {
                            if(I.Categories != null)
                              {
                                LVI = new ListViewItem(I.Categories);
                              }
                            else
                              {
                                LVI = new ListViewItem("");
                              }
                            FirstColumn = false;
                          }
                        else
                          {
                            if(I.Categories != null)
                              {
                                LVI.SubItems.Add(I.Categories);
                              }
                            else
                              {
                                LVI.SubItems.Add("");
                              }
                          }
                        break;
                    default:break;
                    }
	            }
              // The row is added only after all its columns are filled. Its Tag holds the Item,
              // which FilterItemView_SelectedIndexChanged casts back to read the Item's Number and
              // Notes.
              FilterItemView.Items.Add(LVI);
              
              LVI.Tag = I;
            }
	          
	        
	
          // The comparer is built from the current FilterSortColumn and FilterSortDirection
          // fields, so each rebuild keeps the sort column and direction last chosen. Sort then
          // orders all rows in one pass.
          FilterItemView.ListViewItemSorter = new ItemComparer(FilterItemView,FilterSortColumn,FilterSortDirection);
          

          FilterItemView.Sort();
	      // Selecting the first row raises FilterItemView_SelectedIndexChanged, which refills
	      // FilterSelectedItems. When the filter leaves no rows, nothing is selected and the list
	      // is not focused.
	      if((FilterItemView.Items.Count) > 0)
	       {
	          FilterItemView.Items[0].Selected = true;
	          FilterItemView.Focus();
	       }
	          
          this.Cursor = Cursors.Arrow;
	      this.Focus();
	    }

	    /// <summary>
	    /// Runs when the user switches tabs. It clamps the form to at least 200 by 200 pixels,
	    /// resizes the tab control, and scales each pane against its tab page. It then sets the
	    /// commands and the Find Results category for the tab now shown, and finally sets
	    /// SelectedItem for the new mode.
	    /// </summary>
	    private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
	    {
	      if(this.Size.Width < 200)
	        {
	          this.Width = 200;
	        }
	      if(this.Size.Height < 200)
	        {
	          this.Height = 200;
	        }
	      
	      // The tab control keeps a fixed margin inside the form: 816-792 makes it 24 pixels
	      // narrower and 584-504 makes it 80 pixels shorter. For example, a 1000 by 700 form gives
	      // a 976 by 620 tab control.
	      TabControl.Width = this.Size.Width-816+792;
	      TabControl.Height = this.Size.Height-584+504;  
	      // Each pane keeps the ratio it had to its tab page at the stored old sizes: new size =
	      // old pane size * current page size / old page size. An old box width of 300 on a
	      // 784-wide page, with the page now 980 wide, gives 300*980/784 = 375. Multiplying before
	      // the integer division avoids losing the fraction early, and each result is also saved
	      // in the matching Current field.
	      OrganizeGroupBox.Width = OrganizeGroupBoxCurrentWidth = ((OrganizeGroupBoxOldWidth*OrganizeTabPage.Width)/OrganizeTabPageOldWidth);	
	      FilterGroupBox.Width = FilterGroupBoxCurrentWidth = ((FilterGroupBoxOldWidth*FilterTabPage.Width)/FilterTabPageOldWidth);
	      StandardBox.Height = StandardViewCurrentHeight = ((StandardViewOldHeight*OrganizeTabPage.Height)/OrganizeTabPageOldHeight);
	      FilterStandardBox.Height = FilterStandardViewCurrentHeight = ((FilterStandardViewOldHeight*FilterTabPage.Height)/FilterTabPageOldHeight);
	      ItemView.Height = ItemViewCurrentHeight = ((ItemViewOldHeight*OrganizeTabPage.Height)/OrganizeTabPageOldHeight);
	      FilterItemView.Height = FilterItemViewCurrentHeight = ((FilterItemViewOldHeight*FilterTabPage.Height)/FilterTabPageOldHeight);
	      CategorizeHelpNotesBox.Width = CategorizeHelpNotesBoxCurrentWidth = ((CategorizeHelpNotesBoxOldWidth*OrganizeTabPage.Width)/OrganizeTabPageOldWidth);
	      CategorizeHelpView.Width = CategorizeHelpViewCurrentWidth = ((CategorizeHelpViewOldWidth*OrganizeTabPage.Width)/OrganizeTabPageOldWidth);
	      FindHelpNotesBox.Width = FindHelpNotesBoxCurrentWidth = ((FindHelpNotesBoxOldWidth*FilterTabPage.Width)/FilterTabPageOldWidth);
	      FindHelpView.Width = FindHelpViewCurrentWidth = ((FindHelpViewOldWidth*FilterTabPage.Width)/FilterTabPageOldWidth);
	      // In both branches, RootResultCategory is looked up by the name "Find Results" under
	      // RootTemporaryCategory and created there when Goto returns null.
	      Category RootResultCategory;
	      
	      string currentTabText = TabControl.SelectedTab.Text;
	      
	      // Dispatch is on the visible tab caption, so changing a tab's Text stops its branch from
	      // running. Any other caption changes no commands and leaves Find Results untouched.
	      switch(currentTabText)
	        {
	           case "Categorize":
	            {
	              // Categorize mode enables all import commands and New Category and disables
	              // Clear Checkmarks. The Find branch sets each of these to the opposite value.
	              ImportFilesButton.Enabled = true;
	              ImportFolderButton.Enabled = true;
	              ImportOutlookFolderButton.Enabled = true;
	              LoadInboxMenuItem.Enabled = true;
	              LoadOutboxMenuItem.Enabled = true;
	              ImportFileMenuItem.Enabled = true;
	              ImportFolderMenuItem.Enabled = true;
	              ImportOutlookMenuItem.Enabled = true;
	              ClearCheckmarks.Enabled = false;
	              NewCategoryMenuItem.Enabled = true;
	              if((RootResultCategory=RootTemporaryCategory.Goto("Find Results")) == null)
	                {
	                  // A newly created Find Results category has its FilterNode removed from its
	                  // tree and gets a fixed Notes text. An existing one is reused as it is
	                  // found.
	                  RootResultCategory = new Category("Find Results",RootTemporaryCategory);
	                  RootResultCategory.FilterNode.Remove();
	                  RootResultCategory.Notes = "Results from the current find settings";
	                }
	              // When entering Categorize, Find Results is emptied and then filled with every
	              // item still in FilteredItems from the last Find, so the latest find results can
	              // be browsed as a category.
	              RootResultCategory.Items.Clear();
	              foreach(Item I in FilteredItems.Values)
	                {
	                  RootResultCategory.AddItem(I);
	                }
	              ModeLabel.Text = "Categorize";
	              CategorizeHelpView.Lines = "Click the Categorize tab to enter Categorize mode.  The Categories tree has Outlook and Files categories plus user created categories and sub-categories.\n\nCategorize mode is used to create categories, index items to categories, view items indexed to a category, view attributes of items in columns and open items. \n\nA single mouse click selects a category or item.  \n\nRight clicking a category opens a menu for managing the tree- Expanding or Collapsing the tree, Selecting all Items and adding a Snippet.  A Snippet is a note that can be attached to a category.\n\nImporting items into the PDL is accomplished with the Import Files, Import File Folder and Import Outlook Folder buttons on the Menu Bar. The Import File Folder button imports My Documents folders into PDL under the Files category where they appear as PDL categories in the Category tree.  Outlook folders are imported using the Import Outlook Folder button where they appear under the Outlook category. \n\nIndividual items or folders can also be dragged and dropped into a category or into the Items pane from Windows Explorer or Outlook.\n\nURLs must be dragged into the PDL.\n\nItems are categorized by selecting the item or items and clicking on the boxes next to the appropriate categories.\n\nDouble clicking on a Category results in all items in the category appearing in the Items Pane. Note: Double clicking is equivalent to selecting plus hitting the Enter key.\n\nDouble clicking an item or selecting it and hitting Enter opens the item.  Note: A Windows anomaly may cause the application to open behind the PDL window.\n\nThe user can also select an individual item by using the up/down arrows on the keyboard.\n\nThe user can delete selected items with the delete key.\n\nRight clicking on a selected Item opens a menu. (Delete, Launch and Select Columns). The Launch command will open the application. The Select Columns command opens the Select Columns dialog box allowing you to view attributes in columns.\n\nAll the items in a category are selected by right clicking on a category and using the \"Select All Items\" command or pressing Ctrl and A.\n\nMultiple items are selected by holding the Ctrl key and individually selecting each item. \n\nRight click on a category to create a Snippet. The Snippet's name appears in the Items pane and the contents appear in the Notes pane.  \n\nDouble clicking an Attribute expands the tree.  Double clicking sub-attributes puts associated items in the Items Pane. \n\nDouble clicking on the URLs Attribute expands the tree and shows all stored URLs.  Double clicking on a URL opens that web page.".Split('\n');
	              break;
	             }
	           case "Find":
	            {
	              ImportFilesButton.Enabled = false;
	              ImportFolderButton.Enabled = false;
	              ImportOutlookFolderButton.Enabled = false;
	              LoadInboxMenuItem.Enabled = false;
	              LoadOutboxMenuItem.Enabled= false;
	              ImportFileMenuItem.Enabled = false;
	              ImportFolderMenuItem.Enabled= false;
	              ImportOutlookMenuItem.Enabled= false;
	              ClearCheckmarks.Enabled = true;
	              NewCategoryMenuItem.Enabled= false;
	              // Entering Find empties Find Results instead of filling it. ShowFilterItems
	              // below recomputes the result list from the current checks, and the category is
	              // filled from FilteredItems only on the next switch back to Categorize.
	              if((RootResultCategory=RootTemporaryCategory.Goto("Find Results")) == null)
	                {
	                  RootResultCategory = new Category("Find Results",RootTemporaryCategory);
	                  RootResultCategory.FilterNode.Remove();
	                  RootResultCategory.Notes = "Results from the current find settings";
	                }
	              RootResultCategory.Items.Clear();
	              FindNotesView.Lines = "".Split('\n');
	              FindHelpView.Lines = "The Find tab puts the user in the Find Mode. \n\nThe user can find Items associated with one or more categories and one or more attributes.  Checking boxes next to categories and attributes selects items that have all of the checked attributes and are in all of the checked categories.\n\nThe Find function is a logical AND function.  As more boxes are checked fewer items will appear in the items pane.\n\nFind Items associated with one or more categories by checking boxes next to categories to find items that simultaneously belong to multiple categories.  For example, you can find a recipe that is Italian AND Beef AND Pasta.\n\nFind Items associated with one or more attributes by checking boxes next to the appropriate attributes. \n\nFor example, find all word documents within a Length range or find all items in the Lava Plume Category that are also Excel documents within a certain Length.\n\nOpen an item by double clicking on it. Note:  A Windows anomaly may open the application may behind the PDL window.\n\nRight clicking an item opens the Select Column command allows the user to view item attributes for the columns.\n\nAttach a note to a selected item by typing the note in the Notes pane.\n\nTo collapse/expand the tree, right click on a Category and select the desired action.".Split('\n');
	              // Notes are read-only in the Find tab, and every branch of
	              // FilterItemView_SelectedIndexChanged keeps them read-only.
	              FindNotesView.ReadOnly = true;

	              if(FilterImageBox.Image != null)
	                {
	                  FilterImageBox.Image.Dispose();
	                  FilterImageBox.Image = null;
	                }
	              // The selection set is emptied before ShowFilterItems so it holds no items from
	              // the previous visit. Selecting the first rebuilt row then refills it.
	              FilterSelectedItems.Clear();
	              ShowFilterItems();
	              ModeLabel.Text = "Find";
	              break;
	          }
	          }
	      
	      // SelectedItem refers to an item only in Categorize mode with exactly one row selected
	      // in ItemView; otherwise it is null. This line runs after the Find branch's
	      // ShowFilterItems, so whatever the selection handler set during that rebuild is
	      // overwritten here.
	      SelectedItem = (currentTabText == "Categorize" && ItemView.SelectedItems.Count == 1) ? (Item)ItemView.SelectedItems[0].Tag : null;
	    }
	    
	    /// <summary>
	    /// Every check change in the user category tree rebuilds the result list. There is no
	    /// IgnoreChecks test here, so each node checked by code triggers its own rebuild.
	    /// </summary>
	    private void FilterUserView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
	    {
	      ShowFilterItems();
	      FindHelpView.Lines = "74: The Item pane has been updated to show the items in all checked categories and attributes.".Split('\n');
	    }
	    
	    /// <summary>
	    /// Keeps FilterSelectedItems in step with the selected rows of FilterItemView, keyed by
	    /// each Item's Number and taken from the row Tag set in ShowFilterItems. Notes and
	    /// thumbnail change only while the list has focus. One selected row shows that item's notes
	    /// and thumbnail and becomes SelectedItem. Several rows clear both and set SelectedItem to
	    /// null. No rows clears both and leaves SelectedItem as it was.
	    /// </summary>
	    private void FilterItemView_SelectedIndexChanged(object sender, System.EventArgs e)
	    {
	      // The set is cleared and rebuilt on each change rather than updated in place, so after
	      // every change it mirrors exactly the rows now selected.
	      FilterSelectedItems.Clear();
	      if((FilterItemView.SelectedItems.Count)>0)
	        {
	          for(int i=0;i<FilterItemView.SelectedItems.Count;i++)
	            {
	              ListViewItem LI = FilterItemView.SelectedItems[i];
	              Item I = (Item)(LI).Tag;
	              FilterSelectedItems.Add(I.Number,I);
	            }
	          // A selection change while the list lacks focus updates only FilterSelectedItems,
	          // leaving notes, thumbnail and SelectedItem as they were.
	          if(FilterItemView.Focused == true)
	            {
	              if(FilterSelectedItems.Count == 1)
	                {
	                  SelectedItem = (Item)(FilterItemView.SelectedItems[0].Tag);
	                  // Notes is split on '\n' into the box's lines, so it must not be null here,
	                  // since Split is called on it directly.
	                  FindNotesView.Lines = (SelectedItem.Notes).Split('\n');
	                  DisplayFilterThumbNail(SelectedItem);
	                  // Refresh repaints the form so the new notes and thumbnail appear at once.
	                  Refresh();
	                  FindNotesView.ReadOnly = true;
	                }
	              else
	                {
	                  SelectedItem = null;
	                  FindNotesView.Lines = "".Split('\n');
	                  if(FilterImageBox.Image != null)
	                    {
	                      FilterImageBox.Image.Dispose();
	                      FilterImageBox.Image = null;
	                    }
                       FindNotesView.ReadOnly = true;
	                }
	              
	              
	            }
	        }
	      else
	        {
	          if(FilterItemView.Focused == true)
	            {
	              FindNotesView.Lines = "".Split('\n');
	              if(FilterImageBox.Image != null)
	                {
	                  FilterImageBox.Image.Dispose();
	                  FilterImageBox.Image = null;
	                }
                   FindNotesView.ReadOnly = true;
	             }
	        }

	      CategorizeHelpView.Lines = "88".Split('\n');
	    }
	    
	    /// <summary>
	    /// Shows a scaled preview in FilterImageBox when the Item's Type is "File", its ID ends in
	    /// one of the listed picture extensions, and a file exists at Path plus Name. In every
	    /// other case, including a failed load, the box is emptied and its old image disposed.
	    /// </summary>
	    private void DisplayFilterThumbNail(Item I)
	    {
	      if(I.Type == "File")
	        {
	          string[]Filename;
	          // The extension is the text after the last dot of ID, lowercased, so "Photo.JPG"
	          // gives "jpg" and "a.b.png" gives "png". An ID with no dot splits into one piece,
	          // the whole ID. The file actually opened is built from Path and Name, not from ID.
	          Filename = (I.ID).Split('.');
	          int count = Filename.Length;
	        
	          if(count > 0)
	            {
	              string extension;
	              extension = Filename[count-1].ToLower();
	              switch(extension)
	                {
	                  case "jpg":
	                  case "png":
	                  case "bmp":
	                  case "jpeg":
	                  case "tif":
	                  case "ico":
	                    {
	                      // File.Exists is checked first, so a moved or deleted file simply clears
	                      // the preview. The try below still catches files that exist but cannot
	                      // be read as images.
	                      if(File.Exists(Path.Combine(I.Path, I.Name)))
	                        {
	                          Image myImage = null;
	                          try
	                            {
	                              myImage = Image.FromFile(Path.Combine(I.Path, I.Name));
	                  
	                              float x,y;
	                              int a, b;

	                              // x and y are the factors that would make the image fit the
	                              // box's width and height; the smaller one is used so the whole
	                              // image fits with its shape kept. A 200 by 150 box and an 800 by
	                              // 400 image give x = 0.25 and y = 0.375, so x is used and the
	                              // thumbnail is 200 by 100.
	                              x = (float)FilterImageBox.Width/(float)myImage.Width;
	                              y = (float)FilterImageBox.Height/(float)myImage.Height;

	                              if(y < x)
	                                {
	                                  a = (int)(myImage.Width*y);
	                                  b = (int)(myImage.Height*y);
	                                }
	                              else
	                                {
	                                  a = (int)(myImage.Width*x);
	                                  b = (int)(myImage.Height*x);
	                                }
	                  
	                              // The full image is disposed right after the thumbnail is made,
	                              // which releases the file that Image.FromFile keeps open. The
	                              // previous box image is disposed before the new thumbnail
	                              // replaces it.
	                              Image myThumbnail = myImage.GetThumbnailImage(a,b,myCallback,IntPtr.Zero);
	                              myImage.Dispose();
                                    if(FilterImageBox.Image != null)
                                      {
                                        FilterImageBox.Image.Dispose();
                                        FilterImageBox.Image = null;
                                      }
                                    FilterImageBox.Image = myThumbnail;
	                            }
	                          catch(Exception)
	                            {
	                              if(myImage != null)
	                                {
	                                  myImage.Dispose();
	                                }
	                              if(FilterImageBox.Image != null)
	                                {
	                                  FilterImageBox.Image.Dispose();
	                                  FilterImageBox.Image = null;
	                                }
	                            }
	                        }
	                      else
	                        {
	                          if(FilterImageBox.Image != null)
	                            {
	                              FilterImageBox.Image.Dispose();
	                              FilterImageBox.Image = null;
	                            }
	                        }
	                      break;
	                    }
	                  default:
	                    {
	                      if(FilterImageBox.Image != null)
	                        {
	                          FilterImageBox.Image.Dispose();
	                          FilterImageBox.Image = null;
	                        }
	                      break;
	                    }
	                }
	            }
	          else
	            {
                  if(FilterImageBox.Image != null)
                    {
                      FilterImageBox.Image.Dispose();
                      FilterImageBox.Image = null;
                    }
	            }   
	        }
	      else if(FilterImageBox.Image != null)
	        {
	          FilterImageBox.Image.Dispose();
	          FilterImageBox.Image = null;
	        }
	    }
	    
	    /// <summary>
	    /// Hit-tests the release point to set ClickedCategory from the node's Tag, or to null over
	    /// empty space. This happens for every mouse button, so ClickedCategory always reflects the
	    /// last release. On a right release over a category, that category is selected in
	    /// "Attributes" mode and the help text is updated.
	    /// </summary>
	    private void StandardView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	    {
	      if(StandardView.GetNodeAt(e.X,e.Y) != null)
	        {
	          ClickedCategory = (Category)(StandardView.GetNodeAt(e.X,e.Y)).Tag;
	        }
	      else
	        {
              ClickedCategory = null;
	        }
	      
          if(e.Button == MouseButtons.Right)
            {
              if(ClickedCategory != null)
                {
                  // Only the "Uncategorized Items" category directly under RootTemporaryCategory
                  // is refilled here. Every entry of Items is copied into a new collection held in
                  // the Uncategorized field, RemoveCategoryItems runs on RootUserCategory, and
                  // then that collection becomes the category's Items.
                  if(ClickedCategory.ParentCategory == RootTemporaryCategory && ClickedCategory.Name == "Uncategorized Items")
                    {
	                  Uncategorized = new ItemCollection();
	              
	                  // Items is enumerated as DictionaryEntry pairs, and each key and value is
	                  // copied into the new collection unchanged.
	                  foreach(DictionaryEntry de in Items)
	                    {
	                      Uncategorized.Add(de.Key,de.Value);
	                    }
	              
	                  RemoveCategoryItems(RootUserCategory);
	                  ClickedCategory.Items = Uncategorized;
                    }
     	          // IgnoreSelection is set only across the SelectCategory call and cleared
     	          // afterwards, so code that checks it sees it set only while this selection is
     	          // being made.
     	          IgnoreSelection = true;
                  SelectCategory(ClickedCategory,"Attributes");
                  CategorizeHelpView.Lines = "3: All items with this attribute are now displayed in the Item pane.\n\nThe first item has been selected. You can change the selection with the up and down arrows, or with the normal Windows selection procedures.\n\nThe selected items can be added or removed from categories by checking or unchecking the box next to the category name.".Split('\n');
                  IgnoreSelection = false;  
                }
              else
                CategorizeHelpView.Lines = "24".Split('\n');
            }
          return;
	    }
	    
	    /// <summary>
	    /// The three tree menu commands act on the SelectedNode field, which must be set before the
	    /// menu item is clicked. Collapse and Expand change only that node, while ExpandAll also
	    /// opens every node below it.
	    /// </summary>
	    private void StandardCollapseMenuItem_Click(object sender, System.EventArgs e)
	    {
	      SelectedNode.Collapse();
          CategorizeHelpView.Lines = "The attribute tree has been collapsed. Expand it with a right-click menu or by clicking on the plus sign next to the attribute name".Split('\n');
	    }
    
	    private void StandardExpandMenuItem_Click(object sender, System.EventArgs e)
	    {
	      SelectedNode.Expand();
          CategorizeHelpView.Lines = "The attribute has been expanded. Collapse it with a right-click menu or by clicking on the minus sign next to the attribute name".Split('\n');
	    }


	    private void StandardExpandAllMenuItem_Click(object sender, System.EventArgs e)
	    {
	      SelectedNode.ExpandAll();
          CategorizeHelpView.Lines = "The attribute has been fully expanded. Collapse it with a right-click menu or by clicking on the minus sign next to the attribute name".Split('\n');
	    }


	    /// <summary>
	    /// Rebuilds the result list after a check change in the standard tree unless IgnoreChecks
	    /// is true. While IgnoreChecks is set, checks made by code cause no rebuild.
	    /// </summary>
	    private void FilterStandardView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
	    {
	      if(IgnoreChecks != true)
	        {
	          ShowFilterItems();
              CategorizeHelpView.Lines = "69".Split('\n');
	        }
	    }


    }
}
