using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Net.Mail;
using Redemption;
using Microsoft.Win32;

namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set to one month after the moment the form is constructed, kept as a culture-formatted
		/// string.
		/// </summary>
		private string Expiration;
		private string Version;
		private bool Release;

		private System.Windows.Forms.TabControl TabControl;
		private System.Windows.Forms.TabPage OrganizeTabPage;
		private System.Windows.Forms.TabPage FilterTabPage;

    /// <summary>
    /// Root categories and the category and item collections are created empty in the constructor
    /// and filled from the XML files it reads.
    /// </summary>
    private Category RootStandardCategory;
    private Category RootTemporaryCategory;
    private Category RootUserCategory;
    private CategoryCollection StandardCategories;
    private CategoryCollection UserCategories;
    private ItemCollection Items;

    private Category SelectedCategory;
    private ItemCollection Uncategorized;
    private Category SelectedUserCategory;
		private Category SelectedStandardCategory;
		/// <summary>
		/// Starts as an empty string rather than null, as does FocusView.
		/// </summary>
		private string SelectedCategoryWindow;
		private string FocusView;
    private TreeNode SelectedNode;
    private Item SelectedItem;
    private ItemCollection SelectedItems;
    private ItemCollection RemoveItems;
		private ItemCollection FilterSelectedItems;
    private ItemCollection FilteredItems;
    private string SelectedNodeName;

    ContextMenu UserContextMenu;
    MenuItem UserDeleteMenuItem;
    MenuItem UserEditMenuItem;
    MenuItem UserCollapseMenuItem;
    MenuItem UserExpandMenuItem;
    MenuItem UserExpandAllMenuItem;

    /// <summary>
    /// The XML fields are shared with ReadStruct, which reads attributes at whatever element
    /// XMLReader is currently on, so the constructor must position the reader before each call.
    /// </summary>
    XmlTextWriter XMLWriter;
    FileStream XMLFile;
    XmlTextReader XMLReader;

    bool IgnoreChecks;

    ContextMenu ItemContextMenu;
    MenuItem ItemDeleteMenuItem;
    public System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    ContextMenu StandardContextMenu;
    MenuItem StandardCollapseMenuItem;
    MenuItem StandardExpandMenuItem;
    MenuItem StandardExpandAllMenuItem;
    MenuItem UserSelectMenuItem;
    MenuItem StandardSelectMenuItem;

    bool IgnoreSelectChange;
    MenuItem ItemActivateMenuItem;

    private System.Windows.Forms.GroupBox OrganizeGroupBox;
    private System.Windows.Forms.GroupBox ItemBox;
    private System.Windows.Forms.ListView ItemView;
    private System.Windows.Forms.Splitter OrganizeItemSplitter;
    private System.Windows.Forms.Splitter OrganizeTabSplitter;
    private System.Windows.Forms.GroupBox FilterGroupBox;
    private System.Windows.Forms.GroupBox FilterItemBox;
    private System.Windows.Forms.Splitter FilterItemSplitter;
    private System.Windows.Forms.ListView FilterItemView;
    private System.Windows.Forms.Splitter FilterTabSplitter;

    /// <summary>
    /// Filled only from the config file: the "Organize GroupBox Location X" key sets all three to
    /// one value. A later "Organize ItemList Box Width" key overwrites the old and current values
    /// again.
    /// </summary>
    private int OrganizeGroupBoxOldWidth;
    private int OrganizeGroupBoxCurrentWidth;
    private int OrganizeGroupBoxSavedWidth;

    private int FilterGroupBoxOldWidth;
    private int FilterGroupBoxCurrentWidth;
    private int FilterGroupBoxSavedWidth;

    /// <summary>
    /// Set together by the "Organize GroupBox Location Y" key. The "Size Width" and "Size Height"
    /// keys also write StandardViewCurrentHeight, so whichever of these keys comes last in the file
    /// wins.
    /// </summary>
    private int StandardViewOldHeight;
    private int StandardViewCurrentHeight;
    private int StandardViewSavedHeight;

    private int FilterStandardViewCurrentHeight;
    private int FilterStandardViewSavedHeight; 
    private int FilterStandardViewOldHeight;

    /// <summary>
    /// The "Size Width" and "Size Height" keys both write ItemViewOldHeight, so it ends up holding
    /// whichever of the two appears last.
    /// </summary>
    private int ItemViewOldHeight; 
    private int ItemViewCurrentHeight;
    private int ItemViewSavedHeight;

    private int FilterItemViewOldHeight; 
    private int FilterItemViewCurrentHeight;
    private int FilterItemViewSavedHeight;

    /// <summary>
    /// The "Width" config key for these boxes fills the plain width field and the old width. The
    /// "Height" key fills the saved and current widths.
    /// </summary>
    private int CategorizeHelpNotesBoxOldWidth;
    private int CategorizeHelpNotesBoxCurrentWidth;
    private int CategorizeHelpNotesBoxSavedWidth;

    private int CategorizeHelpViewOldWidth;
    private int CategorizeHelpViewCurrentWidth;
    private int CategorizeHelpViewSavedWidth;

    private int FindHelpNotesBoxOldWidth;
    private int FindHelpNotesBoxCurrentWidth;
    private int FindHelpNotesBoxSavedWidth;

    private int FindHelpViewOldWidth;
    private int FindHelpViewCurrentWidth;
    private int FindHelpViewSavedWidth;

    /// <summary>
    /// Derived from the group-box keys: width is the saved X plus 50 and height is the saved Y plus
    /// 28. For example, an X of 400 gives 450 and a Y of 200 gives 228.
    /// </summary>
    private int OrganizeTabPageOldHeight;
    private int OrganizeTabPageOldWidth;
    private int FilterTabPageOldHeight;
    private int FilterTabPageOldWidth;

		private int LocationX;
		private int LocationY;
		private int SizeWidth;
		private int SizeHeight;
		private bool IsEditing;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem FileMenu;
		private System.Windows.Forms.MenuItem SaveMenuItem;
		private System.Windows.Forms.MenuItem ExitMenuItem;
		private System.Windows.Forms.MenuItem QuitMenuItem;
		private bool SaveOnExit;
		/// <summary>
		/// Starts empty, with sorting on column 0 in the "Up" direction.
		/// </summary>
		private Hashtable FilterColumns;
		private int FilterSortColumn;
		private string FilterSortDirection;

		private System.Windows.Forms.MenuItem ColumnsMenuItem;
		private System.Windows.Forms.MenuItem StandardRefreshMenuItem;
		private Outlook.Application Outlook;
		private System.Windows.Forms.MenuItem ActionsMenu;
    private System.Windows.Forms.MenuItem HelpMenu;
    private System.Windows.Forms.MenuItem AboutMenuItem;
		private System.Windows.Forms.TreeView FilterStandardView;
    private System.Windows.Forms.GroupBox FilterUserBox;
    private System.Windows.Forms.TreeView FilterUserView;
    private System.Windows.Forms.TreeView StandardView;
    private System.Windows.Forms.GroupBox UserBox;
    private System.Windows.Forms.TreeView UserView;
    private System.Windows.Forms.GroupBox FilterStandardBox;
    private System.Windows.Forms.GroupBox StandardBox;
    private System.Windows.Forms.MenuItem UserAddSnippetMenuItem;
		private Category ClickedCategory;
		private Category EditCategory;
    private System.Windows.Forms.Button ClearCheckmarks;
    private System.Windows.Forms.Splitter OrganizeCategorySplitter;
    private System.Windows.Forms.Splitter FilterCategorySplitter;
		private Hashtable IDs;

		private ToolTip CategoryTip;
		private TreeNode StandardViewMouseNode;
		private TreeNode UserViewMouseNode;
    private System.Windows.Forms.MenuItem RemoveAttributesMenuItem;
    private System.Windows.Forms.MenuItem RemoveCategoriesMenuItem;
    private System.Windows.Forms.Button ImportFolderButton;
    private System.Windows.Forms.Button ImportOutlookFolderButton;
    private System.Windows.Forms.Button ImportFilesButton;
		/// <summary>
		/// The timer is created in the constructor, and TimerCount starts at 60.
		/// </summary>
		private System.Windows.Forms.Timer SaveTimer;
		private int TimerCount;
		private bool IgnoreSelection;
		private SafeContactItem SafeContactItem;
		private SafeMailItemClass SafeMailItem;
		private System.Windows.Forms.Label ModeLabel;
    private System.Windows.Forms.GroupBox CategorizeNotesThumbnailBox;
    private System.Windows.Forms.GroupBox FindNotesThumbnailBox;
    private System.Windows.Forms.GroupBox CategorizeHelpNotesBox;
    private System.Windows.Forms.TextBox CategorizeNotesView;
    private System.Windows.Forms.Splitter NotesSplitter;
    private System.Windows.Forms.TextBox CategorizeHelpView;
		private System.Windows.Forms.Splitter HelpNotesSplitter;
    private System.Windows.Forms.GroupBox FindHelpNotesBox;
    private System.Windows.Forms.Splitter FilterNotesSplitter;
    private System.Windows.Forms.TextBox FindHelpView;
    private System.Windows.Forms.Splitter FindHelpNotesSplitter;
    private System.Windows.Forms.TextBox FindNotesView;
    private System.Windows.Forms.PictureBox ImageBox;
    private System.Windows.Forms.PictureBox FilterImageBox;
    private System.Windows.Forms.MenuItem NewCategoryMenuItem;
    private System.Windows.Forms.MenuItem ImportMenu;
    private System.Windows.Forms.MenuItem ImportFileMenuItem;
    private System.Windows.Forms.MenuItem LoadInboxMenuItem;
    private System.Windows.Forms.MenuItem LoadOutboxMenuItem;
    private System.Windows.Forms.OpenFileDialog ImportFileDialog;
    private System.Windows.Forms.MenuItem ImportFolderMenuItem;
    private System.Windows.Forms.FolderBrowserDialog Dialog;
    private System.Windows.Forms.MenuItem ImportOutlookMenuItem;
    private System.Windows.Forms.MenuItem UserNewMenuItem;
		private bool IgnoreNotesChanges;
		private bool ShowSplash;
    private Splash SplashForm;
		private bool ItemViewStartDrag;
    private bool FilterItemViewStartDrag;
    private System.Windows.Forms.MenuItem SettingsMenu;
    private System.Windows.Forms.MenuItem AutoloadMenuItem;
    private bool WatchMyDocuments;
    private FileSystemWatcher DocumentWatcher;
    private System.Windows.Forms.TabPage WatchTabPage;
    private System.Windows.Forms.Label FileFoldersLabel;
    private System.Windows.Forms.Button RemoveWatchFolderButton;
    private System.Windows.Forms.Button AddWatchFolderButton;
    private System.Windows.Forms.ListView WatchFolders;
    private System.Windows.Forms.ListView OutlookFolders;
    private System.Windows.Forms.Button AddOutlookFolderButton;
    private System.Windows.Forms.Button RemoveOutlookFolderButton;
    private System.Windows.Forms.Label OutlookFoldersLabel;
    private System.Windows.Forms.Button ImportWatchedFoldersButton;
    /// <summary>
    /// These plain sizes come straight from the config keys of matching meaning. Any key missing
    /// from the file leaves its field at 0.
    /// </summary>
    private int ClientSizeHeight;
    private int ClientSizeWidth;
    private int OrganizeGroupBoxWidth;
    private int FilterGroupBoxWidth;
    private int StandardBoxHeight;
    private int FilterStandardBoxHeight;
    private int ItemViewHeight;
    private int FilterItemViewHeight;
    private int CategorizeHelpNotesBoxWidth;
    private int CategorizeHelpViewWidth;
    private int FindHelpNotesBoxWidth;
    private int FindHelpViewWidth;
    private int OrganizeTabPageWidth;
    private int FilterTabPageWidth;
    private MenuItem ResetWindowsMenuItem;
    private System.ComponentModel.Container components;
    /// <summary>
    /// Wraps ThumbnailCallback in the abort delegate that Image.GetThumbnailImage takes. It is
    /// built before InitializeComponent.
    /// </summary>
    private Image.GetThumbnailImageAbort myCallback;



		public Form1()
		{
			// For example, constructing the form on the 15th of a month gives the 15th of the next
			// month. AddMonths clamps the day to the target month's last day when it is shorter.
			DateTime ExpirationDate = DateTime.Now;
			ExpirationDate = ExpirationDate.AddMonths(1);
			Expiration = ExpirationDate.ToString();

			Version = "1.0.4";
			Release = false;

			StandardCategories = new CategoryCollection();
			UserCategories = new CategoryCollection();
			Items = new ItemCollection();

			SelectedCategory = null;
			Uncategorized = null;
			SelectedUserCategory = null;
			SelectedStandardCategory = null;
			SelectedCategoryWindow = "";
			FocusView = "";
			SelectedNode = null;
			SelectedItem = null;
      SelectedItems = new ItemCollection();
      RemoveItems = new ItemCollection();
			FilterSelectedItems = new ItemCollection();
      FilteredItems = new ItemCollection();

			IgnoreChecks = false;
			IgnoreSelectChange = false;

			LocationX = 0;
			LocationY = 0;
			SizeWidth = 0;
			SizeHeight = 0;
			IsEditing = false;
			SaveOnExit = true;

			FilterColumns = new System.Collections.Hashtable();
			FilterSortColumn = 0;
      FilterSortDirection = "Up";

			ClickedCategory = null;
			EditCategory = null;

			IDs = new System.Collections.Hashtable();

			CategoryTip = new System.Windows.Forms.ToolTip();
			StandardViewMouseNode = null;
			UserViewMouseNode = null;

      SaveTimer = new System.Windows.Forms.Timer();
			TimerCount = 60;
			IgnoreSelection = false;
			// Both Redemption wrappers are created on every start, even when nothing is imported.
			SafeContactItem = new Redemption.SafeContactItemClass();
			SafeMailItem = new Redemption.SafeMailItemClass();
			ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
			Dialog = new System.Windows.Forms.FolderBrowserDialog();
			
			IgnoreNotesChanges = false;
      ShowSplash = true;
      SplashForm = new Splash();
			ItemViewStartDrag = false;
      FilterItemViewStartDrag = false;
      WatchMyDocuments = true;
			components = null;

			myCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
			// Every field above is set before this call. The config parse below depends on it
			// having created OrganizeItemSplitter, FilterItemSplitter and AutoloadMenuItem.
			InitializeComponent();

			//Categorize Data
			//
			try
			{
        // The config path is relative to the working directory. A missing file, or a key that has
        // no value or a non-numeric value, throws into the empty catch. That stops the remaining
        // keys and skips all the layout code after the loop.
        StreamReader reader = new StreamReader("Personal_Data_Librarian.config");
				String text = reader.ReadToEnd();
				reader.Close();
				string[] Temp = text.Split('\u0001');
				
				foreach(string Text in Temp)
				{
					string[] NameValue = Text.Split('~');
					switch(NameValue[0])
					{
						case "Location X": LocationX = Int32.Parse(NameValue[1]); break;
						case "Location Y": LocationY = Int32.Parse(NameValue[1]); break;
            // Both size keys also reuse the window dimension as a pane height, so their order in
            // the file decides StandardViewCurrentHeight and ItemViewOldHeight.
            case "Size Width": SizeWidth = Int32.Parse(NameValue[1]); StandardViewCurrentHeight = SizeWidth; ItemViewOldHeight = SizeWidth; break;
            case "Size Height": SizeHeight = Int32.Parse(NameValue[1]); StandardViewCurrentHeight = SizeHeight; ItemViewOldHeight = SizeHeight; break;
            case "Organize GroupBox Location X": OrganizeGroupBoxSavedWidth = Int32.Parse(NameValue[1]); OrganizeGroupBoxOldWidth = OrganizeGroupBoxSavedWidth; OrganizeGroupBoxCurrentWidth = OrganizeGroupBoxSavedWidth; OrganizeTabPageOldWidth = OrganizeGroupBoxSavedWidth+50; break;
            // The splitter sits 9 pixels below the saved height. For example, a value of 200
            // places it at (0, 209).
            case "Organize GroupBox Location Y": StandardViewSavedHeight = Int32.Parse(NameValue[1]); StandardViewOldHeight = StandardViewSavedHeight; StandardViewCurrentHeight = StandardViewSavedHeight; OrganizeTabPageOldHeight = StandardViewSavedHeight + 28; OrganizeItemSplitter.Location = new Point(0, Int32.Parse(NameValue[1]) + 9); break;
                        case "Filter GroupBox Location X": FilterGroupBoxSavedWidth = Int32.Parse(NameValue[1]); FilterGroupBoxOldWidth = FilterGroupBoxSavedWidth; FilterGroupBoxCurrentWidth = FilterGroupBoxSavedWidth; FilterTabPageOldWidth = FilterGroupBoxSavedWidth + 50; break;
                        case "Filter GroupBox Location Y": FilterStandardViewSavedHeight = Int32.Parse(NameValue[1]); FilterStandardViewOldHeight = FilterStandardViewSavedHeight; FilterStandardViewCurrentHeight = FilterStandardViewSavedHeight; FilterTabPageOldHeight = FilterStandardViewSavedHeight + 28; FilterItemSplitter.Location = new Point(0, Int32.Parse(NameValue[1]) + 9); break;
                        case "Organize ItemList Box Width": OrganizeGroupBoxWidth = Int32.Parse(NameValue[1]); OrganizeGroupBoxCurrentWidth = OrganizeGroupBoxWidth; OrganizeGroupBoxOldWidth = OrganizeGroupBoxWidth; break;
                        case "Organize ItemList Box Height": ItemViewCurrentHeight = Int32.Parse(NameValue[1]); ItemViewSavedHeight = Int32.Parse(NameValue[1]); break;
                        case "Filter CheckList Box Width": FilterGroupBoxWidth = Int32.Parse(NameValue[1]); FilterGroupBoxCurrentWidth = FilterGroupBoxWidth; FilterGroupBoxOldWidth = FilterGroupBoxWidth; break;
                        case "Filter ItemList Box Height": FilterItemViewCurrentHeight = Int32.Parse(NameValue[1]); FilterItemViewSavedHeight = Int32.Parse(NameValue[1]); break;
                        case "Categorize Notes GroupBox Width": CategorizeHelpNotesBoxWidth = Int32.Parse(NameValue[1]); CategorizeHelpNotesBoxOldWidth = CategorizeHelpNotesBoxWidth;  break;
                        case "Categorize Notes GroupBox Height": CategorizeHelpNotesBoxSavedWidth = Int32.Parse(NameValue[1]); CategorizeHelpNotesBoxCurrentWidth = CategorizeHelpNotesBoxSavedWidth; break;
                        case "Find Notes GroupBox Width": FindHelpNotesBoxWidth = Int32.Parse(NameValue[1]); FindHelpNotesBoxOldWidth = FindHelpNotesBoxWidth;  break;
                        case "Find Notes GroupBox Height": FindHelpNotesBoxSavedWidth = Int32.Parse(NameValue[1]); FindHelpNotesBoxCurrentWidth = FindHelpNotesBoxSavedWidth; break;
                        case "Organize Tab Page Width": OrganizeTabPageWidth = Int32.Parse(NameValue[1]); break;
                        case "Filter Tab Page Width": FilterTabPageWidth = Int32.Parse(NameValue[1]); break;
                        // Boolean.Parse accepts "True" or "False" in any letter case. Any other
                        // text throws and ends the parse.
                        case "Autoload": AutoloadMenuItem.Checked = Boolean.Parse(NameValue[1]); break;
					}
				}

        // Fixed layout: the standard tree sits 8 pixels into a 160-wide box and is 144 wide. The
        // box is raised by 10 pixels.
        this.StandardView.Location = new System.Drawing.Point(8, this.StandardView.Location.Y);
        this.StandardBox.Location = new System.Drawing.Point(this.StandardBox.Location.X, this.StandardBox.Location.Y - 10);
        this.StandardView.Size = new System.Drawing.Size(144, this.StandardView.Size.Height);
        this.StandardBox.Size = new System.Drawing.Size(160, this.StandardBox.Size.Height);

        // The user tree and box are placed beside the standard ones, at x 170 and x 160. They take
        // their height and top from the standard controls so both panes line up.
        this.UserView.Location = new System.Drawing.Point(170, this.StandardView.Location.Y);
        this.UserView.Size = new System.Drawing.Size(144, this.StandardView.Size.Height);
        this.UserBox.Location = new System.Drawing.Point(160, this.StandardBox.Location.Y);
        this.UserBox.Size = new System.Drawing.Size(160, this.StandardBox.Size.Height);


        // The filter user box gets the same 160/144 layout. It is raised by 10 pixels and made 10
        // pixels taller, so its bottom edge stays put.
        this.FilterUserView.Location = new System.Drawing.Point(170, this.FilterUserView.Location.Y);
        this.FilterUserView.Size = new System.Drawing.Size(144, this.FilterUserView.Size.Height);
        this.FilterUserBox.Location = new System.Drawing.Point(160, this.FilterUserBox.Location.Y - 10);
        this.FilterUserBox.Size = new System.Drawing.Size(160, this.FilterUserBox.Size.Height + 10);

        this.OrganizeGroupBox.Size = new System.Drawing.Size(OrganizeGroupBoxSavedWidth, this.OrganizeGroupBox.Size.Height);
        this.OrganizeTabPage.Size = new System.Drawing.Size(OrganizeTabPageWidth, this.OrganizeTabPage.Size.Height);

        // The filter group box takes its width from FilterItemBox, not from a saved config value.
        this.FilterGroupBox.Size = new System.Drawing.Size(FilterItemBox.Size.Width, this.FilterGroupBox.Size.Height);
        this.FilterTabPage.Size = new System.Drawing.Size(FilterTabPageWidth, this.FilterTabPage.Size.Height);
        // The window size comes from the parsed Size Width and Size Height keys. The item list is
        // then made as wide as the saved organize group box.
        this.Size = new System.Drawing.Size(SizeWidth, SizeHeight);
        this.ItemView.Size = new System.Drawing.Size(OrganizeGroupBoxSavedWidth, ItemView.Size.Height);
        this.ItemView.Update();
      }
			catch
			{
			}
			
			// The watcher only reports file name events, including those in subfolders. Changed
			// and Created share the F_Created handler. Events stay off until the item file has
			// loaded.
			DocumentWatcher = new FileSystemWatcher(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
			DocumentWatcher.NotifyFilter = NotifyFilters.FileName;
			DocumentWatcher.Created += new FileSystemEventHandler(F_Created);
			DocumentWatcher.Renamed += new RenamedEventHandler(F_Renamed);
			DocumentWatcher.Changed += new FileSystemEventHandler(F_Created);
			DocumentWatcher.IncludeSubdirectories = true;

			//Get XML saved Data
			//
			String Path = Personal_Data_Librarian.Properties.Resources.CategoryFile;
      // Done set to true means skip loading. A missing category file is not an error, so it
      // bypasses the rename logic in the catch.
      bool Done = false;

      if (!File.Exists(Path))
        Done = true;

			if(!Done)
			try
			{
				// Each Category element's attributes are copied onto the same RootUserCategory
				// object. Where several elements carry the same field, the last one read wins.
				XMLFile = new System.IO.FileStream(Path, FileMode.Open); 
				XMLReader = new System.Xml.XmlTextReader(XMLFile);

				while(XMLReader.Read())
				{
					if(XMLReader.NodeType == XmlNodeType.Element && XMLReader.Name == "Category")
					{
						ReadStruct(RootUserCategory);
					}
				}
				XMLReader.Close();
				XMLFile.Close();
			}
			catch
			{
				// On any read or parse error, both streams are closed first, because the file must
				// be released before File.Move can rename it.
				if(XMLReader != null) XMLReader.Close();
				if(XMLFile != null) XMLFile.Close();

				// Moves the unreadable category file to the first free name made by appending a
				// counter. For example, if CategoryFile plus "0" exists and plus "1" does not, the
				// file becomes CategoryFile plus "1". The loop ends at once if the file is already
				// gone.
				int Count = 0;
				while(true)
				{
					if(!File.Exists(Personal_Data_Librarian.Properties.Resources.CategoryFile)) break;

					Path = Personal_Data_Librarian.Properties.Resources.CategoryFile + Count;
					if(!File.Exists(Path))
					{
						File.Move(Personal_Data_Librarian.Properties.Resources.CategoryFile, Path);
						break;
					}
					
					Count++;
				}
				Done = true;
				Path = Personal_Data_Librarian.Properties.Resources.CategoryFile + Count;
			}

			Done = false;
			Path = Personal_Data_Librarian.Properties.Resources.ItemFile;

			try
			{
        if (!File.Exists (Path))
          Done = true;

				if(!Done)
				{
          // Each Item element gets a new Item, filled by ReadStruct and added to Items.
          XMLFile = new System.IO.FileStream(Path, FileMode.Open); 
					XMLReader = new System.Xml.XmlTextReader(XMLFile);

					while(XMLReader.Read())
					{
						if(XMLReader.NodeType == XmlNodeType.Element && XMLReader.Name == "Item")
						{
							Item item = new Item();
							ReadStruct(item);
							Items.Add(item);
						}
					}
					XMLReader.Close();
					XMLFile.Close();

					// Prunes items whose file is gone. A path is kept if it exists as written or
					// relative to the startup folder. Paths starting with \\ are kept without a
					// check.
					foreach(Item item in Items.Values)
					{
						if(!item.Path.StartsWith(@"\\"))
						{
							if(!File.Exists(item.Path))
								if(!File.Exists(Application.StartupPath + @"/" + item.Path))
								{
									item.Active = false;
									Items.Remove(item);
								}
						}
					}

					//
					//Import Outlook Inbox and Outbox
					//

          LoadInboxMenuItem_Click(this, null);
          LoadOutboxMenuItem_Click(this, null);
          ImportWatchedFolders(false);

					// Creates an Outlook application if the imports did not, logs off its session,
					// and drops the reference.
					if(Outlook == null) Outlook = new Outlook.Application();
					Outlook.Session.Logoff();

          Outlook = null;
				}

        // The watcher is enabled only when the item file existed. Reaching this point also means
        // every step above succeeded.
        if (WatchMyDocuments && !Done)
        {
          DocumentWatcher.Path = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
          DocumentWatcher.EnableRaisingEvents = true;
        }
			}
			catch
			{
				// Only closes the streams. Items read before the error stay in the collection, and
				// the item file is not renamed.
				if(XMLReader != null) XMLReader.Close();
				if(XMLFile != null) XMLFile.Close();
			}

			Done = false;

			try
			{
        // Both files are read from the working directory. If the help file is missing, the notes
        // file is not read either, and both boxes keep whatever InitializeComponent gave them.
        StreamReader reader = new StreamReader("Personal_Data_Librarian.rtf");
        CategorizeHelpView.Text = reader.ReadToEnd();
				reader.Close();

        reader = new StreamReader("Personal_Data_Librarian.notes");
        CategorizeNotesView.Text = reader.ReadToEnd();
        reader.Close();
			}
			catch
			{
			}

			// The trees are expanded last so they show whatever categories were loaded above.
			StandardView.ExpandAll();
			UserView.ExpandAll();

			FilterStandardView.ExpandAll();
			FilterUserView.ExpandAll();
		}

		/// <summary>
		/// Copies the attributes of the element at XMLReader into the fields of the same name.
		/// </summary>
		private void ReadStruct(object Target)
		{
			// Only public fields are matched, because GetField(string) finds public fields only.
			// Attributes with no matching field are skipped. A value that Convert.ChangeType
			// cannot turn into the field's type throws back to the caller's catch.
			while(XMLReader.MoveToNextAttribute())
			{
				// For example, if the target declares a public bool field named Active, the
				// attribute Active="True" converts to true.
				System.Reflection.FieldInfo Field = Target.GetType().GetField(XMLReader.Name);
				if(Field != null)
					Field.SetValue(Target, Convert.ChangeType(XMLReader.Value, Field.FieldType));
			}
			// Returns the reader from the last attribute to the element itself, so the caller's
			// next Read continues past this element as expected.
			XMLReader.MoveToElement();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from the finalizer.
			// The base form is always disposed.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
