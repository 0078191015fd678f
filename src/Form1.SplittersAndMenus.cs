/*
 * Handles the keyboard and mouse events of the category trees and item lists, the splitter moves
 * and the main and context menu commands of the form. Opening an item goes through Launch, which
 * picks a file, Outlook or URL handler from the item's Type string. Bulk selection sets
 * IgnoreSelectChange while it selects every item but the last, then clears it before selecting the
 * last one. Most handlers also reset the shared TimerCount once it reaches 60, and the splitter
 * handlers keep pairs of old and current size fields in proportion. The menu commands rebuild
 * columns, re-sort, rebuild the uncategorized list, prune empty categories and drop file items
 * whose files are gone.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{

        //==========================================================================
        // Category Tab Events:
        //==========================================================================
        private void StandardView_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            int i;

            // Ctrl+A arrives in KeyPress as character code 1. Enter opens the selected tree node's
            // category, and the help pane text changes for each key.
            if (e.KeyChar == 1)
            {
                ItemView.Focus();
                // Only the last item is selected with IgnoreSelectChange cleared, so code that
                // reads the flag can act once for the whole batch and not once per item. The count
                // check keeps the Count - 1 index from being -1 on an empty list.
                if (ItemView.Items.Count > 0)
                {
                    IgnoreSelectChange = true;
                    for (i = 0; i < ItemView.Items.Count - 1; i++)
                    {
                        ItemView.Items[i].Selected = true;
                    }
                    IgnoreSelectChange = false;
                    ItemView.Items[ItemView.Items.Count - 1].Selected = true;
                }
                // Split on newlines turns the help string into the Lines array, one element per
                // line.
                CategorizeHelpView.Lines = "19".Split('\n');
            }
            else if (e.KeyChar == (char)Keys.Enter)
            {
                if ((StandardView.SelectedNode != null))
                {
                    // The node's Tag holds its Category. The second argument names the section
                    // that SelectCategory is passed for the standard tree.
                    SelectCategory((Category)StandardView.SelectedNode.Tag, "Attributes");
                }
                CategorizeHelpView.Lines = "20".Split('\n');
            }
        }

        /// <summary>
        /// Same key handling as StandardView_KeyPress, but for the user category tree. Selection
        /// and help text differ slightly, and SelectCategory gets "Categories".
        /// </summary>
        private void UserView_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            int i;

            if (e.KeyChar == 1)
            {
                ItemView.Focus();
                IgnoreSelectChange = true;
                // The loop marks every item, the last one included, while the flag is set. The
                // last item is then set again after the flag is cleared.
                for (i = 0; i < ItemView.Items.Count; i++)
                {
                    ItemView.Items[i].Selected = true;
                }
                IgnoreSelectChange = false;
                // The guard matters here: with no items, Count - 1 would be -1 and indexing it
                // would throw.
                if (ItemView.Items.Count != 0) ItemView.Items[ItemView.Items.Count - 1].Selected = true;
                CategorizeHelpView.Lines = "39".Split('\n');
            }
            else if (e.KeyChar == (char)Keys.Enter)
            {
                if (UserView.SelectedNode != null)
                {
                    SelectCategory((Category)UserView.SelectedNode.Tag, "Categories");
                }
                CategorizeHelpView.Lines = "Double clicking a category displays all items associated with this category.\n\nOpen an Item by double clicking or selecting with a single click and hitting Enter.  Note: A Windows anomaly may cause the application to open behind the PDL window.\n\nAn Item may be selected with the up/down arrows on the keyboard.\n\nTo categorize an Item or Items, select an Item or group of Items and check one or more boxes in the category tree to cause the items to be associated with the checked categories.\n\nThe user can delete selected item(s) with the delete key.\n\nRight click a selected Item to open a menu. (Delete, Launch and Select Columns). The Delete command deletes item(s).  Launch command opens the item.  Select Columns opens a dialog box which allowing the user to view item attributes in columns.\n\nThe user can attach a note to a selected item by typing the note in the Notes pane.\n\nRight click on an item to open the menu command to Create, Delete and Rename categories, expand or collapse the tree, select all items and add a Snippet.".Split('\n');
            }
        }

        /// <summary>
        /// Context menu command for the standard tree: selects all items in the item list, marking
        /// all but the last under IgnoreSelectChange and the last one after the flag is cleared.
        /// </summary>
        private void StandardSelectMenuItem_Click(object sender, System.EventArgs e)
        {
            ItemView.Focus();
            IgnoreSelectChange = true;
            int i;
            for (i = 0; i < ItemView.Items.Count - 1; i++)
            {
                ItemView.Items[i].Selected = true;
            }
            IgnoreSelectChange = false;
            if (ItemView.Items.Count != 0) ItemView.Items[ItemView.Items.Count - 1].Selected = true;
            CategorizeHelpView.Lines = "Check one or more category boxes to categorize a group of selected items.  \n\nAll the items can be deleted with the Delete key.\n\nRight clicking on the selected Items opens a menu. (Delete and Select Columns). The Delete command deletes all items. This Select Columns command opens the Select Columns dialog box for placing attributes in columns in the items pane.".Split('\n');
           }

        /// <summary>
        /// Same select-all sequence as StandardSelectMenuItem_Click, with help text for the user
        /// tree.
        /// </summary>
        private void UserSelectMenuItem_Click(object sender, System.EventArgs e)
        {
            ItemView.Focus();
            IgnoreSelectChange = true;
            int i;
            for (i = 0; i < ItemView.Items.Count - 1; i++)
            {
                ItemView.Items[i].Selected = true;
            }
            IgnoreSelectChange = false;
            if (ItemView.Items.Count != 0) ItemView.Items[ItemView.Items.Count - 1].Selected = true;
            CategorizeHelpView.Lines = "All the items in the category are displayed and selected.\n\nAll the selected items can be put in one or more categories by checking category boxes.".Split('\n');
        }

        private void ItemView_DoubleClick(object sender, System.EventArgs e)
        {
            // Opens only when exactly one item is selected, counted by the form's SelectedItems
            // field. The list item's Tag holds the Item handed to Launch.
            if (SelectedItems.Count == 1)
            {
                ListViewItem Lvi = ItemView.SelectedItems[0];
                Item ThisItem = (Item)Lvi.Tag;
                Launch(ThisItem);
                CategorizeHelpView.Lines = "The item has been opened with the associated application. However, sometimes the application may open behind the PDL window.".Split('\n');
            }
        }

        /// <summary>
        /// Opens an item in the way its Type asks for. Files are started from Path joined with
        /// Name, Outlook mail and contacts are looked up by entry ID and store ID, and URLs are
        /// started from the ID. Each failure is caught and reported in a message box, and any other
        /// Type does nothing.
        /// </summary>
        private void Launch(Item ThisItem)
        {
            Outlook.NameSpace outlookNameSpace;
            Outlook.MailItem oMailItem;
            Outlook.ContactItem oContactItem;
            switch (ThisItem.Type)
            {
                case "File":
                    try
                    {
                        // Process.Start with a file path opens it with whatever application the
                        // shell has registered for it.
                        Process.Start(Path.Combine(ThisItem.Path, ThisItem.Name));
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("The file could not be launched. Does it still exist?");
                    }
                    break;
                case "Outlook email":
                    try
                    {
                        // GetItemFromID needs both the entry ID and the store ID. The "as" cast
                        // gives null when the entry found is not a mail item, and that case gets
                        // its own message, not the exception path.
                        outlookNameSpace = Outlook.GetNamespace("MAPI");
                        oMailItem = outlookNameSpace.GetItemFromID(ThisItem.ID, ThisItem.StoreID) as Outlook.MailItem;
                        if (oMailItem == null)
                        {
                            MessageBox.Show("The Outlook email message could not be launched. Does it still exist?");
                        }
                        else
                        {
                            // Passing false to Display shows the window without making it modal,
                            // so this handler returns at once.
                            oMailItem.Display(false);
                        }
                    }
                    catch (System.Exception)
                    {
                        MessageBox.Show("Unable to display email message");
                    }
                    break;
                case "Outlook contact":
                    try
                    {
                        outlookNameSpace = Outlook.GetNamespace("MAPI");
                        // Same lookup as the email case, but cast to a contact item. A null result
                        // means no contact matched these IDs.
                        oContactItem = outlookNameSpace.GetItemFromID(ThisItem.ID, ThisItem.StoreID) as Outlook.ContactItem;
                        if (oContactItem == null)
                        {
                            MessageBox.Show("The Outlook contact could not be launched. Does it still exist?");
                        }
                        else
                        {
                            oContactItem.Display(false);
                        }
                    }
                    catch (System.Exception)
                    {
                        MessageBox.Show("Unable to display the Outlook contact");
                    }
                    break;
                case "URL":
                    try
                    {
                        // For URLs the ID itself is the address, and the shell opens it with the
                        // default handler.
                        Process.Start(ThisItem.ID);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("The URL could not be launched.");
                    }
                    break;
            }
        }

        /// <summary>
        /// Context menu Launch: opens the single selected item. The help text is set even when no
        /// item, or more than one, is selected.
        /// </summary>
        private void ItemActivateMenuItem_Click(object sender, System.EventArgs e)
        {
            if (SelectedItems.Count == 1)
            {
                ListViewItem Lvi = ItemView.SelectedItems[0];
                Item ThisItem = (Item)Lvi.Tag;
                Launch(ThisItem);
            }
            CategorizeHelpView.Lines = "Selected item has been opened.  Note:  A Windows anomaly may cause the application to open behind the PDL window.".Split('\n');
        }

        private void FilterItemView_DoubleClick(object sender, System.EventArgs e)
        {
            // The Find tab's twin of ItemView_DoubleClick. It uses FilterSelectedItems and
            // FilterItemView and sets the help text whether or not an item opened.
            if (FilterSelectedItems.Count == 1)
            {
                ListViewItem Lvi = FilterItemView.SelectedItems[0];
                Item ThisItem = (Item)Lvi.Tag;
                Launch(ThisItem);
            }
            CategorizeHelpView.Lines = "81".Split('\n');
        }

        private void FilterItemView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            ListViewItem Lvi;
            Item ThisItem;
            int i;

            // KeyDown sees Keys.A with e.Control for Ctrl+A, whereas the KeyPress handlers above
            // test character code 1.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Enter launches only when one filtered item is selected, and the help text
                    // changes only in that case.
                    if (FilterSelectedItems.Count == 1)
                    {
                        Lvi = FilterItemView.SelectedItems[0];
                        ThisItem = (Item)Lvi.Tag;
                        Launch(ThisItem);
                        CategorizeHelpView.Lines = "85".Split('\n');
                    }
                    break;
                case Keys.A:
                    if (e.Control == true)
                    {
                        IgnoreSelectChange = true;
                        // Marks all but the last item under IgnoreSelectChange, then the last one
                        // with the flag cleared. The count guard stops a -1 index on an empty
                        // list.
                        for (i = 0; i < FilterItemView.Items.Count - 1; i++)
                        {
                            FilterItemView.Items[i].Selected = true;
                        }
                        IgnoreSelectChange = false;
                        if (FilterItemView.Items.Count != 0) FilterItemView.Items[FilterItemView.Items.Count - 1].Selected = true;
                    }
                    break;
            }
        }

        //==========================================================================
        //   Splitter controls:
        //==========================================================================

        private void OrganizeCategorySplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // TimerCount is reset to zero once it has reached 60. The same reset begins most
            // handlers below.
            if (TimerCount >= 60) 
            {
                TimerCount = 0;
            }
            // Rescales the stored old height by the ratio of new to previous box height. For
            // example, old 200, current 400 and a new height of 300 give 200 * 300 / 400 = 150.
            // Multiplying first keeps integer division from dropping to zero, and the stored
            // current height is the divisor, so it must be nonzero.
            StandardViewOldHeight = StandardViewOldHeight * StandardBox.Height / StandardViewCurrentHeight;
            // The current height must be updated after the rescale, because the line above divides
            // by its previous value.
            StandardViewCurrentHeight = StandardBox.Height;
        }

        private void FilterCategorySplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Same proportional update as OrganizeCategorySplitter_SplitterMoved, for the Find
            // tab's standard category box.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            FilterStandardViewOldHeight = FilterStandardViewOldHeight * FilterStandardBox.Height / FilterStandardViewCurrentHeight;
            FilterStandardViewCurrentHeight = FilterStandardBox.Height;
        }

        private void OrganizeTabSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Width version of the same update for the Organize group box. For example, old 300,
            // current 600 and a new width of 400 give 300 * 400 / 600 = 200.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            OrganizeGroupBoxOldWidth = OrganizeGroupBoxOldWidth * OrganizeGroupBox.Width / OrganizeGroupBoxCurrentWidth;
            OrganizeGroupBoxCurrentWidth = OrganizeGroupBox.Width;
        }

        private void FilterTabSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Same width update, for the Find tab's group box.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            FilterGroupBoxOldWidth = FilterGroupBoxOldWidth * FilterGroupBox.Width / FilterGroupBoxCurrentWidth;
            FilterGroupBoxCurrentWidth = FilterGroupBox.Width;
        }


        private void OrganizeItemSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Height version for the category item list: ItemViewOldHeight is scaled by the new
            // list height over the previous one, then the current height is stored.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            ItemViewOldHeight = ItemViewOldHeight * ItemView.Height / ItemViewCurrentHeight;
            ItemViewCurrentHeight = ItemView.Height;
        }

        private void FilterItemSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Same height update, for the Find tab's item list.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            FilterItemViewOldHeight = FilterItemViewOldHeight * FilterItemView.Height / FilterItemViewCurrentHeight;
            FilterItemViewCurrentHeight = FilterItemView.Height;
        }

        private void NotesSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Moving this splitter resizes the help-and-notes box, and the help pane's width is
            // scaled by the same ratio.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            // The current widths are shifted into the old fields first, so the old box width can
            // act as the divisor below.
            CategorizeHelpNotesBoxOldWidth = CategorizeHelpNotesBoxCurrentWidth;
            CategorizeHelpNotesBoxCurrentWidth = CategorizeHelpNotesBox.Width;
            CategorizeHelpViewOldWidth = CategorizeHelpViewCurrentWidth;
            // For example, a help width of 100 with the box going from 400 to 600 gives 100 * 600
            // / 400 = 150. The result is stored in the field and applied to the control in one
            // statement.
            CategorizeHelpView.Width = CategorizeHelpViewCurrentWidth = CategorizeHelpViewCurrentWidth * CategorizeHelpNotesBoxCurrentWidth / CategorizeHelpNotesBoxOldWidth;
        }

        private void HelpNotesSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Here the help pane itself was resized, so only its stored old width is rescaled
            // against the previous current width, and the new width is then recorded.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            CategorizeHelpViewOldWidth = CategorizeHelpViewOldWidth * CategorizeHelpView.Width / CategorizeHelpViewCurrentWidth;
            CategorizeHelpViewCurrentWidth = CategorizeHelpView.Width;
        }


        private void FilterNotesSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Find tab version of NotesSplitter_SplitterMoved: the Find help pane follows the Find
            // help-and-notes box in proportion.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            FindHelpNotesBoxOldWidth = FindHelpNotesBoxCurrentWidth;
            FindHelpNotesBoxCurrentWidth = FindHelpNotesBox.Width;
            FindHelpViewOldWidth = FindHelpViewCurrentWidth;
            // Same arithmetic as the Categorize side: the new help width is the old help width
            // times the new box width over the old box width.
            FindHelpView.Width = FindHelpViewCurrentWidth = FindHelpViewCurrentWidth * FindHelpNotesBoxCurrentWidth / FindHelpNotesBoxOldWidth;
        }

        private void FindHelpNotesSplitter_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Find tab version of HelpNotesSplitter_SplitterMoved.
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            FindHelpViewOldWidth = FindHelpViewOldWidth * FindHelpView.Width / FindHelpViewCurrentWidth;
            FindHelpViewCurrentWidth = FindHelpView.Width;
        }

        //==========================================================================
        //  Main menu control events:
        //==========================================================================
        private void SaveMenuItem_Click(object sender, System.EventArgs e)
        {
            // Saves the workspace to the file name "PDL.xml", a relative path, so it resolves
            // against the process's current directory.
            SaveWorkSpace("PDL.xml");
        }

        private void ExitMenuItem_Click(object sender, System.EventArgs e)
        {
            // Exit closes the form and leaves SaveOnExit as it is.
            Close();
        }

        private void QuitMenuItem_Click(object sender, System.EventArgs e)
        {
            // Quit clears SaveOnExit before closing, so code that reads the flag while the form
            // closes can skip saving.
            SaveOnExit = false;
            Close();
        }

        private void ItemView_Leave(object sender, System.EventArgs e)
        {
            // Once focus leaves the list, selected items are colored yellow and the rest RGB (128,
            // 255, 255), so the selection stays visible.
            int i;
            for (i = 0; i < ItemView.Items.Count; i++)
            {
                if (ItemView.Items[i].Selected)
                {
                    ItemView.Items[i].BackColor = Color.Yellow;
                }
                else
                {
                    ItemView.Items[i].BackColor = Color.FromArgb(128, 255, 255);
                }
            }
            if (SelectedCategory != null)
            {
                // Copies each column's width back into the selected category's Columns, which are
                // keyed from 1, so list column i is stored under key i + 1.
                for (i = 0; i < ItemView.Columns.Count; i++)
                {
                    ((ItemColumn)SelectedCategory.Columns[i + 1]).Width = ItemView.Columns[i].Width;
                }
            }
        }

        private void FilterItemView_Leave(object sender, System.EventArgs e)
        {
            int i;
            // Unlike ItemView_Leave, unselected rows keep their color. Leaving the list also
            // clears the Find notes pane and frees the preview image.
            for (i = 0; i < FilterItemView.Items.Count; i++)
            {
                if (FilterItemView.Items[i].Selected)
                {
                    FilterItemView.Items[i].BackColor = Color.Yellow;
                }
            }

            FindNotesView.Lines = "".Split('\n');
            if (FilterImageBox.Image != null)
            {
                // The image is disposed before the reference is cleared, so its resources are
                // freed now and not left to garbage collection.
                FilterImageBox.Image.Dispose();
                FilterImageBox.Image = null;
            }
        }

        private void ColumnsMenuItem_Click(object sender, System.EventArgs e)
        {
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            int i;
            ColumnHeader CH;
            // The dialog is created before the tab switch, so every path disposes it, including
            // the early exit when no category is selected. Any tab other than the two handled gets
            // no dispose call.
            NewSelectColumns Sc = new NewSelectColumns();
            switch (TabControl.SelectedTab.Text)
            {
                case "Categorize":
                    if (SelectedCategory == null)
                    {
                        Sc.Dispose();
                        break;
                    }
                    // GetColumns runs before the dialog opens, so the dialog starts from the
                    // list's current column state.
                    GetColumns(ItemView, SelectedCategory);
                    Sc.ShowColumns = SelectedCategory.Columns;
                    CategorizeHelpView.Lines = "Select Columns opens a dialog box for managing the attribute columns in the Items Pane.\n\nSelect and attribute column for the Items Pane by selecting an Attribute in the Hide box and clicking ADD. \n\nRemove attributes from the Show box by selecting the attribute and clicking Remove.\n\nDouble clicking on an attribute moves it from Hide Box to Show Box and vice-versa.\n\nThe order Attributes are shown in columns is controlled by the Up (Left) and Down(Right) buttons.  Selects an attribute use the buttons to get the desired column order.\n\nColumns in the Items pane have headings like Name, Received, From, and Extension. A single click on a column heading sorts the order from ascending to descending and vice-versa.\n\nColumn order is temporarily changed by dragging the column to the desired position.\n\nColumn widths are changed by dragging the edge left or right.".Split('\n');
                    if (Sc.ShowDialog(this) == DialogResult.OK)
                    {
                        // Sorting goes back to column 0 because the old sort index may not exist
                        // in the new column set.
                        SelectedCategory.SortColumn = 0;
                        SelectedCategory.Columns = Sc.NewColumns;
                        ItemView.Columns.Clear();
                        // Headers are rebuilt from key 1 upward and stop at the first missing key,
                        // so the dialog's columns must be numbered 1, 2, 3 and so on with no gaps.
                        // A gap would hide every later column.
                        for (i = 1; SelectedCategory.Columns.ContainsKey(i); i++)
                        {
                            CH = new ColumnHeader();
                            CH.Text = ((ItemColumn)SelectedCategory.Columns[i]).Name;
                            CH.Width = ((ItemColumn)SelectedCategory.Columns[i]).Width;
                            ItemView.Columns.Add(CH);
                        }
                        // Refilling the items after the headers are rebuilt lets rows fill the new
                        // columns.
                        ShowCategoryItems();
                        CategorizeHelpView.Lines = "Column order can be temporarily changed by dragging the column to the desired position.\n\nColumn widths are changed by dragging the edge left or right.\n\nItems can be selected for categorization or deletion.\n\nRight clicking opens Select Columns dialog box for adding/deleting columns.".Split('\n');
                    }
                    Sc.Dispose();
                    break;

                case "Find":
                    // The Find tab keeps no per-category columns, so FilterColumns is rebuilt from
                    // the current headers with 1-based keys before the dialog reads it.
                    FilterColumns.Clear();
                    for (i = 0; i < FilterItemView.Columns.Count; i++)
                    {
                        FilterColumns.Add(i + 1, new ItemColumn(FilterItemView.Columns[i].Text, FilterItemView.Columns[i].Width));
                    }
                    Sc.ShowColumns = FilterColumns;
                    CategorizeHelpView.Lines = "Select Columns opens a dialog box for managing the attribute columns in the Items Pane.\n\nSelect and attribute column for the Items Pane by selecting an Attribute in the Hide box and clicking ADD. \n\nRemove attributes from the Show box by selecting the attribute and clicking Remove.\n\nDouble clicking on an attribute moves it from Hide Box to Show Box and vice-versa.\n\nThe order Attributes are shown in columns is controlled by the Up (Left) and Down(Right) buttons.  Selects an attribute use the buttons to get the desired column order.\n\nColumns in the Items pane have headings like Name, Received, From, and Extension. A single click on a column heading sorts the order from ascending to descending and vice-versa.\n\nColumn order is temporarily changed by dragging the column to the desired position.\n\nColumn widths are changed by dragging the edge left or right.".Split('\n');
                    if (Sc.ShowDialog(this) == DialogResult.OK)
                    {
                        FilterSortColumn = 0;
                        FilterColumns = Sc.NewColumns;
                        FilterItemView.Columns.Clear();
                        for (i = 1; FilterColumns.ContainsKey(i); i++)
                        {
                            CH = new ColumnHeader();
                            CH.Text = ((ItemColumn)FilterColumns[i]).Name;
                            CH.Width = ((ItemColumn)FilterColumns[i]).Width;
                            FilterItemView.Columns.Add(CH);
                        }
                        ShowFilterItems();
                        CategorizeHelpView.Lines = "Column order can be temporarily changed by dragging the column to the desired position.\n\nColumn widths are changed by dragging the edge left or right.\n\nItems can be selected for categorization or deletion.\n\nRight clicking opens Select Columns dialog box for adding/deleting columns.".Split('\n');
                    }
                    Sc.Dispose();
                    break;

            }
        }

        private void FilterItemView_ColumnClick(System.Object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            // Clicking the current sort column flips the direction between "Up" and "Down", and
            // clicking another column sorts it "Up". Each value is stored both in the form's
            // fields and on the list's ItemComparer before Sort runs. For example, clicking column
            // 2 twice gives column 2 "Up" and then column 2 "Down".
            if (e.Column == FilterSortColumn)
            {
                if (FilterSortDirection == "Up")
                {
                    ((ItemComparer)FilterItemView.ListViewItemSorter).Direction = FilterSortDirection = "Down";
                }
                else
                {
                    ((ItemComparer)FilterItemView.ListViewItemSorter).Direction = FilterSortDirection = "Up";
                }
            }
            else
            {
                ((ItemComparer)FilterItemView.ListViewItemSorter).Col = FilterSortColumn = e.Column;
                ((ItemComparer)FilterItemView.ListViewItemSorter).Direction = FilterSortDirection = "Up";
            }
            FilterItemView.Sort();
            CategorizeHelpView.Lines = "80".Split('\n');
        }

        private void ItemView_ColumnClick(System.Object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            // Same toggle as the Find list, but the sort state is stored on SelectedCategory, so
            // each category keeps its own order. With no category selected nothing happens.
            if (SelectedCategory != null)
            {
                if (e.Column == SelectedCategory.SortColumn)
                {
                    if (SelectedCategory.SortDirection == "Up")
                    {
                        ((ItemComparer)ItemView.ListViewItemSorter).Direction = SelectedCategory.SortDirection = "Down";
                    }
                    else
                    {
                        ((ItemComparer)ItemView.ListViewItemSorter).Direction = SelectedCategory.SortDirection = "Up";
                    }
                }
                else
                {
                    ((ItemComparer)ItemView.ListViewItemSorter).Col = SelectedCategory.SortColumn = e.Column;
                    ((ItemComparer)ItemView.ListViewItemSorter).Direction = SelectedCategory.SortDirection = "Up";
                }
                ItemView.Sort();
                CategorizeHelpView.Lines = "52".Split('\n');
            }
        }

        private void StandardRefreshMenuItem_Click(object sender, System.EventArgs e)
        {
            switch (TabControl.SelectedTab.Text)
                {
                    case "Categorize":
                        // The item set is rebuilt only when the selected category is the
                        // "Uncategorized Items" child of the temporary root. Other categories are
                        // just redisplayed.
                        if (SelectedCategory != null && SelectedCategory.ParentCategory == RootTemporaryCategory && SelectedCategory.Name == "Uncategorized Items")
                        {
                            // Uncategorized is first filled with every entry in Items.
                            // RemoveCategoryItems then runs over the user category tree, and the
                            // result becomes this category's items.
                            Uncategorized = new ItemCollection();
                            IDictionaryEnumerator en = Items.GetEnumerator();
                            while (en.MoveNext())
                            {
                                Uncategorized.Add(en.Key, en.Value);
                            }
                            RemoveCategoryItems(RootUserCategory);
                            SelectedCategory.Items = Uncategorized;
                        }
                        ShowCategoryItems();
                        CategorizeHelpView.Lines = "29".Split('\n');
                        break;
                }
            }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox about = new AboutBox();
            // Both builds show the version. A trial build also shows its expiry, and
            // DateTime.Parse throws if Expiration cannot be parsed.
            if (Release)
            {
                about.VersionLabel.Text = "Version " + Version;
                about.LicenseInfo.Text = "Licensed Copy";
            }
            else
            {
                about.VersionLabel.Text = "Version " + Version;
                about.LicenseInfo.Text = "Trial, Expires " + DateTime.Parse(Expiration).ToString();
            }
            about.ShowDialog(this);
            // ShowDialog returns only when the box closes, so it is disposed after use.
            about.Dispose();
        }
       
        private void RefreshMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Looks up "Uncategorized Items" under the temporary root and creates it with a note
            // when it is missing. Then it rebuilds the category's items as
            // StandardRefreshMenuItem_Click does and redisplays the active tab.
            Category uncategorized = RootTemporaryCategory.Goto("Uncategorized Items");
            if (uncategorized == null)
            {
                uncategorized = new Category("Uncategorized Items", RootTemporaryCategory);
                uncategorized.Notes = "Items that are not in any category";
            }
            Uncategorized = new ItemCollection();
            IDictionaryEnumerator en = Items.GetEnumerator();
            while (en.MoveNext())
            {
                Uncategorized.Add(en.Key, en.Value);
            }
            RemoveCategoryItems(RootUserCategory);
            uncategorized.Items = Uncategorized;
            switch (TabControl.SelectedTab.Text)
            {
                case "Categorize":
                    ShowCategoryItems();
                    break;

                case "Find":
                    ShowFilterItems();
                    break;
            }
        }

        /// <summary>
        /// Prunes empty leaf categories below each category in the sibling chain that starts at
        /// ThisCategory. The chain members themselves are never removed, and "Uncategorized Items"
        /// under the temporary root is always kept.
        /// </summary>
        private void RemoveEmptyCategories(Category ThisCategory)
        {
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            while (ThisCategory != null)
            {
                if (ThisCategory.SubCategory != null)
                {
                    // Recursing first lets emptiness climb the tree in one pass. If A has only
                    // child B, and B has only C with no items, the recursion removes C, B is then
                    // a leaf with no items, and the loop below removes B from A.
                    RemoveEmptyCategories(ThisCategory.SubCategory);
                    Category sc = ThisCategory.SubCategory;
                    Category lc = null;
                    // The scan unlinks removed categories from the singly linked sibling list. lc
                    // is the last category kept, so a removal either moves the parent's
                    // SubCategory head or relinks lc past the removed category.
                    while (sc != null)
                    {
                        if (sc.SubCategory == null && ((ItemCollection)sc.Items).Count == 0)
                        {
                            if (sc.ParentCategory != RootTemporaryCategory || sc.Name != "Uncategorized Items")
                            {
                                // Both the tree node and the Find tab node are removed. A failure
                                // on the FilterNode removal is swallowed, so pruning goes on
                                // either way.
                                sc.Node.Remove();
                                try
                                {
                                    sc.FilterNode.Remove();
                                }
                                catch (System.Exception)
                                {
                                }
                                if (lc == null)
                                {
                                    ThisCategory.SubCategory = sc.SiblingCategory;
                                    sc = sc.SiblingCategory;
                                }
                                else
                                {
                                    lc.SiblingCategory = sc.SiblingCategory;
                                    sc = sc.SiblingCategory;
                                }
                            }
                            else
                            {
                                lc = sc;
                                sc = sc.SiblingCategory;
                            }
                        }
                        else
                        {
                            lc = sc;
                            sc = sc.SiblingCategory;
                        }
                    }
                }
                ThisCategory = ThisCategory.SiblingCategory;
            }
        }

        /// <summary>
        /// Saves the selected category's columns and clears its highlight before dropping the
        /// selection, then prunes empty categories in the standard tree. On the Find tab it prunes
        /// and refreshes the filtered list instead.
        /// </summary>
        private void RemoveAttributesMenuItem_Click(object sender, System.EventArgs e)
        {
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            switch (TabControl.SelectedTab.Text)
            {
                case "Categorize":
                    if (SelectedCategory != null)
                    {
                        GetColumns(ItemView, SelectedCategory);
                        // RGB (128, 255, 255) is the same color ItemView_Leave gives unselected
                        // items.
                        SelectedCategory.Node.BackColor = Color.FromArgb(128, 255, 255);
                    }
                    SelectedCategory = null;
                    ItemView.Columns.Clear();
                    ItemView.Items.Clear();
                    RemoveEmptyCategories(RootStandardCategory);
                    break;

                case "Find":
                    RemoveEmptyCategories(RootStandardCategory);
                    ShowFilterItems();
                    break;
            }

            CategorizeHelpView.Lines = "Remove Empty Attributes has been successfully completed. Attributes for deleted items have been removed from the PDL".Split('\n');
        }

        private void RemoveItemsMenuItem_Click(object sender, System.EventArgs e)
        {
            if (TimerCount >= 60)
            {
                TimerCount = 0;
            }
            Outlook.NameSpace outlookNameSpace = this.Outlook.GetNamespace("MAPI");
            Item ThisItem;
            // Entries to delete are gathered first and removed from Items only after this
            // enumeration ends, so Items is not changed while it is being walked.
            ItemCollection deleteItems = new ItemCollection();
            IDictionaryEnumerator en = Items.GetEnumerator();
            while (en.MoveNext())
            {
                ThisItem = (Item)Items[en.Key];
                switch (ThisItem.Type)
                {
                    case "File":
                        // Only "File" items are checked, and a file counts as missing when no file
                        // exists at the path held in ID. The item is then removed from the
                        // standard, temporary and user category trees right away.
                        FileInfo thisFile = new FileInfo(ThisItem.ID);
                        if (!thisFile.Exists)
                        {
                            deleteItems.Add(ThisItem.Number, ThisItem);
                            RemoveCategoryItems(RootStandardCategory, ThisItem);
                            RemoveCategoryItems(RootTemporaryCategory, ThisItem);
                            RemoveCategoryItems(RootUserCategory, ThisItem);
                        }
                        break;

                    case "Outlook email":
                    case "Outlook contact":
                    case "URL":
                        break;
                }
            }

            // The second pass removes each gathered item from Items by key and from IDs, where IDs
            // maps each Type to a Hashtable keyed by ID.
            en = deleteItems.GetEnumerator();
            while (en.MoveNext())
            {
                Items.Remove(en.Key);
                ((Hashtable)IDs[((Item)en.Value).Type]).Remove(((Item)en.Value).ID);
            }
            ShowCategoryItems();
            // IgnoreChecks is set only while UpdateCheckMarks runs, so code that reads it can tell
            // these check changes from the user's own clicks.
            IgnoreChecks = true;
            UpdateCheckMarks(RootUserCategory);
            IgnoreChecks = false;
        }
	}
}
