/*
 * Imports file folders and Outlook folders into the category tree, keeps a list of watched
 * folders, and handles mouse, menu and notes events that set context-menu visibility and the
 * dynamic help pane. Each import empties the temporary "New to PDL" and "Last Import" categories
 * under RootTemporaryCategory, fills them through AddDirectory, AddOutlookItem or
 * ImportOutlookFolder, and then selects one of them in the "Attributes" view with IgnoreSelection
 * raised. The tree mouse handlers share ClickedCategory and SelectedNode, and the two item lists
 * arm a drag on mouse-down through ItemViewStartDrag or FilterItemViewStartDrag, which the next
 * mouse move uses and clears. Each folder added to the watch list gets its own FileSystemWatcher,
 * kept in the list item's Tag, whose events queue AutoAddFile on the UI thread with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Microsoft.CSharp;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Principal;

using Microsoft.Win32;

namespace Personal_Data_Librarian
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// On OK this empties the two temporary categories, builds one category per path segment
        /// under "Files", and passes the real selected path and the deepest category to
        /// AddDirectory. The closing block that picks "New to PDL" or "Last Import" also runs when
        /// the dialog is cancelled.
        /// </summary>
        private void ImportFolderMenuItem_Click(object sender, System.EventArgs e)
        {
            Dialog.ShowNewFolderButton = false;
            // Splitting on '\n' gives one help-pane line per piece, so each "\n\n" in the text
            // leaves an empty line between paragraphs; the other help texts in this file are built
            // the same way.
            CategorizeHelpView.Lines = "Import File Folders Button or Command opens a dialog box for importing folders from My Computer, My Documents or My Network Places into the Items pane for categorization. \n\nThe PDL creates a main Files category. The imported folders and their subfolders will become categories/subcategories and retain their hierarchy. The categories/subcategories uses the names of the folders/subfolders.\n\nThe folders can be in a fixed disk drive, removable disk drive or any Network drive.\n\nThe user selects a folder and then clicks OK.\n\nFolders imported are associated with the two Temporary Attributes-Last Import and New to PDL.\n\nThe Last Import attribute contains all the items the user just imported. (In any folder or subfolder).\n\nNew to PDL attribute displays only items that are new to PDL. Items previously imported to the PDL are not displayed.\n\nThe PDL ensures there are no duplicate items.\n\nDouble click on Last Import or New to PDL to see the items for categorization or deletion. \n\nItems in the Items pane are associated with categories by selecting an individual item and clicking on the boxes next to categories.\n\nAll the items in the selected group become associated with all the checked categories.\n\nAll the items in a category are selected by right clicking on a category and using the \"Select All Items\" command or by simultaneously hitting the Ctrl and A keys.\n\nHold the ctrl key and individually select each item to select multiple non-contiguous items. ".Split('\n');
            Category c;
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                // The wait cursor stays on until the Cursors.Arrow assignment at the end of the
                // method, so it covers the whole of AddDirectory.
                Cursor = Cursors.WaitCursor;
                // Create the "New to PDL" Category if it doesn't already exist.
                c = RootTemporaryCategory.Goto("New to PDL");
                if (c == null)
                {
                    // The constructor receives RootTemporaryCategory as the parent, and the later
                    // Goto("New to PDL") lookup finds the category by that name.
                    c = new Category("New to PDL", RootTemporaryCategory);
                    c.Notes = "New imported items";
                }

                // Clear items in "New to PDL"
                c.Items.Clear();

                // Create the "Last Import" Category if it doesn't already exist.
                c = RootTemporaryCategory.Goto("Last Import");
                if (c == null)
                {
                    c = new Category("Last Import", RootTemporaryCategory);
                    c.Notes = "Latest imported items";
                }

                // Clear items in "Last Import"
                c.Items.Clear();

                // Seach for the "Files" subcategory and create
                // it if it doesn't already exist
                Category CurrCategory;
                // Every folder import lands under the single "Files" category, which is created
                // the first time and reused after that.
                CurrCategory = RootUserCategory.Goto("Files");
                if (CurrCategory == null)
                {
                    CurrCategory = new Category("Files", RootUserCategory);
                    CurrCategory.Notes = "Files";
                }
                // Expanding the root keeps the "Files" branch visible while the path categories
                // below it are added.
                RootUserCategory.Node.Expand();

                // Get the path for the selected directory
                string GUI;
                // A path inside the user's Personal (Documents) folder is relabelled so its
                // categories start at "My Documents" instead of the full profile path. Example: if
                // Personal is "D:\Docs" and the user picks "D:\Docs\Work\Q1", Remove(0, 7) leaves
                // "\Work\Q1", GUI becomes "My Documents\Work\Q1", and the split gives "My
                // Documents", "Work", "Q1".
                if (Dialog.SelectedPath.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
                {
                    GUI = Dialog.SelectedPath.Remove(0, Environment.GetFolderPath(Environment.SpecialFolder.Personal).Length);
                    GUI = "My Documents" + GUI;
                }
                else
                {
                    // Any other path is used as it is, so the drive part becomes the first
                    // category: "E:\Photos" splits into "E:" and "Photos".
                    GUI = Dialog.SelectedPath;
                }
                string[] Directories = GUI.Split('\\');

                // Traverse the "Files" subcategory to find/create the similarly
                // named categories/subcategories.
                for (int k = 0; k < Directories.Length; ++k)
                {
                    // Each step reuses an existing child with the segment's name or creates it, so
                    // importing the same folder again extends the existing branch and adds no
                    // duplicate categories.
                    Category NextCategory;
                    NextCategory = CurrCategory.Goto(Directories[k]);
                    if (NextCategory == null)
                    {
                        // If a category does not exist then create it.
                        NextCategory = new Category(Directories[k], CurrCategory);
                        NextCategory.Notes = Directories[k];
                    }
                    // The parent is expanded before moving down, so the whole chain down to the
                    // target category ends up open in the tree.
                    CurrCategory.Node.Expand();
                    CurrCategory = NextCategory;
                }

                // Start importing.  CurrCategory is now the category into which
                // all the similarly named folders will be imported.
                AddDirectory(Dialog.SelectedPath, CurrCategory);
            }

            // Re-select "New to PDL"
            c = RootTemporaryCategory.Goto("New to PDL");

            // If no items were imported to "New to PDL", then go to
            // "Last Import".
            if (c.Items.Count == 0)
            {
                // If nothing new arrived, the view falls back to "Last Import", which still lists
                // every item the import touched.
                c = RootTemporaryCategory.Goto("Last Import");
            }
            // IgnoreSelection is set only for the duration of SelectCategory and then cleared, so
            // code that reads the flag can tell this selection apart from one made by the user.
            IgnoreSelection = true;
            SelectCategory(c, "Attributes");
            IgnoreSelection = false;
            // ShowCategoryItems fills the Items pane from the category just selected.
            ShowCategoryItems();

            // The cursor goes back to the arrow on every path, including a cancelled dialog.
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Mirrors the folder import for Outlook: an OutlookBrowser rooted at the MAPI "Personal
        /// Folders" store supplies a backslash-separated folder path, which becomes categories
        /// under "Outlook" while a folder handle is walked down the same names.
        /// </summary>
        private void ImportOutlookMenuItem_Click(object sender, System.EventArgs e)
        {
            //Get Folder/Category Browser Dialog
            //Create Outlook browser
            OutlookBrowser Dialog = new OutlookBrowser(); 
            
            // Create Access Point for Outlook
            Outlook.NameSpace Namespace = Outlook.GetNamespace("MAPI");

            // Set the Dialog to root at the Personal Folders
            Dialog.RootFolder = Namespace.Folders["Personal Folders"];

            // "this.Dialog" is the form's folder dialog field, not the local OutlookBrowser also
            // named Dialog.
            this.Dialog.ShowNewFolderButton = false;
            CategorizeHelpView.Lines = "Import Outlook Folder command imports all or any particular Outlook folder into the PDL. Folders appear under Outlook in the Category tree and all items appear in the Items pane. \n\nThe PDL creates a main Outlook category and imported folders and their subfolders become categories/subcategories and retain their hierarchy. The categories/subcategories are the names of the folders/subfolders.\n\nTo import Outlook Folders selects the folder and click OK.\n\nFolders imported are associated with the two Temporary Attributes-Last Import and New to PDL.\n\nThe Last Import attribute contains all the items the user just imported. (In any folder or subfolder).\n\nNew to PDL attribute displays only items that are new to PDL. Items previously imported to the PDL are not displayed.\n\nDouble click on Last Import or New to PDL to see the items for categorization or deletion.\n\nItems in the Items pane are associated with categories by selecting an individual item and clicking on the boxes next to categories.\n\nAll the items in a selected group become associated with all checked categories.\n\nAll the items in a category are selected by right clicking on a category and using the \"Select All Items\" command or by simultaneously hitting the Ctrl and A keys.\n\nHold the ctrl key and individually select each item to select multiple non-contiguous items. ".Split('\n');
            Category c;
            // The browser is shown modally with the form as its owner.
            if (Dialog.ShowDialog(this) == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                // Create the "New to PDL" Category if it doesn't already exist.
                c = RootTemporaryCategory.Goto("New to PDL");
                if (c == null)
                {
                    c = new Category("New to PDL", RootTemporaryCategory) ;
                    c.Notes = "New imported items";
                }

                // Clear items in "New to PDL"
                c.Items.Clear();

                // Create the "Last Import" Category if it doesn't already exist.
                c = RootTemporaryCategory.Goto("Last Import");
                if (c == null)
                {
                    c = new Category("Last Import", RootTemporaryCategory);
                    c.Notes = "Latest imported items";
                }

                // Clear items in "Last Import"
                c.Items.Clear();

                // Check if the user actually selected something.
                if (Dialog.SelectedFolderPath != null)
                {
                    // Get the Outlook Folder handle based on the user selection.
                    Outlook.MAPIFolder SelectedFolder = Dialog.RootFolder ;
                    // The browser's selected path is split on backslashes, and each part after the
                    // first three names an Outlook folder level below RootFolder.
                    string[] Directories = Dialog.SelectedFolderPath.Split('\\');

                    // Created "Outlook" category under root category.
                    RootUserCategory.Node.Expand();
                    // Outlook imports are grouped under a single "Outlook" category below the user
                    // root, created the first time and reused after that.
                    Category CurrCategory;
                    CurrCategory= RootUserCategory.Goto("Outlook");
                    if (CurrCategory == null)
                    {
                        CurrCategory = new Category("Outlook", RootUserCategory);
                        CurrCategory.Notes = "Outlook";
                    }

                    // Start with the User selected folder.  The folders are named
                    // similarly as the subcategories in the PDL.  We need to search
                    // and create subcategories in the PDL if they don't exist.
                    for (int k = 3; k < Directories.Length; ++k)
                    {
                        // The loop starts at index 3, so segments 0 to 2 are not mapped; with five
                        // segments, only segments 3 and 4 become categories. Each step finds or
                        // creates the subcategory and also moves SelectedFolder one level down
                        // through Folders by the same name, so the category and the folder handle
                        // stay in step.
                        Category NextCategory;
                        NextCategory = CurrCategory.Goto(Directories[k]);
                        if (NextCategory == null)
                        {
                            // If the subcategory for the folder does not exist then
                            // create it.
                            NextCategory = new Category(Directories[k], CurrCategory);
                            NextCategory.Notes = Directories[k];
                        }
                        CurrCategory.Node.Expand();
                        CurrCategory = NextCategory;

                        // Update the "SelectedFolder" handle to point to the correct folder.
                        SelectedFolder = SelectedFolder.Folders[Directories[k]];
                    }

                    // Import items in the Folder into the PDL
                    foreach (var Item in SelectedFolder.Items)
                    {
                        // Each item in the target folder is added to CurrCategory, the deepest
                        // category built by the loop.
                        AddOutlookItem(SelectedFolder, Item, CurrCategory);
                        // ReleaseComObject frees the wrapper for each enumerated Outlook object as
                        // soon as it has been handled, rather than leaving the COM reference to
                        // the garbage collector.
                        Marshal.ReleaseComObject(Item);
                    }

                    // Import Subfolders within the Folder into the PDL
                    foreach (var SubFolder in SelectedFolder.Folders)
                    {
                        // Subfolders go through AddOutlookItem as well, with the same parent
                        // folder and category as the items.
                        AddOutlookItem(SelectedFolder, SubFolder, CurrCategory);
                        Marshal.ReleaseComObject(SubFolder);
                    }
                }
            }
            // The browser is disposed whether the dialog returned OK or not.
            Dialog.Dispose();

            // Re-select "New to PDL"
            c = RootTemporaryCategory.Goto("New to PDL");

            // If no items were imported to "New to PDL", then go to
            // "Last Import".
            if (c.Items.Count == 0)
            {
                c = RootTemporaryCategory.Goto("Last Import");
            }
            IgnoreSelection = true;
            SelectCategory(c, "Attributes");
            IgnoreSelection = false;
            ShowCategoryItems();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Writes the notes box back to the item or category that has focus. This only happens when
        /// the box is editable and IgnoreNotesChanges is off, so code can load notes into the box
        /// with that flag raised without writing them back.
        /// </summary>
        private void CategorizeNotesView_TextChanged(object sender, System.EventArgs e)
        {
            if (!CategorizeNotesView.ReadOnly && !IgnoreNotesChanges)
            {
                // Rejoining the lines with '\n' turns any line ending the box used into a single
                // '\n'. An empty box has no lines, so tmp stays null and becomes "" below.
                string tmp = null ;
                for (int k = 0; k < CategorizeNotesView.Lines.Length; ++k)
                {
                    if (tmp == null)
                    {
                        tmp = CategorizeNotesView.Lines[k];
                    }
                    else
                    {
                        tmp = tmp + '\n' + CategorizeNotesView.Lines[k];
                    }
                }

                if (tmp == null)
                {
                    tmp = "";
                }

                // FocusView chooses the owner of the notes: "Items" writes to SelectedItem,
                // "Categories" to SelectedCategory, and any other value writes nothing.
                switch (FocusView)
                {
                    case "Items":
                        // TimerCount is set back to 0 only once it has reached 60; below that an
                        // edit leaves it unchanged.
                        if (TimerCount >= 60)
                        {
                            TimerCount = 0;
                        }
                        SelectedItem.Notes = tmp;
                        break;
                    case "Categories":
                        if (TimerCount >= 60)
                        {
                            TimerCount = 0;
                        }
                        SelectedCategory.Notes = tmp;
                        break;
                }
            }
        }

        /// <summary>
        /// Records the category under the cursor (null over empty space) and, on a right click,
        /// sets the shared User* context-menu items for where the click landed before returning.
        /// </summary>
        private void UserView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeNode tr;
            if ((tr = UserView.GetNodeAt(e.X, e.Y)) != null)
            {
                // Each tree node carries its Category in Tag, which is why the cast works.
                ClickedCategory = (Category)tr.Tag;
            }
            else
            {
                ClickedCategory = null;
            }

            if (e.Button == MouseButtons.Right)
            {
                SelectedNode = UserView.GetNodeAt(e.X, e.Y);
                // Empty space offers only New Category; any node except the first top-level node
                // offers every command; the first top-level node hides Delete, Edit and Select All
                // but keeps New, expand, collapse and Add Snippet.
                if (SelectedNode == null)
                {
                    UserNewMenuItem.Visible = true;
                    UserDeleteMenuItem.Visible = false;
                    UserEditMenuItem.Visible = false;
                    UserExpandMenuItem.Visible = false;
                    UserExpandAllMenuItem.Visible = false;
                    UserCollapseMenuItem.Visible = false;
                    UserSelectMenuItem.Visible = false;
                    UserAddSnippetMenuItem.Visible = false;
                }
                else if (tr != UserView.Nodes[0])
                {
                    UserNewMenuItem.Visible = true;
                    UserDeleteMenuItem.Visible = true;
                    UserEditMenuItem.Visible = true;
                    UserExpandMenuItem.Visible = true;
                    UserExpandAllMenuItem.Visible = true;
                    UserCollapseMenuItem.Visible = true;
                    UserSelectMenuItem.Visible = true;
                    UserAddSnippetMenuItem.Visible = true;
                }
                else
                {
                    UserNewMenuItem.Visible = true;
                    UserDeleteMenuItem.Visible = false;
                    UserEditMenuItem.Visible = false;
                    UserExpandMenuItem.Visible = true;
                    UserExpandAllMenuItem.Visible = true;
                    UserCollapseMenuItem.Visible = true;
                    UserSelectMenuItem.Visible = false;
                    UserAddSnippetMenuItem.Visible = true;
                }
                CategorizeHelpView.Lines = "Right click on Categories opens a menu\n\nNew Category: Creates a new sub-Category\n\nDelete Category: Deletes the category.\n\nEdit category Name: Rename the category\n\nCollapse: Collapses the tree\n\nExpand: Expands the tree one level\n\nExpand All:  Expands the whole tree.\n\nSelect All Items: Selects all items associated with the category in the Items pane\n\nRight click on a category to create a Snippet.  Name the Snippet that appears in the Items pane. The contents of the Snippet appear in the Notes pane.".Split('\n');
                // Returning here keeps the left-click help text below from replacing the
                // right-click help.
                return;
            }

            // A left click on empty space shows the general Categories help; a click on a node
            // leaves the help pane unchanged here.
            if ((e.Button == MouseButtons.Left) && (ClickedCategory == null))
            {
                CategorizeHelpView.Lines = "The Categories pane is used for creating a category tree. Items can then be categorized to these categories.\n\nItems can be files, Email items, URLs and Snippets.(notes attached to a category)\n\nDouble clicking on a category will display all items associated with that category.\n\nClick on the +sign to expand a category tree.\n\nSingle click or double click on a category and follow the instructions in the dynamic help pane.".Split('\n');
            }
        }

        /// <summary>
        /// Same pattern as UserView_MouseDown for the attribute tree, using the Standard* menu
        /// items.
        /// </summary>
        private void StandardView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (StandardView.GetNodeAt(e.X, e.Y) != null)
            {
                ClickedCategory = (Category)StandardView.GetNodeAt(e.X, e.Y).Tag;
            }
            else
            {
                ClickedCategory = null;
            }
            if (e.Button == MouseButtons.Right)
            {
                if ((SelectedNode = StandardView.GetNodeAt(e.X, e.Y)) != null)
                {
                    // A right click does not move the TreeView selection on its own, so it is set
                    // here to match the node the menu was opened on.
                    StandardView.SelectedNode = SelectedNode;
                    StandardExpandMenuItem.Visible = true;
                    StandardCollapseMenuItem.Visible = true;
                    StandardExpandAllMenuItem.Visible = true;
                    StandardSelectMenuItem.Visible = true;
                    // Refresh is offered for only one node: a category named "Uncategorized Items"
                    // whose parent is RootTemporaryCategory. Both conditions must hold.
                    StandardRefreshMenuItem.Visible = (((Category)(SelectedNode.Tag)).ParentCategory == RootTemporaryCategory && ((Category)(SelectedNode.Tag)).Name == "Uncategorized Items");
                }
                else
                {
                    StandardExpandMenuItem.Visible = false;
                    StandardCollapseMenuItem.Visible = false;
                    StandardExpandAllMenuItem.Visible = false;
                    StandardSelectMenuItem.Visible = false;
                    StandardRefreshMenuItem.Visible = false;
                }
                CategorizeHelpView.Lines = "Collapse: Collapses the tree.\n\nExpand: Expands the tree one level\n\nExpand All: Expands the whole tree.\n\nSelect All Items: Selects all items associated with that attribute".Split('\n');
                return;
            }
            if ((e.Button == MouseButtons.Left) && (ClickedCategory == null))
            {
                CategorizeHelpView.Lines = "The Attributes pane is used for finding items with a certain attribute.\n\nClick on the +sign to expand an attribute tree\n\nSingle click or double click on an attribute and follow the instructions in the dynamic help pane.".Split('\n');
            }
        }

        /// <summary>
        /// Clears the drag flag on each press, sets the right-click menu items from the selection,
        /// and arms a drag after a single click on a selected item.
        /// </summary>
        private void ItemView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ItemViewStartDrag = false;
            if (e.Button == MouseButtons.Right)
            {
                if (SelectedCategory != null)
                {
                    // Select Columns needs a current category, so it is hidden when
                    // SelectedCategory is null.
                    ColumnsMenuItem.Visible = true;
                }
                else
                {
                    ColumnsMenuItem.Visible = false;
                }
                if (ItemView.SelectedItems.Count > 0)
                {
                    ItemDeleteMenuItem.Visible = true;
                    // Launch is offered only for exactly one selected item, while Delete accepts
                    // any non-zero count.
                    if (ItemView.SelectedItems.Count == 1)
                    {
                        ItemActivateMenuItem.Visible = true;
                    }
                    else
                    {
                        ItemActivateMenuItem.Visible = false;
                    }
                }
                else
                {
                    ItemDeleteMenuItem.Visible = false;
                    ItemActivateMenuItem.Visible = false;
                }
                // The help text is chosen from the SelectedItems collection, not from
                // ItemView.SelectedItems, which the menu checks above use.
                if (SelectedItems.Count == 0)
                {
                    CategorizeHelpView.Lines = "Select Columns opens a dialog box for adding managing attribute columns in the Items pane.".Split('\n');
                }
                else if (SelectedItems.Count == 1)
                {
                    CategorizeHelpView.Lines = "Delete a selected item. \n\nLaunch command opens the item.\n\nSelect Columns opens a dialog box for viewing item attributes in columns in the items pane.".Split('\n');
                }
                else
                {
                    CategorizeHelpView.Lines = "Delete all selected items.\n\nSelect Columns opens a dialog box for viewing item attributes in columns in the items pane.".Split('\n');
                }
            }

            // This check ignores the button, so a single right click with a selection also arms
            // the drag and replaces the right-click help with the item help.
            if ((e.Clicks == 1) && (ItemView.SelectedItems.Count > 0))
            {
                ItemViewStartDrag = true;
                CategorizeHelpView.Lines = "A single item is selected by a single mouse click.\n\nThe user can display the contents of an item by simply double clicking on the item. For example, if the item is a Microsoft Word document then this command will open Microsoft Word.\n\nThe user can also select an item and hit the Enter key on the keyboard. This will also open the item using the associated application. \n\nAll the items in a category can be selected by Right Clicking on a category and using the “Select All Items” command\n\nCtrl key + A will cause all items in the Items pane to be selected.\n\nMultiple items can also be selected by holding the ctrl key and individually selecting each item.\n\nRight Clicking on a selected item opens a menu which allows the user to delete an item, Launch an item and select Columns. \n\nA selected item can be deleted by using the Delete command in the menu. The user can also delete the item by using the Delete key on the keyboard.\n\nA note can be attached to a selected item by simply typing in the notes pane.\n\nThe Launch command opens the application to view the item. For example, if the item is a Microsoft Word document then this command will open Microsoft Word.\n\nThe Select Columns command opens the Select Columns to View dialog box. This allows the user to add columns in the Items pane for viewing attributes associated with the items.\n\nThe dialog box opens with all attributes in either the Hide Box or Show box. Initially all the attributes will be in the hide Box.\n\nThe user can select an Attribute in the Hide box and then Click on ADD to move it into the Show Box. The user can remove attributes from the Show box by selecting the attribute and clicking on Remove.\n\nThe user can also simply double click on a selected attribute. This will move attributes fro Hide Box to Show Box and vice versa.\n\nThe order the Attributes will be shown in columns is controlled by the Up (Left) and Down (Right) buttons. The user selects the attribute and then uses the buttons to get the desired column order.\n\nFor example, if the user wishes to see Name, From, Received and Extension in columns then the user will move these attributes into the show box. The PDL automatically puts the Name attribute in the Show Box. The user will then use the Up (Left) and Down (Right) buttons to ensure that the column order is Name, From, Received and Extension. The user will then click on OK to show columns with these attributes for each item in the Items pane.\n\nColumn order can be temporarily change by clicking on the column, holding the mouse button and dragging the column left or right to put it where the user wants it.\n\nColumn widths can be changed by clicking on the column boundary, holding the mouse button and simply dragging the edge left or right.".Split('\n');
            }
        }

        /// <summary>
        /// Like StandardView_MouseDown, but ClickedCategory keeps its previous value when the press
        /// lands on empty space, and Select All Items is always hidden.
        /// </summary>
        private void FilterStandardView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (FilterStandardView.GetNodeAt(e.X, e.Y) != null)
            {
                ClickedCategory = (Category)FilterStandardView.GetNodeAt(e.X, e.Y).Tag;
            }

            if (e.Button == MouseButtons.Right)
            {
                if ((SelectedNode = FilterStandardView.GetNodeAt(e.X, e.Y)) != null)
                {
                    FilterStandardView.SelectedNode = SelectedNode;
                    StandardExpandMenuItem.Visible = true;
                    StandardCollapseMenuItem.Visible = true;
                    StandardExpandAllMenuItem.Visible = true;
                    StandardSelectMenuItem.Visible = false;
                    StandardRefreshMenuItem.Visible = (((Category)(SelectedNode.Tag)).ParentCategory == RootTemporaryCategory && ((Category)(SelectedNode.Tag)).Name == "Uncategorized Items");
                }
                else
                {
                    StandardExpandMenuItem.Visible = false;
                    StandardCollapseMenuItem.Visible = false;
                    StandardExpandAllMenuItem.Visible = false;
                    StandardSelectMenuItem.Visible = false;
                    StandardRefreshMenuItem.Visible = false;
                }
                CategorizeHelpView.Lines = "73".Split('\n');
            }
        }

        /// <summary>
        /// Reuses the User* menu items shared with UserView, so every item is set explicitly here:
        /// a node allows only expand and collapse, and empty space hides everything.
        /// </summary>
        private void FilterUserView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (FilterUserView.GetNodeAt(e.X, e.Y) != null)
            {
                ClickedCategory = (Category)FilterUserView.GetNodeAt(e.X, e.Y).Tag;
            }

            if (e.Button == MouseButtons.Right)
            {
                if ((SelectedNode = FilterUserView.GetNodeAt(e.X, e.Y)) != null)
                {
                    UserNewMenuItem.Visible = false;
                    UserDeleteMenuItem.Visible = false;
                    UserEditMenuItem.Visible = false;
                    UserExpandMenuItem.Visible = true;
                    UserExpandAllMenuItem.Visible = true;
                    UserCollapseMenuItem.Visible = true;
                    UserSelectMenuItem.Visible = false;
                    UserAddSnippetMenuItem.Visible = false;
                }
                else
                {
                    UserNewMenuItem.Visible = false;
                    UserDeleteMenuItem.Visible = false;
                    UserEditMenuItem.Visible = false;
                    UserExpandMenuItem.Visible = false;
                    UserExpandAllMenuItem.Visible = false;
                    UserCollapseMenuItem.Visible = false;
                    UserSelectMenuItem.Visible = false;
                    UserAddSnippetMenuItem.Visible = false;
                }

                CategorizeHelpView.Lines = "79".Split('\n');
            }
        }

        /// <summary>
        /// Focuses the list so it handles the keys that follow, shows the item menu on a right
        /// click, launches on a left double click, and arms a drag on any left press.
        /// </summary>
        private void FilterItemView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FilterItemViewStartDrag = false;
            FilterItemView.Focus();
            if (e.Button == MouseButtons.Right)
            {
                // Select Columns is always offered here, unlike in ItemView, where it depends on
                // SelectedCategory.
                ColumnsMenuItem.Visible = true;
                if (FilterItemView.SelectedItems.Count > 0)
                {
                    ItemDeleteMenuItem.Visible = true;
                    if (FilterItemView.SelectedItems.Count == 1)
                    {
                        ItemActivateMenuItem.Visible = true;
                    }
                    else
                    {
                        ItemActivateMenuItem.Visible = false;
                    }
                }
                else
                {
                    ItemDeleteMenuItem.Visible = false;
                    ItemActivateMenuItem.Visible = false;
                }
                CategorizeHelpView.Lines = "87".Split('\n');
            }
            if (e.Button == MouseButtons.Left)
            {
                if (e.Clicks == 2)
                {
                    // The count comes from FilterSelectedItems, while the item launched is the
                    // first entry of the list's own SelectedItems, whose Tag holds the Item.
                    if (FilterSelectedItems.Count == 1)
                    {
                        ListViewItem lvi = FilterItemView.SelectedItems[0];
                        Item i = (Item)lvi.Tag;
                        Launch(i);
                    }
                }
                FilterItemViewStartDrag = true;
            }
        }

        private void FileMenu_Popup(object sender, System.EventArgs e)
        {
            CategorizeHelpView.Lines = "Save: Saves all changes made.\n\nExit: Saves the contents and exits the PDL.\n\nQuit: Closes the PDL without saving.".Split('\n');
        }

        /// <summary>
        /// Activated runs each time the form gains focus; ShowSplash is cleared before the splash
        /// opens, so closing the modal splash, which reactivates the form, does not show it again.
        /// </summary>
        private void Form1_Activated(object sender, System.EventArgs e)
        {
            if (ShowSplash)
            {
                ShowSplash = false;
                SplashForm.ShowDialog(this);
            }
        }

        private void ImportMenu_Popup(object sender, System.EventArgs e)
        {
            CategorizeHelpView.Lines = "Imports files into PDL\n\nFile Folder imports File Folders.  File folder /sub-folder names will become categories and sub-categories under the Files Category. The items can then be associated with other categories.\n\nOutlook Folder imports Outlook Folders. Outlook folders /sub-folder names become categories and sub-categories in PDL under the Outlook Category. The items can then be associated with other categories.\n\nOutlook Inbox creates a category called Inbox under the Outlook category and imports Inbox into the PDL in the Inbox sub-category.\n\nOutlook Sent Items creates a category called Sent under the Outlook category and imports Sent items into the PDL in the Sent sub-category.".Split('\n');
        }

        private void ActionsMenu_Popup(object sender, System.EventArgs e)
        {
            CategorizeHelpView.Lines = "Remove Empty Attributes removes attributes associated with deleted items.\n\nRemove Empty Categories removes categories that have no items associated with them.\n\nNew Subcategory creates a New Sub-category under the selected category. The New Subcategory can be renamed".Split('\n');
        }

        private void OrganizeGroupBox_Enter(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The first mouse move after an armed press starts the drag with the SelectedItems
        /// collection as data. The flag is cleared afterwards whether or not a drag ran, so each
        /// press starts at most one drag.
        /// </summary>
        private void ItemView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (ItemViewStartDrag)
            {
                // DoDragDrop does not return until the drop finishes or is cancelled.
                ItemView.DoDragDrop(SelectedItems, DragDropEffects.Copy);
            }
            ItemViewStartDrag = false;
        }

        private void ItemView_MouseEnter(object sender, System.EventArgs e)
        {
            // Clearing the flag on enter stops a button press that began outside the list from
            // starting a drag here.
            ItemViewStartDrag = false;
        }

        /// <summary>
        /// Builds a FileDrop drag that carries only items of Type "File", so other programs receive
        /// real file paths. Example: items with path "C:\A", name "x.doc" and path "C:\B", name
        /// "y.txt" become the array "C:\A\x.doc", "C:\B\y.txt". If the selection holds no file
        /// items, no drag starts.
        /// </summary>
        private void FilterItemView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((FilterItemViewStartDrag) && (FilterItemView.SelectedItems.Count > 0))
            {
                string tmp = "";
                for (int k = 0; k < FilterItemView.SelectedItems.Count; ++k)
                {
                    Item i = (Item)FilterItemView.SelectedItems[k].Tag;
                    if (i.Type == "File")
                    {
                        if (tmp.Length == 0)
                        {
                            tmp = i.Path + '\\' + i.Name;
                        }
                        else
                        {
                            tmp = tmp + '\n' + i.Path + '\\' + i.Name;
                        }
                    }
                }
                if (tmp != "")
                {
                    // DataFormats.FileDrop expects a string array, hence the '\n'-joined text is
                    // split back into one path per entry.
                    FilterItemView.DoDragDrop(new DataObject(DataFormats.FileDrop, tmp.Split('\n')), DragDropEffects.Copy);
                }
            }
           
            FilterItemViewStartDrag = false;
        }

        private void FilterItemView_MouseEnter(object sender, System.EventArgs e)
        {
            FilterItemViewStartDrag = false;
        }

        /// <summary>
        /// Releasing the button always disarms the drag. A left double click with exactly one
        /// selected item launches it, the same check that FilterItemView_MouseDown makes.
        /// </summary>
        private void FilterItemView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FilterItemViewStartDrag = false;
            if ((e.Button == MouseButtons.Left) && (e.Clicks == 2))
            {
                if (FilterSelectedItems.Count == 1)
                {
                    ListViewItem lvi = FilterItemView.SelectedItems[0];
                    Item i = (Item)lvi.Tag;
                    Launch(i);
                }
            }
            CategorizeHelpView.Lines = "81".Split('\n');
        }

        /// <summary>
        /// Toggles WatchMyDocuments, keeps the menu check mark in step with it, and turns
        /// DocumentWatcher's events on or off to match.
        /// </summary>
        private void AutoloadMenuItem_Click(object sender, System.EventArgs e) {
            if (WatchMyDocuments) {
                AutoloadMenuItem.Checked = false;
                WatchMyDocuments = false;
            } else {
                AutoloadMenuItem.Checked = true;
                WatchMyDocuments = true;
            }
            DocumentWatcher.EnableRaisingEvents = WatchMyDocuments;
        }

        /// <summary>
        /// Each chained assignment gives a control its stored default size and also writes that
        /// value to its Current and Old tracking fields, so the fields and the control agree
        /// afterwards.
        /// </summary>
        private void ResetWindowsMenuItem_Click(object sender, System.EventArgs e) {
            ClientSize = new Size(ClientSizeWidth, ClientSizeHeight);
            OrganizeGroupBox.Width = OrganizeGroupBoxCurrentWidth = OrganizeGroupBoxOldWidth = OrganizeGroupBoxWidth;
            FilterGroupBox.Width = FilterGroupBoxCurrentWidth = FilterGroupBoxOldWidth = FilterGroupBoxWidth;
            StandardBox.Height = StandardViewCurrentHeight = StandardViewOldHeight = StandardBoxHeight;
            FilterStandardBox.Height = FilterStandardViewCurrentHeight = FilterStandardViewOldHeight = FilterStandardBoxHeight;
            ItemView.Height = ItemViewCurrentHeight = ItemViewOldHeight = ItemViewHeight;
            FilterItemView.Height = FilterItemViewCurrentHeight = FilterItemViewOldHeight = FilterItemViewHeight;
            CategorizeHelpNotesBox.Width = CategorizeHelpNotesBoxCurrentWidth = CategorizeHelpNotesBoxOldWidth = CategorizeHelpNotesBoxWidth;
            CategorizeHelpView.Width = CategorizeHelpViewCurrentWidth = CategorizeHelpViewOldWidth = CategorizeHelpViewWidth;
            FindHelpNotesBox.Width = FindHelpNotesBoxCurrentWidth = FindHelpNotesBoxOldWidth = FindHelpNotesBoxWidth;
            FindHelpView.Width = FindHelpViewCurrentWidth = FindHelpViewOldWidth = FindHelpViewWidth;
            // Both tab pages take the Organize tab page's current size as their old size.
            FilterTabPageOldWidth = OrganizeTabPageOldWidth = OrganizeTabPage.Width;
            FilterTabPageOldHeight = OrganizeTabPageOldHeight = OrganizeTabPage.Height;
        }
        /// <summary>
        /// Adds the chosen folder to the watch list unless an entry with exactly the same text
        /// exists; the comparison is case-sensitive.
        /// </summary>
        private void AddWatchFolderButton_Click(object sender, System.EventArgs e) {
            Dialog.ShowNewFolderButton = false;
            if (Dialog.ShowDialog() == DialogResult.OK) {
                string tmp = Dialog.SelectedPath;
                bool found = false;
                IEnumerator myEnumerator;
                // The walk stops at the first match; a match shows a message and adds nothing.
                myEnumerator = WatchFolders.Items.GetEnumerator();
                while (myEnumerator.MoveNext()) {
                    if (tmp == ((ListViewItem)myEnumerator.Current).Text) {
                        found = true;
                        break;
                    }
                }
                if (found) {
                    MessageBox.Show("You are already watching this folder");
                    return;
                }
                ListViewItem lvi = WatchFolders.Items.Add(tmp);
                FileSystemWatcher fsw = new FileSystemWatcher(tmp);
                // The watcher is kept in the list item's Tag so RemoveWatchFolderButton_Click can
                // find it and stop its events.
                lvi.Tag = fsw;
                // Only file-name changes are watched. Created and Changed both go to F_Created,
                // while Renamed goes to F_Renamed.
                fsw.NotifyFilter = NotifyFilters.FileName;
                fsw.Created += new FileSystemEventHandler(F_Created);
                fsw.Renamed += new RenamedEventHandler(F_Renamed);
                fsw.Changed += new FileSystemEventHandler(F_Created);
                fsw.EnableRaisingEvents = true;
                // IncludeSubdirectories is set after raising is enabled, and it extends the watch
                // to every folder below the chosen one.
                fsw.IncludeSubdirectories = true;
            }
        }
        /// <summary>
        /// Runs on a watcher thread, because no SynchronizingObject is set, so the add is queued on
        /// the UI thread with BeginInvoke. Names whose last dot-separated part is exactly "tmp"
        /// (case-sensitive) and names starting with "~$" are skipped.
        /// </summary>
        private void F_Created(object sender, FileSystemEventArgs e) {
            string[] ext = e.FullPath.Split(new char[] { '.' });
            string[] segments = e.FullPath.Split(new char[] { Path.DirectorySeparatorChar });
            if (ext[ext.Length - 1] != "tmp") {
                if ((segments[segments.Length - 1].Length >= 2) && (segments[segments.Length - 1].Substring(0, 2) == "~$")) {
                }
                else {
                    // The parent folder is rebuilt from every segment except the last:
                    // "D:\Docs\Report.docx" gives "D:\Docs".
                    string tmp1 = null;
                    for (int i = 0; i < segments.Length - 1; ++i) {
                        if (tmp1 == null) {
                            tmp1 = segments[i];
                        }
                        else {
                            tmp1 = tmp1 + Path.DirectorySeparatorChar + segments[i];
                        }
                    }
                    // The event path is matched against the folder listing without regard to case,
                    // and the path passed on is the one from the listing. If the file is no longer
                    // listed, nothing is queued.
                    string[] filter1 = Directory.GetFileSystemEntries(tmp1);
                    for (int i = 0; i < filter1.Length; ++i) {
                        if (filter1[i].ToLower() == e.FullPath.ToLower()) {
                            object[] args = new Object[2];
                            args[0] = filter1[i];
                            args[1] = null;
                            // AutoAddFile receives the path and null as its two arguments.
                            BeginInvoke(new AddFileDelegate(AutoAddFile), args);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same filters and lookup as F_Created to the new name after a rename, so a
        /// file renamed into a watched folder is queued for AutoAddFile like a newly created one.
        /// </summary>
        private void F_Renamed(object sender, RenamedEventArgs e) {
            string[] ext = e.FullPath.Split(new char[] { '.' });
            string[] segments = e.FullPath.Split(new char[] { Path.DirectorySeparatorChar });
            if (ext[ext.Length - 1] != "tmp") {
                if ((segments[segments.Length - 1].Length >= 2) && (segments[segments.Length - 1].Substring(0, 2) == "~$")) {
                }
                else {
                    string tmp1 = null;
                    for (int i = 0; i < segments.Length - 1; ++i) {
                        if (tmp1 == null) {
                            tmp1 = segments[i];
                        }
                        else {
                            tmp1 = tmp1 + Path.DirectorySeparatorChar + segments[i];
                        }
                    }
                    string[] filter1 = Directory.GetFileSystemEntries(tmp1);
                    for (int i = 0; i < filter1.Length; ++i) {
                        if (filter1[i].ToLower() == e.FullPath.ToLower()) {
                            object[] args = new Object[2];
                            args[0] = filter1[i];
                            args[1] = null;
                            BeginInvoke(new AddFileDelegate(AutoAddFile), args);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first selected entry is removed; its watcher's events are switched off before
        /// the list item that holds it is dropped.
        /// </summary>
        private void RemoveWatchFolderButton_Click(object sender, System.EventArgs e) {
            if (WatchFolders.SelectedItems.Count != 0) {
                ((FileSystemWatcher)WatchFolders.SelectedItems[0].Tag).EnableRaisingEvents = false;
                WatchFolders.Items.Remove(WatchFolders.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Outlook folders are stored only as path text; nothing is watched live, and
        /// ImportWatchedFolders imports them later. The browser is disposed on both the duplicate
        /// path and the normal path.
        /// </summary>
        private void AddOutlookFolderButton_Click(object sender, System.EventArgs e) {
            OutlookBrowser ob = new OutlookBrowser();
            ob.RootFolder = Outlook.GetNamespace("MAPI").Folders["Personal Folders"];
            if (ob.ShowDialog(this) == DialogResult.OK && ob.SelectedFolderPath != null) {
                foreach (ListViewItem lvi in OutlookFolders.Items) {
                    if (lvi.Text == ob.SelectedFolderPath) {
                        MessageBox.Show("You are already watching this folder");
                        ob.Dispose();
                        return;
                    }
                }
                OutlookFolders.Items.Add(ob.SelectedFolderPath);
            }
            ob.Dispose();
        }

        /// <summary>
        /// Only the first selected Outlook entry is removed.
        /// </summary>
        private void RemoveOutlookFolderButton_Click(object sender, System.EventArgs e) {
            if (OutlookFolders.SelectedItems.Count != 0) {
                OutlookFolders.Items.Remove(OutlookFolders.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Passing true makes the import select and show its result.
        /// </summary>
        private void ImportWatchedFoldersButton_Click(object sender, System.EventArgs e) {
            ImportWatchedFolders(true);
        }

        /// <summary>
        /// Empties the two temporary categories, then runs AddDirectory with a null category for
        /// every watched file folder and ImportOutlookFolder for every stored Outlook path. Show
        /// decides whether "New to PDL", or "Last Import" when nothing was new, is selected
        /// afterwards. Unlike the menu import, it sets no wait cursor and builds no "Files"
        /// categories here.
        /// </summary>
        private void ImportWatchedFolders(bool Show) {
            Category c;
            if ((c = RootTemporaryCategory.Goto("New to PDL")) == null) {
                c = new Category("New to PDL", RootTemporaryCategory);
                c.Notes = "New imported items";
            }
            c.Items.Clear();
            if ((c = RootTemporaryCategory.Goto("Last Import")) == null) {
                c = new Category("Last Import", RootTemporaryCategory);
                c.Notes = "Latest imported items";
            }
            c.Items.Clear();
            foreach (ListViewItem lvi in WatchFolders.Items) {
                AddDirectory(lvi.Text, null);
            }
            foreach (ListViewItem lvi in OutlookFolders.Items) {
                ImportOutlookFolder(lvi.Text);
            }
            if (Show) {
                c = RootTemporaryCategory.Goto("New to PDL");
                // As after the menu imports, an empty "New to PDL" falls back to "Last Import".
                if (c.Items.Count == 0) {
                    c = RootTemporaryCategory.Goto("Last Import");
                }
                IgnoreSelection = true;
                SelectCategory(c, "Attributes");
                IgnoreSelection = false;
                ShowCategoryItems();
            }
        }
    }
}
