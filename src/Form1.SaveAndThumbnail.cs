/*
 * Persists the workspace to an XML file and handles the Categorize and Find views of the main
 * form. Selection changes in the item list rebuild the SelectedItems table, and the category
 * checkbox handler, the Delete key and the delete menu item then act on it. Code that changes
 * checkmarks or selection itself raises IgnoreChecks or IgnoreSelectChange first, so the handlers
 * skip those changes. Resizing scales the panes from stored baseline sizes into the Current fields
 * that SaveWorkSpace writes out, and redraws the thumbnail for a single selected item.
 * FilterCategory walks the category tree and narrows FilteredItems to the items shared by the
 * checked filter categories, each counted together with its subcategories.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;

namespace Personal_Data_Librarian
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Xml Files

        /// <summary>
        /// Writes the whole workspace as one XML document named FileName in a "Personal Data
        /// Librarian" folder under the user's Documents folder. The order is: a PDL root with
        /// Version and Splash attributes, then layout sizes, filter columns and sort settings,
        /// items, the two category trees, the optional expiration, and the watch and Outlook folder
        /// lists. The writer is closed after the last element, which completes the file.
        /// </summary>
        private void SaveWorkSpace(string FileName)
        {
            XMLWriter = new XmlTextWriter(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Personal Data Librarian\\" + FileName, System.Text.Encoding.UTF8);

            XMLWriter.WriteStartDocument();
            XMLWriter.WriteStartElement("PDL");
            XMLWriter.WriteAttributeString("Version", this.Version);

            // Splash is stored inverted from the checkbox: a checked ShowAgain box writes "Off"
            // and an unchecked one writes "On".
            XMLWriter.WriteAttributeString("Splash", (SplashForm.ShowAgain.Checked)? "Off" : "On");

            // The boolean is saved as 1 or 0.
            XMLWriteSimple(XMLWriter, "WatchMyDocuments", (WatchMyDocuments)? 1 : 0);

            // Position comes from DesktopLocation and size from ClientSize. The pane sizes that
            // follow are the Current fields that Form1_Resize assigns, so they reflect the last
            // resize.
            XMLWriteSimple(XMLWriter, "LocationX", this.DesktopLocation.X);
            XMLWriteSimple(XMLWriter, "LocationY", this.DesktopLocation.Y);
            XMLWriteSimple(XMLWriter, "SizeWidth", this.ClientSize.Width);
            XMLWriteSimple(XMLWriter, "SizeHeight", this.ClientSize.Height);
            XMLWriteSimple(XMLWriter, "OrganizeWidth", this.OrganizeGroupBoxCurrentWidth);
            XMLWriteSimple(XMLWriter, "FilterWidth", this.FilterGroupBoxCurrentWidth);
            XMLWriteSimple(XMLWriter, "StandardHeight", this.StandardViewCurrentHeight);
            XMLWriteSimple(XMLWriter, "FilterStandardHeight", this.FilterStandardViewCurrentHeight);
            XMLWriteSimple(XMLWriter, "ItemHeight", this.ItemViewCurrentHeight);
            XMLWriteSimple(XMLWriter, "FilterItemHeight", this.FilterItemViewCurrentHeight);
            XMLWriteSimple(XMLWriter, "CategorizeHelpNotesBoxWidth", this.CategorizeHelpNotesBoxCurrentWidth);
            XMLWriteSimple(XMLWriter, "CategorizeHelpViewWidth", this.CategorizeHelpViewCurrentWidth);
            XMLWriteSimple(XMLWriter, "FindHelpNotesBoxWidth", this.FindHelpNotesBoxCurrentWidth);
            XMLWriteSimple(XMLWriter, "FindHelpViewWidth", this.FindHelpViewCurrentWidth);

            XMLWriter.WriteStartElement("FilterColumns");
            // Columns are numbered from 1, and the loop stops at the first missing number. With
            // keys 1, 2 and 4, only columns 1 and 2 are written.
            for(int i = 1; FilterColumns.ContainsKey(i); ++i)
            {
                XMLWriter.WriteStartElement("Column");
                    XMLWriter.WriteAttributeString("Number", i.ToString());
                    XMLWriter.WriteAttributeString("Name", ((ItemColumn)FilterColumns[i]).Name);
                    XMLWriter.WriteAttributeString("Width", ((ItemColumn)FilterColumns[i]).Width.ToString());
                XMLWriter.WriteEndElement();
            }
            XMLWriter.WriteEndElement();

            XMLWriteSimple(XMLWriter, "FilterSortColumn", FilterSortColumn);
            XMLWriteSimple(XMLWriter, "FilterSortDirection", FilterSortDirection);

            // Items are written before the category trees, and both tree writers are also handed
            // the Items table.
            Items.XMLWrite(XMLWriter);
            RootStandardCategory.XMLWrite(XMLWriter, "Attributes", Items);
            RootUserCategory.XMLWrite(XMLWriter, "Categories", Items);

            // The Expiration element is written only when Release is false.
            if(!this.Release)
            {
                XMLWriter.WriteStartElement("Expiration");
                    XMLWriter.WriteAttributeString("Value", this.Expiration);
                XMLWriter.WriteEndElement();
            }

            // Each folder entry stores only the list row's text, in display order.
            XMLWriter.WriteStartElement("WatchFolders");
            for(int i = 0; i < this.WatchFolders.Items.Count; ++i)
            {
                XMLWriter.WriteStartElement("Folder");
                    XMLWriter.WriteAttributeString("Name", this.WatchFolders.Items[i].Text);
                XMLWriter.WriteEndElement();
            }
            XMLWriter.WriteEndElement();

            XMLWriter.WriteStartElement("OutlookFolders");
            for(int i = 0; i < this.OutlookFolders.Items.Count; ++i)
            {
                XMLWriter.WriteStartElement("Folder");
                    XMLWriter.WriteAttributeString("Name", this.OutlookFolders.Items[i].Text);
                XMLWriter.WriteEndElement();
            }
            XMLWriter.WriteEndElement();

            XMLWriter.WriteEndElement();

            XMLWriter.WriteEndDocument();
            XMLWriter.Close();
        }

        #endregion

        #region Categorize View Event Methods

        /// <summary>
        /// Applies a checkbox change in the user category tree to every selected item: checking
        /// adds them to that category and unchecking removes them.
        /// </summary>
        private void UserView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            Category ThisCategory;
            // The TimerCount reset runs before the IgnoreChecks test, so it also happens for
            // checks the code makes itself.
            if(TimerCount >= 60)
            {
                TimerCount = 0;
            }

            // IgnoreChecks is raised around programmatic checkmark changes, such as
            // UpdateCheckMarks and the uncheck below, so those changes leave category membership
            // alone.
            if(IgnoreChecks)
            {
                return;
            }
            else
            {
                if(SelectedItems.Count != 0)
                {
                    // The tree node's Tag holds its Category.
                    ThisCategory = (Category)e.Node.Tag;

                    if(e.Node.Checked)
                    {
                        foreach(DictionaryEntry E in SelectedItems)
                        {
                            // Hashtable.Add throws on a duplicate key, so items already in the
                            // category are skipped. For example, if items 3 and 7 are selected and
                            // 3 is already present, only 7 is added.
                            if(!ThisCategory.Items.ContainsKey(E.Key))
                            {
                                ThisCategory.Items.Add(E.Key, E.Value);
                            }
                        }
                    }
                    else
                    {
                        foreach(DictionaryEntry E in SelectedItems)
                        {
                            if(ThisCategory.Items.ContainsKey(E.Key))
                            {
                                ThisCategory.Items.Remove(E.Key);
                            }
                        }
                    }
                }
                else
                {
                    // With nothing selected there is nothing to apply, so the box is unchecked
                    // again. Because IgnoreChecks is raised, the AfterCheck event caused by that
                    // uncheck returns at once.
                    if(e.Node.Checked)
                    {
                        IgnoreChecks = true;
                        if(e.Node.Checked)
                        {
                            e.Node.Checked = false;
                        }
                        IgnoreChecks = false;
                    }
                }

                CategorizeHelpView.Lines = "Your Items have been added to the category you just checked.\n\nYou can add them to other categories by also checking those.".Split('\n');
            }
        }

        /// <summary>
        /// Rebuilds SelectedItems from the list's current selection, then updates the notes pane,
        /// thumbnail, category checkmarks and help text to match.
        /// </summary>
        private void ItemView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Item I = null;
            IDictionaryEnumerator E;

            // IgnoreSelectChange lets bulk selection (Ctrl+A in ItemView_KeyDown) silence this
            // handler until the last row is selected.
            if(IgnoreSelectChange)
            {
                return;
            }

            // When the list is not focused and an earlier selection exists, rows whose items were
            // in that selection are tinted cyan. This happens before SelectedItems is replaced
            // below.
            if(SelectedItems.Count > 0 && !ItemView.Focused)
            {
                for(int i = 0; i < ItemView.Items.Count; ++i)
                {
                    if(SelectedItems.ContainsKey(((Item)ItemView.Items[i].Tag).Number))
                    {
                        ItemView.Items[i].BackColor = Color.FromArgb(128, 255, 255);
                    }
                }
            }

            // SelectedItems is keyed by Item.Number and is rebuilt from scratch on every change.
            SelectedItems.Clear();
            if(ItemView.SelectedItems.Count > 0)
            {
                for(int i = 0; i < ItemView.SelectedItems.Count; ++i)
                {
                    ListViewItem L = ItemView.SelectedItems[i];

                    I = (Item)L.Tag;
                    SelectedItems.Add(I.Number, I);
                }

                if(ItemView.SelectedItems.Count == 1)
                {
                    SelectedItem = I;
                }
                else
                {
                    SelectedItem = null;
                }

                // The notes pane and thumbnail change only when the list itself has focus.
                if(ItemView.Focused)
                {
                    if(SelectedItems.Count == 1)
                    {
                        // The single entry is fetched with an enumerator because the table is
                        // keyed by item number, not by position.
                        E = SelectedItems.GetEnumerator();
                        E.MoveNext();
                        // IgnoreNotesChanges is raised around this programmatic text assignment so
                        // that it can be told apart from typing in the notes pane.
                        IgnoreNotesChanges = true;
                        CategorizeNotesView.Lines = ((Item)E.Value).Notes.Split('\n');
                        IgnoreNotesChanges = false;
                        CategorizeNotesView.ReadOnly = false;
                        DisplayThumbNail((Item)E.Value);
                        this.Refresh();
                    }
                    else
                    {
                        // With several items selected, the notes pane is emptied but left
                        // editable, and any shown image is disposed and removed.
                        IgnoreNotesChanges = true;
                        CategorizeNotesView.Lines = ("").Split('\n');
                        IgnoreNotesChanges = false;
                        CategorizeNotesView.ReadOnly = false;

                        if(ImageBox.Image != null)
                        {
                            ImageBox.Image.Dispose();
                            ImageBox.Image = null;
                        }
                    }
                }

                // Checkmarks are recalculated for the new selection with IgnoreChecks raised, so
                // UserView_AfterCheck does not treat them as user edits.
                IgnoreChecks = true;
                UpdateCheckMarks(RootUserCategory);
                IgnoreChecks = false;

                if(ItemView.SelectedItems.Count == 1)
                {
                    CategorizeHelpView.Lines = "A single item is selected by a single mouse click.\n\nThe user can open an item with the associated application by simply double clicking on the item. For example, if the item is a Microsoft Word document then this command will open Microsoft Word. \n\nThe user can also select an item and hit the Enter key on the keyboard. This will also open the item using the associated application. \n\nThe user can also select an individual item by using the up/down arrows on the keyboard.\n\nCategorizing an Item or Items in the Items pane is easy. Simply select a single or group of items (standard Windows methods). Then check one or more boxes in the category tree by clicking on the box. This will cause the items to be associated with all the checked categories.\n\nThe user can delete single or multiple items with the delete key.\n\nRight Click on a selected Item opens a menu. (Delete, Launch and Select Columns). The Delete command is used for deleting the item. The Launch command will open the application. This Select Columns command opens the Select Columns dialog box which allows the user to view item attributes in columns in the items pane.\n\nThe user can attach a note to a selected item by simply typing the note in the Notes pane.\n\nAll the items in a category can be selected by Right Clicking on a category and using the \"Select All Items\" command\n\nCtrl key + A will cause all items in the Items pane to be selected.\n\nMultiple items can also be selected by holding the ctrl key and individually selecting each item.".Split('\n');
                }
                else
                {
                    CategorizeHelpView.Lines = "Delete Selected items using the right click menu or with the Delete key.\n\nCategorize selected multiple Items by checking one or more boxes in the category tree. All the items will be associated with the all the checked categories. \n\nSelect Columns with the right click menu to manage attribute columns in the Items Pane.\n\nSelect all items in the items pane by simultaneously hitting the Ctrl key and A keys or right click on a category and use the \"Select All Items\" command.\n\nHold the ctrl key and individually select each item to select multiple non-contiguous items.".Split('\n');
                }
            }
            else
            {
                // With nothing selected and the list focused, the notes pane is cleared and made
                // read-only, since there is no item to attach a note to.
                if(ItemView.Focused)
                {
                    IgnoreNotesChanges = true;
                        CategorizeNotesView.Lines = ("").Split('\n');
                    IgnoreNotesChanges = false;
                    CategorizeNotesView.ReadOnly = true;

                    if(ImageBox.Image != null)
                    {
                        ImageBox.Image.Dispose();
                        ImageBox.Image = null;
                    }
                }
            }
        }

        /// <summary>
        /// Handles three keys: Ctrl+A selects all rows, Delete removes the selected items after
        /// confirmation, and Enter launches a single selected item.
        /// </summary>
        private void ItemView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if((e.KeyCode == Keys.A) && e.Control)
            {
                IgnoreSelectChange = true;
                // Every row but the last is selected with IgnoreSelectChange raised, and the last
                // one with it cleared, so the selection handler works on the finished selection
                // instead of once per row. With 5 rows, rows 0 to 3 are silent and row 4 triggers
                // it. With an empty list the loop bound is -1 and the check below skips the final
                // selection.
                for(int i = 0; i < (ItemView.Items.Count - 1); ++i)
                {
                    ItemView.Items[i].Selected = true;
                }
                IgnoreSelectChange = false;
                if(ItemView.Items.Count != 0)
                {
                    ItemView.Items[ItemView.Items.Count - 1].Selected = true;
                }

                CategorizeHelpView.Lines = "Check one or more category boxes to categorize a group of selected items.  \n\nAll the items can be deleted with the Delete key.\n\nRight clicking on the selected Items opens a menu. (Delete and Select Columns). The Delete command deletes all items. This Select Columns command opens the Select Columns dialog box for placing attributes in columns in the items pane.".Split('\n');
            }
            else
            {
                if(e.KeyCode == Keys.Delete)
                {
                    if(SelectedItems.Count > 0)
                    {
                        CategorizeHelpView.Lines = "58: Click OK to remove the selected items from the PDL.\n\nClick Cancel to about the deletion.".Split('\n');
                        if(MessageBox.Show("Please confirm", "Item Deletion", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            if(TimerCount >= 60)
                            {
                                TimerCount = 0;
                            }

                            // Each selected item still in Items is removed from Items and from the
                            // IDs table for its Type, where it is keyed by its ID.
                            IDictionaryEnumerator E = SelectedItems.GetEnumerator();
                            while(E.MoveNext())
                            {
                                if(Items.ContainsKey(E.Key))
                                {
                                    Items.Remove(E.Key);
                                    ((Hashtable)IDs[((Item)E.Value).Type]).Remove(((Item)E.Value).ID);
                                }
                            }

                            // Membership is then stripped from the standard, temporary and user
                            // category trees, and only after that is the selection cleared and the
                            // list redrawn.
                            RemoveCategoryItems(RootStandardCategory, SelectedItems);
                            RemoveCategoryItems(RootTemporaryCategory, SelectedItems);
                            RemoveCategoryItems(RootUserCategory, SelectedItems);

                            SelectedItems.Clear();
                            ShowCategoryItems();

                            // Checkmarks are recalculated for the now empty selection with
                            // IgnoreChecks raised.
                            IgnoreChecks = true;
                            UpdateCheckMarks(RootUserCategory);
                            IgnoreChecks = false;
                        }
                    }
                }
                else
                {
                    // Enter launches only when exactly one item is selected, reading the item from
                    // the Tag of the list's first selected row.
                    if((e.KeyCode == Keys.Enter) && SelectedItems.Count == 1)
                    {
                        ListViewItem L = ItemView.SelectedItems[0];
                        Item I = (Item)L.Tag;
                        Launch(I);
                        CategorizeHelpView.Lines = "Selected item has been opened.  Note:  A Windows anomaly may cause the application to open behind the PDL window.".Split('\n');
                    }
                }
            }
        }

        #endregion

        #region Form Methods

        /// <summary>
        /// Keeps the form at least 200 by 200 and sizes the tab control to the form. It then scales
        /// the panes in proportion to how the visible tab page has grown from its stored baseline
        /// size.
        /// </summary>
        private void Form1_Resize(object sender, System.EventArgs e)
        {
            if(this.TimerCount >= 60)
            {
                this.TimerCount = 0;
            }

            // Nothing is resized while the form is minimized.
            if(this.WindowState != FormWindowState.Minimized)
            {
                int CurrentWidth = 0;
                int CurrentHeight = 0;
                int OldWidth = 0;
                int OldHeight = 0;

                if(this.Width < 200)
                {
                    this.Width = 200;
                }

                if(this.Height < 200)
                {
                    this.Height = 200;
                }

                // These expressions keep the tab control 24 pixels narrower and 84 pixels shorter
                // than the form. For example, a 1000 by 700 form gives a 976 by 616 tab control.
                this.TabControl.Width = this.Size.Width - 816 + 792;
                this.TabControl.Height = this.Size.Height - 572 + 488;

                // Only the Categorize and Find tabs have baselines. On any other tab OldWidth
                // stays 0, so the scaling block is skipped.
                switch(this.TabControl.SelectedTab.Text)
                {
                    case "Categorize":
                    {
                        CurrentWidth = this.OrganizeTabPage.Width;
                        CurrentHeight = this.OrganizeTabPage.Height;
                        OldWidth = this.OrganizeTabPageOldWidth;
                        OldHeight = this.OrganizeTabPageOldHeight;
                        break;
                    }

                    case "Find":
                    {
                        CurrentWidth = this.FilterTabPage.Width;
                        CurrentHeight = this.FilterTabPage.Height;
                        OldWidth = this.FilterTabPageOldWidth;
                        OldHeight = this.FilterTabPageOldHeight;
                        break;
                    }
                }

                // If OldHeight is 0, the first height division throws. The catch swallows that, so
                // the two widths already assigned are kept and the remaining panes stay unchanged.
                try
                {
                    // Each pane becomes its baseline times the current tab size divided by the
                    // baseline tab size, using integer division. For example, an
                    // OrganizeGroupBoxOldWidth of 300 with the tab grown from 600 to 900 wide
                    // gives 450. All ten panes use the ratio of whichever tab is selected. The Old
                    // fields are only read here, so each resize scales from the same baseline
                    // instead of compounding rounding. The results are also stored in the Current
                    // fields that SaveWorkSpace writes out.
                    if(OldWidth != 0)
                    {
                        this.OrganizeGroupBox.Width = this.OrganizeGroupBoxCurrentWidth = (OrganizeGroupBoxOldWidth * CurrentWidth) / OldWidth;
                        this.FilterGroupBox.Width = this.FilterGroupBoxCurrentWidth = (FilterGroupBoxOldWidth * CurrentWidth) / OldWidth;
                        this.StandardBox.Height = this.StandardViewCurrentHeight = (StandardViewOldHeight * CurrentHeight) / OldHeight;
                        this.FilterStandardBox.Height = this.FilterStandardViewCurrentHeight = (this.FilterStandardViewOldHeight * CurrentHeight) / OldHeight;
                        this.ItemView.Height = this.ItemViewCurrentHeight = (ItemViewOldHeight * CurrentHeight) / OldHeight;
                        this.FilterItemView.Height = this.FilterItemViewCurrentHeight = (this.FilterItemViewOldHeight * CurrentHeight) / OldHeight;
                        this.CategorizeHelpNotesBox.Width = this.CategorizeHelpNotesBoxCurrentWidth = (CategorizeHelpNotesBoxOldWidth * CurrentWidth) / OldWidth;
                        this.CategorizeHelpView.Width = this.CategorizeHelpViewCurrentWidth = (CategorizeHelpViewOldWidth * CurrentWidth) / OldWidth;
                        this.FindHelpNotesBox.Width = this.FindHelpNotesBoxCurrentWidth = (FindHelpNotesBoxOldWidth * CurrentWidth) / OldWidth;
                        this.FindHelpView.Width = this.FindHelpViewCurrentWidth = (FindHelpViewOldWidth * CurrentWidth) / OldWidth;
                    }
                }
                catch(Exception)
                {
                }

                // When FocusView is "Items" and one item is selected on the Categorize tab, the
                // thumbnail is redrawn to fit the new ImageBox size.
                switch(this.FocusView)
                {
                    case "Items":
                    {
                        if(this.TabControl.SelectedTab.Text == "Categorize" && this.SelectedItems.Count == 1)
                        {
                            this.DisplayThumbNail(this.SelectedItem);
                            this.Refresh();
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Menu counterpart of the Delete key path in ItemView_KeyDown. After confirmation it
        /// removes every selected item from Items, the IDs table and the three category trees, then
        /// redraws the list and checkmarks. Unlike the key path, it does not first test whether
        /// anything is selected; with nothing selected, the removal loop below removes nothing.
        /// </summary>
        private void ItemDeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            CategorizeHelpView.Lines = "65: Click OK to remove the selected items from the PDL.\n\nClick Cancel to about the deletion.".Split('\n');
            if(MessageBox.Show("Please confirm", "Item Deletion", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                if(TimerCount >= 60)
                {
                    TimerCount = 0;
                }

                IDictionaryEnumerator E = SelectedItems.GetEnumerator();
                while(E.MoveNext())
                {
                    if(Items.ContainsKey(E.Key))
                    {
                        Items.Remove(E.Key);
                        ((Hashtable)IDs[((Item)E.Value).Type]).Remove(((Item)E.Value).ID);
                    }
                }

                RemoveCategoryItems(RootStandardCategory, SelectedItems);
                RemoveCategoryItems(RootTemporaryCategory, SelectedItems);
                RemoveCategoryItems(RootUserCategory, SelectedItems);

                SelectedItems.Clear();
                ShowCategoryItems();

                IgnoreChecks = true;
                UpdateCheckMarks(RootUserCategory);
                IgnoreChecks = false;
            }
        }

        #endregion

        #region Image Methods

        /// <summary>
        /// Matches the Image.GetThumbnailImageAbort delegate and always returns false.
        /// </summary>
        private static bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Shows a scaled copy of a file item's image in ImageBox. ImageBox is cleared instead for
        /// non-file items, other extensions, missing files and load failures. The previous image is
        /// disposed whenever it is replaced or removed.
        /// </summary>
        private void DisplayThumbNail(Item I)
        {
            if(I.Type == "File")
            {
                string[] Pieces;
                string Extension;
                float ScaleH;
                float ScaleV;
                int NewWidth;
                int NewHeight;
                Image I1 = null;
                Image I2;

                // The extension is the lowercased text after the last dot of the item's ID. An ID
                // with no dot yields the whole ID, which matches no case and clears the box.
                Pieces = I.ID.Split('.');
                if(Pieces.Length > 0)
                {
                    Extension = Pieces[Pieces.Length - 1].ToLower();

                    switch(Extension)
                    {
                        case "jpg":
                        case "png":
                        case "bmp":
                        case "jpeg":
                        case "tif":
                        case "ico":
                        {
                            // The file is read from Path combined with Name, while the extension
                            // was taken from ID.
                            if(File.Exists(Path.Combine(I.Path, I.Name)))
                            {
                                try
                                {
                                    I1 = Image.FromFile(Path.Combine(I.Path, I.Name));
                                    // The smaller of the two scale factors is used, so the
                                    // thumbnail fits both dimensions and keeps its aspect ratio.
                                    // For a 200 by 150 box and an 800 by 400 image, ScaleH is 0.25
                                    // and ScaleV is 0.375. ScaleV is not smaller, so 0.25 is used
                                    // and the thumbnail is 200 by 100.
                                    ScaleH = (float)this.ImageBox.Width / (float)I1.Width;
                                    ScaleV = (float)this.ImageBox.Height / (float)I1.Height;
                                    if(ScaleV < ScaleH)
                                    {
                                        NewWidth = (int)(I1.Width * ScaleV);
                                        NewHeight = (int)(I1.Height * ScaleV);
                                    }
                                    else
                                    {
                                        NewWidth = (int)(I1.Width * ScaleH);
                                        NewHeight = (int)(I1.Height * ScaleH);
                                    }
                                    I2 = I1.GetThumbnailImage(NewWidth, NewHeight, this.myCallback, IntPtr.Zero);
                                    // The source is disposed right after the thumbnail is made,
                                    // which releases the file, since Image.FromFile keeps it open
                                    // until disposal.
                                    I1.Dispose();
                                    if(this.ImageBox.Image != null)
                                    {
                                        this.ImageBox.Image.Dispose();
                                        this.ImageBox.Image = null;
                                    }
                                    // The old image was disposed before this assignment, so only
                                    // the new thumbnail stays alive.
                                    this.ImageBox.Image = I2;
                                }
                                catch(Exception)
                                {
                                    // On any failure while loading or scaling, the source is
                                    // disposed if it was loaded, and the box is cleared.
                                    if(I1 != null)
                                    {
                                        I1.Dispose();
                                    }
                                    if(this.ImageBox.Image != null)
                                    {
                                        this.ImageBox.Image.Dispose();
                                        this.ImageBox.Image = null;
                                    }
                                }
                            }
                            else
                            {
                                if(this.ImageBox.Image != null)
                                {
                                    this.ImageBox.Image.Dispose();
                                    this.ImageBox.Image = null;
                                }
                            }
                            break;
                        }

                        default:
                        {
                            if(this.ImageBox.Image != null)
                            {
                                this.ImageBox.Image.Dispose();
                                this.ImageBox.Image = null;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    if(this.ImageBox.Image != null)
                    {
                        this.ImageBox.Image.Dispose();
                        this.ImageBox.Image = null;
                    }
                }
            }
            else if(this.ImageBox.Image != null)
            {
                this.ImageBox.Image.Dispose();
                this.ImageBox.Image = null;
            }
        }

        #endregion

        #region Find Methods

        /// <summary>
        /// Sets FilterFound on each FilteredItems entry that belongs to ThisCategory, to any later
        /// sibling, or to any of their descendants. It only sets flags and never clears them; its
        /// caller in FilterCategory assigns every flag first and reads the union afterwards.
        /// </summary>
        private void AddFilterCategory(Category ThisCategory)
        {
            IDictionaryEnumerator E;

            while(ThisCategory != null)
            {
                E = FilteredItems.GetEnumerator();
                while(E.MoveNext())
                {
                    if(ThisCategory.Items.ContainsKey(E.Key))
                    {
                        ((Item)E.Value).FilterFound = true;
                    }
                }

                if(ThisCategory.SubCategory != null)
                {
                        // Recursing into the subcategory also walks that child's whole sibling
                        // chain, so every descendant is covered.
                        AddFilterCategory(ThisCategory.SubCategory);
                }

                ThisCategory = ThisCategory.SiblingCategory;
            }
        }

        /// <summary>
        /// Walks ThisCategory and its siblings, narrowing FilteredItems to the items shared by
        /// every checked filter category, each taken together with its subcategories.
        /// FoundCheckmark tells whether an earlier checked category already seeded FilteredItems,
        /// and its updated value is returned. For example, checked categories A with items 1, 2, 3
        /// and B with items 2, 3, 4 leave FilteredItems holding 2 and 3.
        /// </summary>
        private bool FilterCategory(Category ThisCategory, bool FoundCheckmark)
        {
            IDictionaryEnumerator E;

            while(ThisCategory != null)
            {
                // A category with no FilterNode counts as unchecked.
                if(ThisCategory.FilterNode != null && ThisCategory.FilterNode.Checked)
                {
                    // The first checked category seeds FilteredItems. Hashtable.Add throws on a
                    // duplicate key, so FilteredItems must not already hold any of the keys added
                    // here.
                    if(!FoundCheckmark)
                    {
                        // For a category with subcategories, every item is first copied in with
                        // its flag cleared. Flags are then set for items in the category or its
                        // descendants, and the rest are removed.
                        if(ThisCategory.SubCategory != null)
                        {
                            E = Items.GetEnumerator();
                            while(E.MoveNext())
                            {
                                FilteredItems.Add(E.Key, E.Value);
                                ((Item)E.Value).FilterFound = false;
                            }

                            E = FilteredItems.GetEnumerator();
                            while(E.MoveNext())
                            {
                                ((Item)E.Value).FilterFound = ThisCategory.Items.ContainsKey(E.Key);
                            }

                            if(ThisCategory.SubCategory != null)
                            {
                                AddFilterCategory(ThisCategory.SubCategory);
                            }

                            // Unmatched items are gathered in RemoveItems and deleted afterwards,
                            // because a Hashtable cannot be changed while it is being enumerated.
                            // Kept items have their flag reset to false for the next pass.
                            RemoveItems.Clear();
                            E = FilteredItems.GetEnumerator();
                            while(E.MoveNext())
                            {
                                if(((Item)E.Value).FilterFound)
                                {
                                    ((Item)E.Value).FilterFound = false;
                                }
                                else
                                {
                                    RemoveItems.Add(E.Key, E.Value);
                                }
                            }

                            E = RemoveItems.GetEnumerator();
                            while(E.MoveNext())
                            {
                                FilteredItems.Remove(E.Key);
                            }
                        }
                        else
                        {
                            // A category without subcategories seeds FilteredItems with just its
                            // own items.
                            E = ThisCategory.Items.GetEnumerator();
                            while(E.MoveNext())
                            {
                                FilteredItems.Add(E.Key, E.Value);
                                ((Item)E.Value).FilterFound = true;
                            }
                        }

                        FoundCheckmark = true;
                    }
                    else
                    {
                        // Each later checked category intersects with the current set. Every
                        // remaining item's flag is set from membership in this category,
                        // AddFilterCategory widens that to its descendants, and unflagged items
                        // are removed.
                        E = FilteredItems.GetEnumerator();
                        while(E.MoveNext())
                        {
                            ((Item)E.Value).FilterFound = ThisCategory.Items.ContainsKey(E.Key);
                        }

                        if(ThisCategory.SubCategory != null)
                        {
                            AddFilterCategory(ThisCategory.SubCategory);
                        }

                        RemoveItems.Clear();
                        E = FilteredItems.GetEnumerator();
                        while(E.MoveNext())
                        {
                            if(((Item)E.Value).FilterFound)
                            {
                                ((Item)E.Value).FilterFound = false;
                            }
                            else
                            {
                                RemoveItems.Add(E.Key, E.Value);
                            }
                        }

                        E = RemoveItems.GetEnumerator();
                        while(E.MoveNext())
                        {
                            FilteredItems.Remove(E.Key);
                        }
                    }
                }
                else
                {
                    // An unchecked category is searched through its subcategories. A checked
                    // category's subcategories are not visited for their own checkmarks, since the
                    // union above already covers them.
                    if(ThisCategory.SubCategory != null)
                    {
                        FoundCheckmark = FilterCategory(ThisCategory.SubCategory, FoundCheckmark);
                    }
                }

                ThisCategory = ThisCategory.SiblingCategory;
            }

            return (FoundCheckmark);
        }

        #endregion
    }
}
