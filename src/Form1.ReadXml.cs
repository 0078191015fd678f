/*
 * Loads the library's saved state from an XML file into the form: items, the Static, Temporary and
 * user category trees, column layouts, watched folders, imported Outlook folders and saved window
 * and panel sizes. ReadXMLFile reads the file once with a forward-only reader. A section marker
 * string and a stack of parent categories decide where each element belongs, so elements take
 * effect in document order. Items are indexed by number so that later category sections can link
 * them. After parsing, certain named categories are dropped from files of version 0.3.2 or lower,
 * then the layout is restored; ImportOutlookFolder runs from inside the parser for each listed
 * Outlook folder.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region Xml Files

		/// <summary>
		/// Returns true when the whole file was parsed and the layout applied, and false when the
		/// file cannot be opened or any step throws. Every collection and tree is emptied first, so
		/// even a failed open leaves the form empty.
		/// </summary>
		bool ReadXMLFile(string File)
		{

			// Filled from the root element's Version attribute and checked after parsing to decide
			// whether the old-file cleanup runs.
			String[] VersionParts = null;
			// Within a category section, LastFilterFileCategory is the category currently open and
			// FirstFilterFileCategory is its parent. The Categories stack holds the parents above
			// that, with one entry pushed per open non-empty Category element.
			Category FirstFilterFileCategory = null;
			Category LastFilterFileCategory = null;
			// The item most recently read in the Items section; it is set to null after a skipped
			// duplicate so that its text is ignored.
			Item FileItem = null;
			// Names the enclosing section, so that shared element names such as Item, Column,
			// Category and Folder are routed to the right handler; it is empty between sections.
			String InFile = "";
			// Maps each Number attribute to the Item read from this file, so that Item references
			// inside category sections resolve to objects.
			Hashtable ItemsByNumber = new Hashtable();
			int ItemNumber;
			Stack Categories = new Stack();

			Items.Clear();
			IDs.Clear();
			StandardView.Nodes.Clear();
			FilterStandardView.Nodes.Clear();
			UserView.Nodes.Clear();
			FilterUserView.Nodes.Clear();
			WatchFolders.Items.Clear();
			FilterColumns.Clear();
			OutlookFolders.Items.Clear();

			// Any open failure returns false before parsing starts, with the views already
			// cleared.
			try
			{
				XMLFile = new FileStream(File,FileMode.Open,FileAccess.Read);
			} 
			catch (Exception) 
			{
				return false;
			}

			try
			{
				XMLReader = new XmlTextReader(XMLFile);
				// With no resolver, external DTDs or entities named in the file are not fetched.
				XMLReader.XmlResolver = null;


				// Each Read advances one node. Start elements, end elements and text are handled
				// below, and all other node kinds are ignored.
				while (XMLReader.Read()) 
				{
					switch (XMLReader.NodeType) 
					{
		
						case XmlNodeType.Element: // The node is an element.

							switch (XMLReader.Name)
							{
								case "PDL":
									// For example, Version 0.3.1 gives the parts 0, 3 and 1.
									string VersionConcat = XMLReader.GetAttribute("Version");
									if(VersionConcat != null)
										VersionParts = VersionConcat.Split('.');
									// A missing Splash attribute counts as on; only the exact
									// value Off turns the splash off, and that also ticks the
									// splash form's checkbox.
									ShowSplash = (XMLReader.GetAttribute("Splash") != "Off");
									if(!ShowSplash)
										SplashForm.ShowAgain.Checked = true;
									break;
								case "Expiration":
									Expiration = XMLReader.GetAttribute("Value");
									break;
								case "Items":
									InFile = "Items";
									break;
								case "Item":
									switch(InFile)
									{
										case "Items":
											if(XMLReader.GetAttribute("Type") == "File")
											{
												// File IDs are lowercased for storage and lookup, so
												// IDs that differ only in case count as one file. A
												// repeat is skipped, and this break leaves the inner
												// switch without adding anything.
												if(IDs.ContainsKey("File") && ((Hashtable)IDs["File"]).ContainsKey(XMLReader.GetAttribute("ID").ToLower()))
												{
													FileItem = null;
													break;
												}
												// The assignment inside the argument list records
												// the number for ItemsByNumber below. A skipped
												// duplicate never reaches it, so later references to
												// that number are dropped.
												FileItem = new Item(XMLReader.GetAttribute("Type"), XMLReader.GetAttribute("ID").ToLower(), ItemNumber = int.Parse(XMLReader.GetAttribute("Number")));
											}
											else
												FileItem = new Item(XMLReader.GetAttribute("Type"), XMLReader.GetAttribute("ID"), ItemNumber = int.Parse(XMLReader.GetAttribute("Number")));
											// An unparsable date or number throws, and the outer
											// catch then ends the load with false.
											if(XMLReader.GetAttribute("Organized") != null)
												FileItem.Organized = DateTime.Parse(XMLReader.GetAttribute("Organized"));
											// Each type reads only its own attributes; an unknown
											// type keeps only what the constructor and Organized
											// gave it.
											switch(FileItem.Type)
											{
												case "File":
													if(XMLReader.GetAttribute("Name") != null)
														FileItem.Name = XMLReader.GetAttribute("Name");
													if(XMLReader.GetAttribute("Creation") != null)
														FileItem.CreationTime = DateTime.Parse(XMLReader.GetAttribute("Creation"));
													if(XMLReader.GetAttribute("Access") != null)
														FileItem.LastAccessTime = DateTime.Parse(XMLReader.GetAttribute("Access"));
													if(XMLReader.GetAttribute("Modified") != null)
														FileItem.LastWriteTime = DateTime.Parse(XMLReader.GetAttribute("Modified"));
													if(XMLReader.GetAttribute("Path") != null)
														FileItem.Path = XMLReader.GetAttribute("Path");
													if(XMLReader.GetAttribute("Extension") != null)
														FileItem.Extension = XMLReader.GetAttribute("Extension");
													if(XMLReader.GetAttribute("Length") != null)
														FileItem.Length = int.Parse(XMLReader.GetAttribute("Length"));
													break;
												case "Outlook email":
													if(XMLReader.GetAttribute("Path") != null)
														FileItem.Path = XMLReader.GetAttribute("Path");
													// An email without a Name falls back to its Subject
													// as the display name.
													if(XMLReader.GetAttribute("Name") != null)
														FileItem.Name = XMLReader.GetAttribute("Name");
													else if(XMLReader.GetAttribute("Subject") != null)
														FileItem.Name = XMLReader.GetAttribute("Subject");
													if(XMLReader.GetAttribute("StoreID") != null)
														FileItem.StoreID = XMLReader.GetAttribute("StoreID");
													if(XMLReader.GetAttribute("From") != null)
														FileItem.From = XMLReader.GetAttribute("From");
													if(XMLReader.GetAttribute("To") != null)
														FileItem.To = XMLReader.GetAttribute("To");
													if(XMLReader.GetAttribute("Subject") != null)
														FileItem.Subject = XMLReader.GetAttribute("Subject");
													if(XMLReader.GetAttribute("Received") != null)
														FileItem.Received = DateTime.Parse(XMLReader.GetAttribute("Received"));
													if(XMLReader.GetAttribute("Sent") != null)
														FileItem.Sent = DateTime.Parse(XMLReader.GetAttribute("Sent"));
													break;
												case "Outlook contact":
													if(XMLReader.GetAttribute("StoreID") != null)
														FileItem.StoreID = XMLReader.GetAttribute("StoreID");
													if(XMLReader.GetAttribute("Name") != null)
														FileItem.Name = XMLReader.GetAttribute("Name");
													if(XMLReader.GetAttribute("Email") != null)
														FileItem.Email = XMLReader.GetAttribute("Email");
													if(XMLReader.GetAttribute("FirstName") != null)
														FileItem.FirstName = XMLReader.GetAttribute("FirstName");
													if(XMLReader.GetAttribute("LastName") != null)
														FileItem.LastName = XMLReader.GetAttribute("LastName");
													if(XMLReader.GetAttribute("Company") != null)
														FileItem.Company = XMLReader.GetAttribute("Company");
													if(XMLReader.GetAttribute("Categories") != null)
														FileItem.Categories = XMLReader.GetAttribute("Categories");
													break;
												case "Snippet":
													if(XMLReader.GetAttribute("Name") != null)
														FileItem.Name = XMLReader.GetAttribute("Name");
													break;
												// A URL without a Name is shown by its address.
												case "URL":
													if(XMLReader.GetAttribute("Name") != null)
														FileItem.Name = XMLReader.GetAttribute("Name");
													else if(XMLReader.GetAttribute("URL") != null)
														FileItem.Name = XMLReader.GetAttribute("URL");
													if(XMLReader.GetAttribute("URL") != null)
														FileItem.URL = XMLReader.GetAttribute("URL");
													break;
											}
											Items.Add(FileItem.Number, FileItem);
											// The per-type ID table is created on the first item
											// of that type.
											if(!IDs.ContainsKey(FileItem.Type))
												IDs.Add(FileItem.Type,new Hashtable());
											((Hashtable)IDs[FileItem.Type]).Add(FileItem.ID, FileItem);
											ItemsByNumber[ItemNumber] = FileItem;
											break;
										case "Attributes":
										case "Categories":
											// Inside category sections, an Item only refers by
											// Number to an item already read and links it into the
											// open category, so the Items section must come first;
											// unknown numbers are ignored.
											if(ItemsByNumber.ContainsKey(ItemNumber = int.Parse(XMLReader.GetAttribute("Number"))))
												LastFilterFileCategory.Items.Add(ItemNumber,ItemsByNumber[ItemNumber]);
											break;
									}
									break;
								case "Attributes":
									InFile = "Attributes";
									// Starting a section clears the category cursor, so that the
									// section's first Category element becomes its root.
									LastFilterFileCategory = null;
									FirstFilterFileCategory = null;
									break;
								case "Categories":
									InFile = "Categories";
									LastFilterFileCategory = null;
									FirstFilterFileCategory = null;
									break;
								case "FilterColumns":
									InFile = "FilterColumns";
									break;
								case "WatchFolders":
									InFile = "WatchFolders";
									break;
								case "OutlookFolders":
									InFile = "OutlookFolders";
									break;
								case "Category":
									// The first Category in a section builds the roots itself and
									// ignores its Name attribute. Null is pushed so that the
									// matching end tag pops a null parent.
									if(LastFilterFileCategory == null)
									{
										switch(InFile)
										{
											case "Attributes":
												Categories.Push(null);
												// Attributes builds two roots, Static and Temporary,
												// each with a node in both the standard and the
												// filter tree. Only Static becomes the open
												// category, so this section's children go under
												// Static.
												RootStandardCategory = LastFilterFileCategory = new Category("Static",null);
												RootStandardCategory.Node = StandardView.Nodes.Add("Static");
												RootStandardCategory.Node.Tag = RootStandardCategory;
												RootTemporaryCategory = new Category("Temporary",null);
												RootTemporaryCategory.Node = StandardView.Nodes.Add("Temporary");
												RootTemporaryCategory.Node.Tag = RootTemporaryCategory;
												RootStandardCategory.FilterNode = FilterStandardView.Nodes.Add("Static");
												RootStandardCategory.FilterNode.Tag = RootStandardCategory;
												RootTemporaryCategory.FilterNode = FilterStandardView.Nodes.Add("Temporary");
												RootTemporaryCategory.FilterNode.Tag = RootTemporaryCategory;
												RootStandardCategory.Columns = new Hashtable();
												RootTemporaryCategory.Columns = new Hashtable();
												break;
											// Categories builds a single root whose nodes go into
											// the user trees.
											case "Categories":
												Categories.Push(null);
												RootUserCategory = LastFilterFileCategory = new Category("Categories",null);
												RootUserCategory.Node = UserView.Nodes.Add("Categories");
												RootUserCategory.Node.Tag = RootUserCategory;
												RootUserCategory.FilterNode = FilterUserView.Nodes.Add("Categories");
												RootUserCategory.FilterNode.Tag = RootUserCategory;
												RootUserCategory.Columns = new Hashtable();
												break;
										}
									}
									else
									{
										// An empty Category has no end tag, so it is created as a
										// child of the open category without touching the stack or
										// the cursor.
										if(XMLReader.IsEmptyElement)
											new Category(XMLReader.GetAttribute("Name"),LastFilterFileCategory);
										else
										{
											// Descending saves the current parent on the stack,
											// makes the open category the parent and opens the new
											// one; the Category end tag reverses these three
											// steps.
											Categories.Push(FirstFilterFileCategory);
											FirstFilterFileCategory = LastFilterFileCategory;

											LastFilterFileCategory = 
												new Category(XMLReader.GetAttribute("Name"),FirstFilterFileCategory);
											// A Find Results category gets no node in the filter
											// tree, and the cleanup below relies on this by not
											// removing it there again.
											if(XMLReader.GetAttribute("Name") == "Find Results")
											{
												LastFilterFileCategory.FilterNode.Remove();
												LastFilterFileCategory.FilterNode = null;
											}
											// Clears whatever columns the new category starts
											// with, so that only the file's Column elements apply;
											// its end tag adds a default if none follow.
											LastFilterFileCategory.Columns.Clear();
										}
									}
									break;
								case "LocationX":
									// Layout values are stored raw here and applied after parsing.
									// Zero, which includes an absent element, later means keep the
									// current size or position.
									LocationX = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "LocationY":
									LocationY = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "SizeWidth":
									SizeWidth = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "SizeHeight":
									SizeHeight = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "OrganizeWidth":
									OrganizeGroupBoxSavedWidth = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "FilterWidth":
									FilterGroupBoxSavedWidth = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "StandardHeight":
									StandardViewSavedHeight = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "FilterStandardHeight":
									FilterStandardViewSavedHeight = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "ItemHeight":
									ItemViewSavedHeight = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "FilterItemHeight":
									FilterItemViewSavedHeight = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "CategorizeHelpNotesBoxWidth":
									CategorizeHelpNotesBoxSavedWidth = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "CategorizeHelpViewWidth":
									CategorizeHelpViewSavedWidth = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "FindHelpNotesBoxWidth":
									FindHelpNotesBoxSavedWidth = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "FindHelpViewWidth":
									FindHelpViewSavedWidth = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "WatchMyDocuments":
									// Only the value 1 turns on watching of My Documents.
									WatchMyDocuments = (XMLReader.GetAttribute("Value") == "1");
									break;
								case "Column":
									switch(InFile)
									{
										case "Attributes":
										case "Categories":
											// Columns attach to whichever category is open, and
											// after a child's end tag that is the parent again.
											LastFilterFileCategory.Columns.Add(
												int.Parse(XMLReader.GetAttribute("Number")),
												new ItemColumn(XMLReader.GetAttribute("Name"),int.Parse(XMLReader.GetAttribute("Width"))));
											break;
										case "FilterColumns":
											FilterColumns.Add(
												int.Parse(XMLReader.GetAttribute("Number")),
												new ItemColumn(XMLReader.GetAttribute("Name"),int.Parse(XMLReader.GetAttribute("Width"))));
											break;
									}
									break;
								case "Folder":
									switch(InFile)
									{
										case "WatchFolders":
											String name = XMLReader.GetAttribute("Name");
											// Each watched folder gets a list entry whose Tag
											// holds its watcher. The FileSystemWatcher constructor
											// throws for a folder that does not exist, which fails
											// the whole load.
											ListViewItem lvi = WatchFolders.Items.Add(name);
											FileSystemWatcher w = new FileSystemWatcher(name);
											lvi.Tag = w;
											// Only file-name changes are reported; Changed shares
											// the Created handler, and renames go to their own
											// handler.
											w.NotifyFilter = NotifyFilters.FileName;
											w.Created += new FileSystemEventHandler(F_Created);
											w.Renamed += new RenamedEventHandler(F_Renamed);
											w.Changed += new FileSystemEventHandler(F_Created);
											w.EnableRaisingEvents = true;
											w.IncludeSubdirectories = true;
											// The folder's existing contents are added right away.
											AddDirectory(name,null);
											break;
										case "OutlookFolders":
											String Path = XMLReader.GetAttribute("Name");
											OutlookFolders.Items.Add(Path);

											// LastFilterFileCategory is reused here as a scratch
											// variable, which works because this section lies
											// outside any category. RootTemporaryCategory comes
											// from the Attributes section, so that section must
											// appear earlier in the file.
											if((LastFilterFileCategory = RootTemporaryCategory.Goto("New to PDL")) == null)
											{
												LastFilterFileCategory = new Category("New to PDL",RootTemporaryCategory);
												LastFilterFileCategory.Notes = "New imported items";
											}
									
											// Each Folder element empties both import categories
											// again before its own import.
											LastFilterFileCategory.Items.Clear();

											if((LastFilterFileCategory = RootTemporaryCategory.Goto("Last Import")) == null)
											{
												LastFilterFileCategory = new Category("Last Import",RootTemporaryCategory);
												LastFilterFileCategory.Notes = "Latest imported items";
											}
									
											LastFilterFileCategory.Items.Clear();

											// Exceptions thrown by the Outlook import reach the
											// catch below and fail the whole load.
											ImportOutlookFolder(Path);
											break;
									}
									break;
								case "FilterSortColumn":
									FilterSortColumn = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "FilterSortDirection":
									FilterSortDirection = XMLReader.GetAttribute("Value");
									break;
								case "SortColumn":
									// Sort settings apply to the open category, so these elements
									// must sit inside a Category element.
									LastFilterFileCategory.SortColumn = int.Parse(XMLReader.GetAttribute("Value"));
									break;
								case "SortDirection":
									LastFilterFileCategory.SortDirection = XMLReader.GetAttribute("Value");
									break;
							}
							break;
						case XmlNodeType.EndElement:
							switch(XMLReader.Name)
							{
								case "PDL":
									break;
								case "Items":
									InFile = "";
									break;
								case "Attributes":
									InFile = "";
									break;
								case "Categories":
									InFile = "";
									break;
								case "FilterColumns":
									InFile = "";
									break;
								case "WatchFolders":
									InFile = "";
									break;
								case "OutlookFolders":
									InFile = "";
									break;
								case "Item":
									break;
								case "Category":
									// A category that ends without any Column gets a single Name
									// column 400 wide.
									if(LastFilterFileCategory.Columns.Count == 0)
										LastFilterFileCategory.Columns.Add(1,new ItemColumn("Name",400));
									// Steps back up to the parent; at a section root both values
									// become null, ready for the next section.
									LastFilterFileCategory = FirstFilterFileCategory;
									FirstFilterFileCategory = (Category)Categories.Pop();
									break;
							}
							break;
						case XmlNodeType.Text:
							switch(InFile)
							{
								case "Items":
									// ReadString returns the element's text as the current item's
									// notes. Text after a skipped duplicate is dropped because
									// FileItem is null.
									if(FileItem != null)
										FileItem.Notes = XMLReader.ReadString();
									break;
								case "Attributes":
								case "Categories":
									// In category sections, text becomes the notes of the open
									// category.
									LastFilterFileCategory.Notes = XMLReader.ReadString();
									break;
							}
							break;
					}
				}
				XMLReader.Close();
				XMLFile.Close();

				// Runs only for version 0.3.2 or lower. For example, 0.2.9 passes because its
				// minor part is not 3, 0.3.1 passes on its third part, and 0.3.5 or 1.0 skip it. A
				// missing Version attribute leaves VersionParts null, so this line throws and the
				// load returns false.
				if(VersionParts[0] == "0")
				{
					if(int.Parse(VersionParts[1]) <= 3)
					{
						if(VersionParts[1] != "3" || int.Parse(VersionParts[2]) <= 2)
						{

							// Categories with these names are dropped from directly under Static.
							// This loop removes any run of them at the head of the sibling list by
							// moving SubCategory forward.
							LastFilterFileCategory = RootStandardCategory.SubCategory;
							while(LastFilterFileCategory != null && (LastFilterFileCategory.Name == "Find Results" || 
								LastFilterFileCategory.Name == "Latest" ||
								LastFilterFileCategory.Name == "New" ||
								LastFilterFileCategory.Name == "Last Import" ||
								LastFilterFileCategory.Name == "New to PDL" ||
								LastFilterFileCategory.Name == "Uncategorized Items"))
							{
								RootStandardCategory.SubCategory = LastFilterFileCategory.SiblingCategory;
								StandardView.Nodes.Remove(LastFilterFileCategory.Node);
								if(LastFilterFileCategory.Name != "Find Results")
									FilterStandardView.Nodes.Remove(LastFilterFileCategory.FilterNode);
								LastFilterFileCategory = RootStandardCategory.SubCategory;
							}
							// The rest of the list is walked with FirstFilterFileCategory as the
							// previous sibling. A match is unlinked from that sibling, and the
							// cursor steps back to it so that the loop's advance lands on the
							// category after the removed one. The head loop above ensures the
							// previous sibling is never null here.
							FirstFilterFileCategory = null;
							for(;LastFilterFileCategory != null;LastFilterFileCategory = LastFilterFileCategory.SiblingCategory)
							{
								if(LastFilterFileCategory.Name == "Find Results" ||
									LastFilterFileCategory.Name == "Latest" ||
									LastFilterFileCategory.Name == "New" ||
									LastFilterFileCategory.Name == "Last Import" ||
									LastFilterFileCategory.Name == "New to PDL" ||
									LastFilterFileCategory.Name == "Uncategorized Items")
								{
									FirstFilterFileCategory.SiblingCategory = LastFilterFileCategory.SiblingCategory;
									StandardView.Nodes.Remove(LastFilterFileCategory.Node);
									// Find Results has no filter node because that node was
									// removed while reading.
									if(LastFilterFileCategory.Name != "Find Results")
										FilterStandardView.Nodes.Remove(LastFilterFileCategory.FilterNode);
									LastFilterFileCategory = FirstFilterFileCategory;
								}
								FirstFilterFileCategory = LastFilterFileCategory;
							}
						}
					}
				}

				// Tab page sizes are recorded before the saved window size is applied.
				OrganizeTabPageWidth = OrganizeTabPage.Width;
				FilterTabPageWidth = FilterTabPage.Width;
				// A saved position is used only when both coordinates are nonzero, so a window
				// saved at x = 0 keeps its default position.
				if(LocationX != 0 && LocationY != 0)
					DesktopLocation = new Point(LocationX,LocationY);
				// ClientSizeHeight and ClientSizeWidth keep the size from before the saved one is
				// applied.
				ClientSizeHeight = ClientSize.Height;
				ClientSizeWidth = ClientSize.Width;
				if(SizeWidth != 0 && SizeHeight != 0)
					ClientSize = new Size(SizeWidth,SizeHeight);

				// Each panel follows one pattern: a zero saved value takes the control's present
				// size, then the control and its current, old and saved values all get that
				// number.
				if(OrganizeGroupBoxSavedWidth == 0)
					OrganizeGroupBoxSavedWidth = OrganizeGroupBox.Width;
				OrganizeGroupBox.Width = OrganizeGroupBoxCurrentWidth = OrganizeGroupBoxOldWidth = OrganizeGroupBoxSavedWidth;

				if(FilterGroupBoxSavedWidth == 0)
					FilterGroupBoxSavedWidth = FilterGroupBox.Width;
				FilterGroupBox.Width = FilterGroupBoxCurrentWidth = FilterGroupBoxOldWidth = FilterGroupBoxSavedWidth;

				if(StandardViewSavedHeight == 0)
					StandardViewSavedHeight = StandardView.Height;
				StandardBox.Height = StandardViewCurrentHeight = StandardViewOldHeight = StandardViewSavedHeight;

				if(FilterStandardViewSavedHeight == 0)
					FilterStandardViewSavedHeight = FilterStandardView.Height;
				FilterStandardBox.Height = FilterStandardViewCurrentHeight = FilterStandardViewOldHeight = FilterStandardViewSavedHeight;

				if(ItemViewSavedHeight == 0)
					ItemViewSavedHeight = ItemView.Height;
				ItemView.Height = ItemViewCurrentHeight = ItemViewOldHeight = ItemViewSavedHeight;

				if(FilterItemViewSavedHeight == 0)
					FilterItemViewSavedHeight = FilterItemView.Height;
				FilterItemView.Height = FilterItemViewCurrentHeight = FilterItemViewOldHeight = FilterItemViewSavedHeight;

				if(CategorizeHelpNotesBoxSavedWidth == 0)
					CategorizeHelpNotesBoxSavedWidth = CategorizeHelpNotesBox.Width;
				CategorizeHelpNotesBox.Width = CategorizeHelpNotesBoxCurrentWidth = CategorizeHelpNotesBoxOldWidth = CategorizeHelpNotesBoxSavedWidth;

				if(CategorizeHelpViewSavedWidth == 0)
					CategorizeHelpViewSavedWidth = CategorizeHelpView.Width;
				CategorizeHelpView.Width = CategorizeHelpViewCurrentWidth = CategorizeHelpViewOldWidth = CategorizeHelpViewSavedWidth;

				if(FindHelpNotesBoxSavedWidth == 0)
					FindHelpNotesBoxSavedWidth = FindHelpNotesBox.Width;
				FindHelpNotesBox.Width = FindHelpNotesBoxCurrentWidth = FindHelpNotesBoxOldWidth = FindHelpNotesBoxSavedWidth;

				if(FindHelpViewSavedWidth == 0)
					FindHelpViewSavedWidth = FindHelpView.Width;
				FindHelpView.Width = FindHelpViewCurrentWidth = FindHelpViewOldWidth = FindHelpViewSavedWidth;


				// Both tabs take their old sizes from the Organize tab.
				FilterTabPageOldWidth = OrganizeTabPageOldWidth = OrganizeTabPage.Width;
				FilterTabPageOldHeight = OrganizeTabPageOldHeight = OrganizeTabPage.Height;

				// If a restored size has pushed a neighbouring panel to zero or less, the splitter
				// is reset to half the tab; for example, an Organize tab 800 wide gives the group
				// box 400. The Filter tab's panels are also halved against the Organize tab's
				// size.
				if(ItemBox.Width <= 0)
					OrganizeGroupBox.Width = OrganizeGroupBoxCurrentWidth = OrganizeTabPage.Width / 2;
				if(FilterItemBox.Width <= 0)
					FilterGroupBox.Width = FilterGroupBoxCurrentWidth = OrganizeTabPage.Width / 2;
				if(UserBox.Height <= 0)
					StandardBox.Height = StandardViewCurrentHeight = OrganizeTabPage.Height / 2;
				if(FilterUserBox.Height <= 0)
					FilterStandardBox.Height = FilterStandardViewCurrentHeight = OrganizeTabPage.Height / 2;
				if(CategorizeNotesThumbnailBox.Height <= 0)
					ItemView.Height = ItemViewCurrentHeight = OrganizeTabPage.Height / 2;
				if(FindNotesThumbnailBox.Height <= 0)
					FilterItemView.Height = FilterItemViewCurrentHeight = OrganizeTabPage.Height / 2;
				// The notes panes are halved against their containing boxes, and the help views
				// against the notes-box widths settled just above.
				if(ImageBox.Width <= 0)
					CategorizeHelpNotesBox.Width = CategorizeHelpNotesBoxCurrentWidth = 
						CategorizeNotesThumbnailBox.Width / 2;
				if(FilterImageBox.Width <= 0)
					FindHelpNotesBox.Width = FindHelpNotesBoxCurrentWidth = 
						FindNotesThumbnailBox.Width / 2;
				if(CategorizeNotesView.Width <= 0)
					CategorizeHelpView.Width = CategorizeHelpViewCurrentWidth = 
						CategorizeHelpNotesBoxCurrentWidth / 2;
				if(FindNotesView.Width <= 0)
					FindHelpView.Width = FindHelpViewCurrentWidth = 
						FindHelpNotesBoxCurrentWidth / 2;

				return true;
			}
			catch (Exception)
			{
				// On failure the reader and file are closed and Items and FilterColumns are
				// emptied. The trees, ID tables and the watch and Outlook lists keep whatever was
				// built before the error.
				XMLReader.Close();
				XMLFile.Close();
				Items.Clear();
				FilterColumns.Clear();
				return false;
			}
		}

		/// <summary>
		/// Mirrors one Outlook folder path as nested categories under an Outlook category in the
		/// user tree. It then passes each item and subfolder of the matching Outlook folder to
		/// AddOutlookItem with the deepest category. It needs RootUserCategory, so the Categories
		/// section must already have been read, and navigation always starts from the Personal
		/// Folders store.
		/// </summary>
		void ImportOutlookFolder(string Path)
		{
			// MAPI is the namespace name the Outlook object model uses for its stores.
			Outlook.NameSpace NS = Outlook.GetNamespace("MAPI");
			Outlook.MAPIFolder BaseFolder = NS.Folders["Personal Folders"];
			// Segments from index 3 on are folder names. A path shaped like \\Personal
			// Folders\Inbox\Work splits into two empty strings, the store name, Inbox and Work, so
			// the walk starts at Inbox; the store name in the path is not used.
			String[] PathParts = Path.Split('\\');
			RootUserCategory.Node.Expand();
			Category OutlookCategory;
			if((OutlookCategory = RootUserCategory.Goto("Outlook")) == null)
			{
				OutlookCategory = new Category("Outlook",RootUserCategory);
				OutlookCategory.Notes = "Outlook";
			}
			// Each step finds or creates the matching category under the previous one, expands the
			// parent node, and descends into the Outlook folder of the same name in step.
			for(int pf = 3; pf < PathParts.Length; pf++)
			{
				Category SubCat;
				if((SubCat = OutlookCategory.Goto(PathParts[pf])) == null)
				{
					SubCat = new Category(PathParts[pf],OutlookCategory);
					SubCat.Notes = PathParts[pf];
				}
				OutlookCategory.Node.Expand();
				OutlookCategory = SubCat;
				BaseFolder = BaseFolder.Folders[PathParts[pf]];
			}
			// Each COM object is released as soon as it has been handled, so enumeration does not
			// keep every wrapper alive until garbage collection.
			foreach (object MailItem in BaseFolder.Items) 
			{
				AddOutlookItem(BaseFolder, MailItem, OutlookCategory);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(MailItem); 
			}
			// Subfolders also go through AddOutlookItem, with the same folder and category as the
			// items.
			foreach (object FolderItem in BaseFolder.Folders)
			{
				AddOutlookItem(BaseFolder, FolderItem, OutlookCategory);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(FolderItem);
			}
		}
		#endregion
	}
}
