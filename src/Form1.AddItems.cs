/*
 * Imports files, folders, Outlook messages, contacts and folders, and dropped URLs into the
 * librarian's item store, and files each one into categories. Each importer looks the item up in
 * IDs by type and ID. It creates the item and registers it in Items and IDs only when absent. It
 * then files the item by attribute under RootStandardCategory through the SetStandard helpers,
 * which find or create each category level by name. New items also go to the temporary "New to
 * PDL" category and every imported item goes to "Last Import"; ItemView_DragDrop empties both
 * before handling a drop, so afterwards they describe only that drop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Redemption;

namespace Personal_Data_Librarian
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region Helper Functions
		/// <summary>
		/// Pads a number to two characters with a leading space, so 7 becomes " 7" while 12 stays
		/// "12"; month and day category names are built with it and must match exactly when looked
		/// up again.
		/// </summary>
		private string TwoCharacters( int I )
		{
			string SI = I.ToString();

			if ( SI.Length == 1 )
				return " " + SI;
			else
				return SI;
		}

		/// <summary>
		/// Shows the copy effect and a hint only for file drops, the "RenPrivateSourceFolder"
		/// format and URL drops; any other data gets no drop effect.
		/// </summary>
		private void ItemView_DragEnter(object Sender, System.Windows.Forms.DragEventArgs E)
		{
			if ( E.Data.GetDataPresent(DataFormats.FileDrop) || E.Data.GetDataPresent("RenPrivateSourceFolder") || E.Data.GetDataPresent("UniformResourceLocator") )
			{
				E.Effect = DragDropEffects.Copy;
				CategorizeHelpView.Lines = "55: Drop the items in this pane to import them without categorizing them.\n\nDrop them on a category to add them to that category.".Split("\n".ToCharArray());
			}
			else
				E.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Files an item two levels below RootStandardCategory: the Name category, then its Value
		/// child, creating either one with the given note when Goto finds none. For Name
		/// "Extension" and Value ".txt" the item ends up in Extension/.txt, and an item already in
		/// that category is not added twice.
		/// </summary>
		private void SetStandardCategoryText( Item ThisItem, string Name, string Note, string Value, string ValueNote )
		{
			Category C = RootStandardCategory.Goto(Name), C0;

			if ( C == null )
			{
				C = new Category(Name,RootStandardCategory);
				C.Notes = Note;
			}

			if ( (C0 = C.Goto(Value)) == null )
			{
				C = new Category(Value,C);
				C.Notes = ValueNote;
			}
			else
				C = C0;

			if ( !C.Items.ContainsKey(ThisItem.Number) )
				C.AddItem(ThisItem);
		}

		/// <summary>
		/// Like SetStandardCategoryText, but with a letter level between Name and Value, keyed by
		/// the value's first character in upper case; "zeta" is filed under From/Z/zeta. An empty
		/// value gets a letter category "" noted "Empty string", with a value child also named "".
		/// Value must not be null, since its Length is read.
		/// </summary>
		private void SetStandardLetterCategoryText( Item ThisItem, string Name, string Note, string Value, string ValueNote )
		{
			Category C = RootStandardCategory.Goto(Name), C0;

			if ( C == null )
			{
				C = new Category(Name,RootStandardCategory);
				C.Notes = Note;
			}

			string L;

			if ( Value.Length == 0 )
				L = "";
			else
				L = Value.Substring(0,1).ToUpper();

			if ( (C0 = C.Goto(L)) == null )
			{
				C = new Category(L,C);

				if ( Value.Length == 0 )
					C.Notes = "Empty string";
				else
					C.Notes = "Starting with " + L;
			}
			else
				C = C0;

			if ( (C0 = C.Goto(Value)) == null )
			{
				C = new Category(Value,C);
				C.Notes = ValueNote;
			}
			else
				C = C0;

			if ( !C.Items.ContainsKey(ThisItem.Number) )
				C.AddItem(ThisItem);
		}

		/// <summary>
		/// Creates the Name category if needed but never creates the letter or value level. The
		/// item is added only when both already exist; otherwise the method returns without
		/// changes.
		/// </summary>
		private void SetStandardLetterCategoryTextIfFound( Item ThisItem, string Name, string Note, string Value, string ValueNote )
		{
			Category C = RootStandardCategory.Goto(Name), C0;

			if ( C == null )
			{
				C = new Category(Name,RootStandardCategory);
				C.Notes = Note;
			}

			string L;

			if ( Value.Length == 0 )
				L = "";
			else
				L = Value.Substring(0,1).ToUpper();

			if ( (C0 = C.Goto(L)) == null )
				return;
			else
				C = C0;

			if ( (C0 = C.Goto(Value)) == null )
				return;
			else
				C = C0;

			if ( !C.Items.ContainsKey(ThisItem.Number) )
				C.AddItem(ThisItem);
		}

		/// <summary>
		/// Files an item into one of seven fixed size buckets under Name, chosen by the first upper
		/// bound it does not exceed: 5,000 lands in "   1,001-10,000" and 1,000,001 lands in "More
		/// than 1,000,000". The padded labels are looked up by exact text, so a changed label
		/// creates a new bucket beside the old one.
		/// </summary>
		private void SetStandardCategoryLength( Item ThisItem, string Name, long Length, bool Found )
		{
			Category C = RootStandardCategory.Goto(Name), C0;

			if ( C == null )
			{
				C = new Category(Name,RootStandardCategory);
				C.Notes = "The length of the item";
			}

			// When Found is set, the item is first taken out of every direct bucket. A size that
			// changed since the last import then leaves only the new bucket holding it.
			if ( Found )
			{
				C0 = C.SubCategory;
				for ( ; C0 != null; C0 = C0.SiblingCategory )
					if ( C0.Items.ContainsKey(ThisItem.Number) )
						C0.Items.Remove(ThisItem.Number);
			}

			if ( Length <= 10 )
			{
				if ( (C0 = C.Goto("      0-10")) == null )
				{
					C = new Category("      0-10",C);
					C.Notes = "0 to 10";
				}
				else
					C = C0;
			}
			else if ( Length <= 100 )
			{
				if ( (C0 = C.Goto("     11-100")) == null )
				{
					C = new Category("     11-100",C);
					C.Notes = "11 to 100";
				}
				else
					C = C0;
			}
			else if ( Length <= 1000 )
			{
				if ( (C0 = C.Goto("    101-1,000")) == null )
				{
					C = new Category("    101-1,000",C);
					C.Notes = "101 to 1,000";
				}
				else
					C = C0;
			}
			else if ( Length <= 10000 )
			{
				if ( (C0 = C.Goto("   1,001-10,000")) == null )
				{
					C = new Category("   1,001-10,000",C);
					C.Notes = "1,001 to 10,000";
				}
				else
					C = C0;
			}
			else if ( Length <= 100000 )
			{
				if ( (C0 = C.Goto("  10,001-100,000")) == null )
				{
					C = new Category("  10,001-100,000",C);
					C.Notes = "10,001 to 100,000";
				}
				else
					C = C0;
			}
			else if ( Length <= 1000000 )
			{
				if ( (C0 = C.Goto(" 100,001-1,000,000")) == null )
				{
					C = new Category(" 100,001-1,000,000",C);
					C.Notes = "100,001 to 1,000,000";
				}
				else
					C = C0;
			}
			else
			{
				if ( (C0 = C.Goto("More than 1,000,000")) == null )
				{
					C = new Category("More than 1,000,000", C);
					C.Notes = "More than 1,000,000";
				}
				else
					C = C0;
			}

			if ( !C.Items.ContainsKey(ThisItem.Number) )
				C.AddItem(ThisItem);
		}

		/// <summary>
		/// Files an item under Name by year, then month, then day, adding it at each of the three
		/// levels so it appears when browsing any of them. Month and day names come from
		/// TwoCharacters, so month 3 is " 3".
		/// </summary>
		private void SetStandardCategoryTime( Item ThisItem, string Name, string Note, DateTime When, bool Found )
		{
			Category C = RootStandardCategory.Goto(Name), C0;

			if ( C == null )
			{
				C = new Category(Name,RootStandardCategory);
				C.Notes = Note;
			}

			// When Found is set, the item's key is removed from every year category and the deeper
			// levels are handed to RemoveCategoryItems, before the given date places it again.
			if ( Found )
			{
				C0 = C.SubCategory;
				for ( ; C0 != null; C0 = C0.SiblingCategory )
				{
					if ( C0.Items.ContainsKey(ThisItem.Number) )
						C0.Items.Remove(ThisItem.Number);
					RemoveCategoryItems(C0.SubCategory,ThisItem);
				}
			}

			if ( (C0 = C.Goto(When.Year.ToString())) == null )
			{
				C = new Category(When.Year.ToString(),C);
				C.Notes = "The year";
			}
			else
				C = C0;

			if ( !C.Items.ContainsKey(ThisItem.Number) )
				C.AddItem(ThisItem);


			if ( (C0 = C.Goto(TwoCharacters(When.Month))) == null )
			{
				C = new Category(TwoCharacters(When.Month),C);
				C.Notes = "The month";
			}
			else
				C = C0;

			if ( !C.Items.ContainsKey(ThisItem.Number) )
				C.AddItem(ThisItem);

			if ( (C0 = C.Goto(TwoCharacters(When.Day))) == null )
			{
				C = new Category(TwoCharacters(When.Day),C);
				C.Notes = "The day of the month";
			}
			else
				C = C0;

			if ( !C.Items.ContainsKey(ThisItem.Number) )
				C.AddItem(ThisItem);
		}
		#endregion

		#region File handling
		/// <summary>
		/// Matches AutoAddFile's parameters and return type, so a file import can be invoked
		/// through a delegate.
		/// </summary>
		private delegate void AddFileDelegate( string Name, Category C );

		/// <summary>
		/// Imports one file or folder through AddFile, discarding whether it was new, and then
		/// constructs a CategorizeFile.
		/// </summary>
		private void AutoAddFile( string Name, Category C )
		{
			AddFile(Name,C);

			new CategorizeFile();
		}

		/// <summary>
		/// Imports a file, or a folder recursively, and returns true only when a new file item was
		/// created; folders and already known files return false. Files are keyed by their
		/// lower-cased full path under IDs["File"], so paths that differ only in case map to one
		/// item.
		/// </summary>
		private bool AddFile( string Name, Category C )
		{
			bool Changed = false;

			FileInfo FI = new FileInfo(Name);

			if ( (File.GetAttributes(Name) & FileAttributes.Directory) != 0 )
			{
				// With a target category, the folder becomes a subcategory named after the last
				// backslash-separated part of the path, and its contents are filed there. Without
				// one, the contents are imported uncategorized.
				if ( C != null )
				{
					string[] SL = Name.Split("\\".ToCharArray());
					string DirectoryName = SL[SL.Length-1];
					Category C0 = C.Goto(DirectoryName);

					if ( C0 == null )
					{
						C0 = new Category(DirectoryName,C);
						C0.Notes = DirectoryName;
					}

					// The parent's tree node is expanded before C moves down to the new or
					// existing subcategory.
					C.Node.Expand();
					C = C0;
				}

				AddDirectory(Name,C);
			}
			else
			{
				Item T = null;

				// Either lookup failing means the file is new: it is registered in Items by number
				// and in IDs by type and ID, so later imports of the same path find it.
				if ( !IDs.ContainsKey("File") || !((Hashtable)IDs["File"]).ContainsKey(Name.ToLower()) )
				{
					Changed = true;

					T = new Item("File",Name.ToLower());
					T.Name = FI.Name;
					Items.Add(T.Number,T);

					if ( !IDs.ContainsKey(T.Type) )
						IDs.Add(T.Type,new Hashtable());

					((Hashtable)IDs[T.Type]).Add(T.ID,T);

					Category CC;

					if ( (CC = RootTemporaryCategory.Goto("New to PDL")) == null )
					{
						CC = new Category("New to PDL",RootTemporaryCategory);
						CC.Notes = "New imported items";
					}

					if ( !CC.Items.ContainsKey(T.Number) )
						CC.AddItem(T);
				}
				else
					T = (Item)((Hashtable)IDs["File"])[Name.ToLower()];

				// File attributes are refreshed on every import, new or not, so a re-import
				// records the current size and times.
				T.Path = FI.DirectoryName;
				T.Extension = FI.Extension;
				T.Length = FI.Length;
				T.CreationTime = FI.CreationTime;
				T.LastAccessTime = FI.LastAccessTime;
				T.LastWriteTime = FI.LastWriteTime;

				if ( C != null && !C.Items.ContainsKey(T.Number) )
					C.Items.Add(T.Number,T);

				SetStandardCategoryText(T,"Type","The item type","File","A file");

				// Found is !Changed: for a file seen before, its old length and date placements
				// are cleared before the current values are filed.
				SetStandardCategoryLength(T,"Length",FI.Length,!Changed);
				SetStandardCategoryText(T,"Path","The path of the item",FI.DirectoryName,FI.DirectoryName);
				SetStandardCategoryText(T,"Extension","The extension of the item",FI.Extension.ToLower(),FI.Extension.ToLower());

				SetStandardCategoryTime(T,"Creation","The date the item was created",FI.CreationTime,!Changed);
				SetStandardCategoryTime(T,"Access","The date the item was last accessed",FI.LastAccessTime,!Changed);
				SetStandardCategoryTime(T,"Modified","The date the item was last modified",FI.LastWriteTime,!Changed);
				// Organized files the item under the current date on each import.
				SetStandardCategoryTime(T,"Organized","The date the item was last entered into Personal Data Librarian",DateTime.Now,!Changed);

				Category CCC;

				if ( (CCC = RootTemporaryCategory.Goto("Last Import")) == null )
				{
					CCC = new Category("Last Import",RootTemporaryCategory);
					CCC.Notes = "Latest imported items";
				}

				if ( !CCC.Items.ContainsKey(T.Number) )
					CCC.AddItem(T);
			}

			return Changed;
		}

		/// <summary>
		/// Imports every entry of a folder through AddFile, which calls back here for subfolders.
		/// Entries whose text after the last dot is exactly "tmp", and names starting with "~$",
		/// are skipped. The test is case-sensitive, so ".TMP" is imported.
		/// </summary>
		public void AddDirectory( string Name, Category C )
		{
			try
			{
				int I;
				string[] FS = Directory.GetFileSystemEntries(Name);

				for ( I = 0; I < FS.Length; ++I )
				{
					string[] SL = FS[I].Split(".".ToCharArray());
					string[] SL2 = FS[I].Split("\\".ToCharArray());

					if ( SL[SL.Length-1] != "tmp" )
						if ( SL2[SL2.Length-1].Length < 2 || SL2[SL2.Length-1].Substring(0,2) != "~$" )
							try
							{
								// A failure on one entry is swallowed so the rest of the folder is
								// still imported; the outer catch covers a folder that cannot be
								// listed, which then adds nothing.
								AddFile(FS[I],C);
							}
							catch ( Exception )
							{
							}
				}
			}
			catch ( Exception )
			{
			}
		}
		#endregion

		#region Column handling
		/// <summary>
		/// Copies header text and width from the ListView back into the category's ItemColumn
		/// entries. Column keys start at 1 while ListView columns start at 0, and the loop stops at
		/// the first missing key. The view needs at least as many columns as the category has
		/// consecutive keys.
		/// </summary>
		private void GetColumns( ListView L, Category C )
		{
			int I;

			for ( I = 1; C.Columns.ContainsKey(I); ++I )
			{
				ColumnHeader CH = L.Columns[I-1];

				((ItemColumn)C.Columns[I]).Name = CH.Text;
				((ItemColumn)C.Columns[I]).Width = CH.Width;
			}
		}

		/// <summary>
		/// Rebuilds the ListView's headers from the category's columns 1, 2, 3 and so on, stopping
		/// at the first missing key, so a gap hides every later column.
		/// </summary>
		private void SetColumns( ListView L, Category C )
		{
			L.Columns.Clear();

			int I;

			for ( I = 1; C.Columns.ContainsKey(I); ++I )
			{
				ColumnHeader CH = new ColumnHeader();

				CH.Text = ((ItemColumn)C.Columns[I]).Name;
				CH.Width = ((ItemColumn)C.Columns[I]).Width;

				L.Columns.Add(CH);
			}
		}
		#endregion

		#region Outlook handling and drag and drop
		/// <summary>
		/// Imports one Outlook object: a mail item or contact becomes an item, and a folder is
		/// walked recursively through its items and subfolders. Mail and contacts are keyed by
		/// EntryID under their type, and only new ones are categorized by attribute; known ones are
		/// just added to Last Import and to C.
		/// </summary>
		private void AddOutlookItem
		( 
			Outlook.MAPIFolder CurrentFolder,
			object Item, 
			Category C
		)
		{
			if ( Item is Outlook.MailItem )
			{
				bool Changed = false;
				Outlook.MailItem M = (Outlook.MailItem)Item;
				Item T = null;
				string Id = ((Outlook._MailItem)M).EntryID;
				string StoreId = CurrentFolder.StoreID;
				string Folder = CurrentFolder.Name;

				if ( !IDs.ContainsKey("Outlook email") || !((Hashtable)IDs["Outlook email"]).ContainsKey(Id) )
				{
					// SafeMailItem is a shared wrapper: it must point at this message before its
					// sender, To and recipients are read, and each new message overwrites it.
					SafeMailItem.Item = M;
					Changed = true;
					T = new Item("Outlook email",Id);
					T.StoreID = StoreId;
					T.From = SafeMailItem.SenderName;

					// A null sender or To becomes an empty string because the letter categorizing
					// reads Value.Length.
					if ( T.From == null )
						T.From = "";

					T.To = SafeMailItem.To;

					if ( T.To == null )
						T.To = "";

					T.Subject = ((Outlook._MailItem)M).Subject;
					T.Name = ((Outlook._MailItem)M).Subject;

					if ( T.Name == null )
						T.Name = "";

					T.Path = Folder;
					T.Received = ((Outlook._MailItem)M).ReceivedTime;
					T.Sent = ((Outlook._MailItem)M).SentOn;

					// Reading Categories can throw; the failure is ignored and the item is
					// imported without them.
					try
					{
						T.Categories = ((Outlook._MailItem)M).Categories;
					}
					catch ( Exception )
					{
					}

					Items.Add(T.Number,T);

					if ( !IDs.ContainsKey(T.Type) )
						IDs.Add(T.Type,new Hashtable());

					((Hashtable)IDs[T.Type]).Add(T.ID,T);

					if ( C != null && !C.Items.ContainsKey(T.Number) )
						C.Items.Add(T.Number,T);

					SetStandardLetterCategoryText(T,"From","From",T.From,T.From);
					SetStandardLetterCategoryText(T,"To","To",T.To,T.To);

					// Every recipient with a name is also filed under To. The message therefore
					// reaches To/letter/name for each recipient as well as for the whole To
					// string.
					ISafeRecipients SRs = SafeMailItem.Recipients;
					foreach ( SafeRecipient R in SRs )
						if ( R.Name != null )
							SetStandardLetterCategoryText(T,"To","To",R.Name,R.Name);

					SetStandardCategoryText(T,"Type","The item type","Outlook email","An Outlook email message");
					SetStandardCategoryText(T,"Path","The item path",Folder,Folder);
					SetStandardCategoryTime(T,"Received","The date the message was received",T.Received,Changed);
					SetStandardCategoryTime(T,"Sent","The date the message was sent",T.Sent,Changed);
					SetStandardCategoryTime(T,"Organized","The date the item was last entered into Personal Data Librarian",DateTime.Now,Changed);

					// The comma-separated list is split and each part trimmed, so "Work, Home"
					// files the item under Categories/Work and Categories/Home.
					if ( T.Categories != null )
					{
						string[] SS = T.Categories.Split(",".ToCharArray());
						int N;

						for ( N = 0; N < SS.Length; ++N )
							SetStandardCategoryText(T,"Categories","The categories of the Outlook item",SS[N].TrimStart().TrimEnd(),SS[N].TrimStart().TrimEnd());
					}

					Category CC;

					if ( (CC = RootTemporaryCategory.Goto("New to PDL")) == null )
					{
						CC = new Category("New to PDL",RootTemporaryCategory);
						CC.Notes = "New imported items";
					}

					if ( !CC.Items.ContainsKey(T.Number) )
						CC.AddItem(T);
				}
				else
					T = (Item)((Hashtable)IDs["Outlook email"])[Id];

				Category CCC;

				if ( (CCC = RootTemporaryCategory.Goto("Last Import")) == null )
				{
					CCC = new Category("Last Import",RootTemporaryCategory);
					CCC.Notes = "Latest imported items";
				}

				if ( !CCC.Items.ContainsKey(T.Number) )
					CCC.AddItem(T);

				if ( C != null && !C.Items.ContainsKey(T.Number) )
					C.AddItem(T);

				// Releases the COM reference to the message once its data has been copied.
				System.Runtime.InteropServices.Marshal.ReleaseComObject(M);
			}
			else if ( Item is Outlook.ContactItem )
			{
				bool Changed = false;
				Outlook.ContactItem M = (Outlook.ContactItem)Item;
				Item T = null;
				string Id = ((Outlook._ContactItem)M).EntryID;
				string StoreId = CurrentFolder.StoreID;

				if ( !IDs.ContainsKey("Outlook contact") || !((Hashtable)IDs["Outlook contact"]).ContainsKey(Id) )
				{
					Changed = true;
					T = new Item("Outlook contact",Id);
					// SafeContactItem must point at this contact before Email1Address is read
					// through it.
					SafeContactItem.Item = M;
					T.StoreID = StoreId;

					T.Name = ((Outlook._ContactItem)M).FullName;
					T.Email = SafeContactItem.Email1Address;
					T.FirstName = ((Outlook._ContactItem)M).FirstName;
					T.LastName = ((Outlook._ContactItem)M).LastName;
					T.Company = ((Outlook._ContactItem)M).CompanyName;

					try
					{
						T.Categories = ((Outlook._ContactItem)M).Categories;
					}
					catch ( Exception )
					{
					}

					Items.Add(T.Number,T);

					if ( !IDs.ContainsKey(T.Type) )
						IDs.Add(T.Type,new Hashtable());

					((Hashtable)IDs[T.Type]).Add(T.ID,T);

					SetStandardCategoryText(T,"Type","The item type","Outlook contact","An Outlook contact");

					// First name, last name and company are filed only when they are not null.
					if ( T.FirstName != null )
						SetStandardCategoryText(T,"First Name","The first name of the contact",T.FirstName,T.FirstName);

					if ( T.LastName != null )
						SetStandardCategoryText(T,"Last Name","The last name of the contact",T.LastName,T.LastName);

					if ( T.Company != null )
						SetStandardCategoryText(T,"Company","The company name of the contact",T.Company,T.Company);

					if ( T.Categories != null )
					{
						string[] SS = T.Categories.Split(",".ToCharArray());
						int N;

						for ( N = 0; N < SS.Length; ++N )
							SetStandardCategoryText(T,"Categories","The categories of the Outlook item",SS[N].TrimStart().TrimEnd(),SS[N].TrimStart().TrimEnd());
					}

					SetStandardCategoryTime(T,"Organized","The date the item was last entered into Personal Data Librarian",DateTime.Now,Changed);

					Category CC;

					if ( (CC = RootTemporaryCategory.Goto("New to PDL"))== null )
					{
						CC = new Category("New to PDL",RootTemporaryCategory);
						CC.Notes = "New imported items";
					}

					if ( !CC.Items.ContainsKey(T.Number) )
						CC.AddItem(T);
				}
				else
					T = (Item)((Hashtable)IDs["Outlook contact"])[Id];

				Category CCC;

				if ( (CCC = RootTemporaryCategory.Goto("Last Import"))== null )
				{
					CCC = new Category("Last Import",RootTemporaryCategory);
					CCC.Notes = "Latest imported items";
				}

				if ( !CCC.Items.ContainsKey(T.Number) )
					CCC.AddItem(T);

				if ( C != null && !C.Items.ContainsKey(T.Number) )
					C.AddItem(T);

				System.Runtime.InteropServices.Marshal.ReleaseComObject(M);
			}
			else if ( Item is Outlook.MAPIFolder )
			{
				Outlook.MAPIFolder M = (Outlook.MAPIFolder)Item;

				// A subfolder becomes a category under C named after the folder, mirroring the
				// Outlook tree; without C, its contents are imported uncategorized.
				if ( C != null )
				{
					Category C0 = C.Goto(M.Name);

					if ( C0 == null )
					{
						C0 = new Category(M.Name,C);
						C0.Notes = M.Name;
					}

					C.Node.Expand();
					C = C0;
				}

				// Items are processed before subfolders, and each child's COM reference is
				// released after its import returns.
				foreach ( object S in M.Items )
				{
					AddOutlookItem(M,S,C);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(S);
				}

				foreach ( object S in M.Folders )
				{
					AddOutlookItem(M,S,C);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(S);
				}

				System.Runtime.InteropServices.Marshal.ReleaseComObject(M);
			}
		}

		/// <summary>
		/// Imports the active explorer's selection, passing the explorer's current folder as the
		/// folder whose StoreID and name go into each item. Nothing happens when ActiveExplorer
		/// returns null.
		/// </summary>
		private void AddOutlookItems( Category C )
		{
			Outlook.Explorer E = Outlook.ActiveExplorer();

			if ( E != null )
			{
				foreach ( object Item in E.Selection )
				{
					AddOutlookItem(E.CurrentFolder,Item,C);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
				}
			}
		}

		/// <summary>
		/// Imports a URL keyed by its exact text, so unlike file paths, case differences make
		/// separate items. New URLs are filed under URLs and Type, dated under Organized and put in
		/// New to PDL. Every call adds the item to Last Import, and to C when C is given.
		/// </summary>
		private void AddURL( string S, Category C )
		{
			bool Changed = false;
			Item T = null;

			if ( !IDs.ContainsKey("URL") || !((Hashtable)IDs["URL"]).ContainsKey(S) )
			{
				Changed = true;

				T = new Item("URL",S);
				T.URL = S;
				T.Name = S;
				Items.Add(T.Number,T);

				if ( !IDs.ContainsKey(T.Type) )
					IDs.Add(T.Type,new Hashtable());

				((Hashtable)IDs[T.Type]).Add(T.ID,T);

				SetStandardCategoryText(T,"URLs","Uniform Resource Locator s",S,S);
				SetStandardCategoryText(T,"Type","The item type","URL","A Uniform Resource Locator");
				SetStandardCategoryTime(T,"Organized","The date the item was last entered into Personal Data Librarian",DateTime.Now,Changed);

				Category CC;

				if ( (CC = RootTemporaryCategory.Goto("New to PDL"))== null )
				{
					CC = new Category("New to PDL",RootTemporaryCategory);
					CC.Notes = "New imported items";
				}

				if ( !CC.Items.ContainsKey(T.Number) )
					CC.AddItem(T);
			}
			else
				T = (Item)((Hashtable)IDs["URL"])[S];

			Category CCC;

			if ( (CCC = RootTemporaryCategory.Goto("Last Import"))== null )
			{
				CCC = new Category("Last Import",RootTemporaryCategory);
				CCC.Notes = "Latest imported items";
			}

			if ( !CCC.Items.ContainsKey(T.Number) )
				CCC.AddItem(T);

			if ( C != null && !C.Items.ContainsKey(T.Number) )
				C.Items.Add(T.Number,T);
		}

		/// <summary>
		/// Imports the items and subfolders of the active explorer's current folder into a
		/// subcategory of C named after that folder, or uncategorized when C is null.
		/// </summary>
		private void AddOutlookFolder( Category C )
		{
			Outlook.Explorer E = Outlook.ActiveExplorer();
			Category C0;

			if ( C != null )
			{
				if ( (C0 = C.Goto(E.CurrentFolder.Name)) == null )
				{
					C0 = new Category(E.CurrentFolder.Name,C);
					C0.Notes = E.CurrentFolder.Name;
				}

				C.Node.Expand();
			}
			else
				C0 = null;

			if ( E != null )
			{
				foreach ( object Item in E.CurrentFolder.Items )
				{
					AddOutlookItem(E.CurrentFolder,Item,C0);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
				}

				foreach ( object Item in E.CurrentFolder.Folders )
				{
					AddOutlookItem(E.CurrentFolder,Item,C0);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
				}
			}
		}

		/// <summary>
		/// Handles a drop on the item pane. It imports by the first format present, in the order
		/// files, messages, folder, URL. It then selects New to PDL, or Last Import when nothing
		/// new came in, and shows that category's items.
		/// </summary>
		private void ItemView_DragDrop(object Sender, System.Windows.Forms.DragEventArgs E)
		{
			if ( TimerCount >= 60 )
				TimerCount = 0;

			Cursor = Cursors.WaitCursor;

			Category C0;

			if ( (C0 = RootTemporaryCategory.Goto("New to PDL"))== null )
			{
				C0 = new Category("New to PDL",RootTemporaryCategory);
				C0.Notes = "New imported items";
			}

			// Both temporary categories are emptied rather than removed, so after the drop they
			// hold only this drop's items.
			C0.Items.Clear();

			if ( (C0 = RootTemporaryCategory.Goto("Last Import"))== null )
			{
				C0 = new Category("Last Import",RootTemporaryCategory);
				C0.Notes = "Latest imported items";
			}
			C0.Items.Clear();

			string Url;

			if ( E.Data.GetDataPresent(DataFormats.FileDrop) )
			{
				// Each dropped path is imported uncategorized; folders go straight to
				// AddDirectory.
				foreach ( string S in (string[])E.Data.GetData(DataFormats.FileDrop) )
				{
					if ( (File.GetAttributes(S) & FileAttributes.Directory) != 0 )
						AddDirectory(S,null);
					else
						AddFile(S,null);
				}
			}
			else if ( E.Data.GetDataPresent("RenPrivateMessages") )
				AddOutlookItems(null);
			else if ( E.Data.GetDataPresent("RenPrivateSourceFolder") )
				AddOutlookFolder(null);
			else if ( E.Data.GetDataPresent("UniformResourceLocator") )
			{
				// The URL arrives as a memory stream of bytes. The bytes are read as ASCII and cut
				// at the first NUL character, which drops the terminator and anything after it.
				MemoryStream MS = (MemoryStream)E.Data.GetData("UniformResourceLocator");
				Url = System.Text.Encoding.ASCII.GetString(MS.ToArray()).Split('\0')[0];
				AddURL(Url,null);
			}

			C0 = RootTemporaryCategory.Goto("New to PDL");
			// If the drop brought nothing new, the view falls back to Last Import, which lists
			// every item the drop touched.
			if ( C0.Items.Count == 0 )
				C0 = RootTemporaryCategory.Goto("Last Import");

			// IgnoreSelection is set only while SelectCategory runs and is cleared straight after.
			IgnoreSelection = true;
			SelectCategory(C0,"Attributes");
			IgnoreSelection = false;

			ShowCategoryItems();

			Cursor = Cursors.Arrow;
			CategorizeHelpView.Lines = "54: The items you dragged to the Item pane have been imported.\n\nThe Latest attribute has been assigned to all of them.\n\nThe New attribute has been assigned to those that weren't in the PDL before the drop.".Split("\n".ToCharArray());
			Focus();
		}
		#endregion

		#region Removal of items from a category
		/// <summary>
		/// Walks C, its siblings and all their subcategories depth-first, removing every item they
		/// hold from Uncategorized. An item placed in any of these categories is then no longer
		/// listed as uncategorized. A null C does nothing.
		/// </summary>
		private void RemoveCategoryItems( Category C )
		{
			for ( ; C != null; C = C.SiblingCategory )
			{
				System.Collections.IDictionaryEnumerator E = C.Items.GetEnumerator();

				while ( E.MoveNext() )
					if ( Uncategorized.ContainsKey(E.Key) )
						Uncategorized.Remove(E.Key);

				if ( C.SubCategory != null )
					RemoveCategoryItems(C.SubCategory);
			}
		}
		#endregion
	}
}
