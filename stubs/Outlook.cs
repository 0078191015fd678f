// Stand-in for Microsoft Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing.
// Outlook is a host program that can't run here: this plain stand-in only lets PDL's code run.
// Its mail store is a folder on disk named by the environment variable PDL_OUTLOOK_STORE: each
// sub-folder is an Outlook folder, each file in it one item ("*.contact" a contact, any other a mail)
// made of "Field: value" lines. Only the members that PDL calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Outlook
{
	public interface _Application
	{
		void Quit();
	}

	public class Application : _Application
	{
		private NameSpace MAPI = new NameSpace(Environment.GetEnvironmentVariable("PDL_OUTLOOK_STORE"));

		public NameSpace Session { get { return MAPI; } }

		public NameSpace GetNamespace(string Type)
		{
			return MAPI;
		}

		// No Outlook window is open here.
		public Explorer ActiveExplorer()
		{
			return null;
		}

		public void Quit()
		{
		}
	}

	public class ApplicationClass : Application
	{
	}

	public class NameSpace
	{
		private string Store;

		internal NameSpace(string Store)
		{
			this.Store = Store;
		}

		// Without a store, Outlook has no profile and so no folders.
		public Folders Folders { get { return new Folders(Store, Store); } }

		public object GetItemFromID(string EntryID, string StoreID)
		{
			string File = Path.Combine(StoreID, EntryID);
			if (!System.IO.File.Exists(File))
				return null;
			return StoreItem.Read(StoreID, File);
		}

		public void Logoff()
		{
		}
	}

	public class Folders : IEnumerable
	{
		private List<MAPIFolder> List = new List<MAPIFolder>();

		internal Folders(string Store, string Directory)
		{
			if (Directory != null && System.IO.Directory.Exists(Directory))
				foreach (string Sub in System.IO.Directory.GetDirectories(Directory))
					List.Add(new MAPIFolder(Store, Sub));
		}

		public MAPIFolder this[string Name]
		{
			get
			{
				foreach (MAPIFolder Folder in List)
					if (Folder.Name == Name)
						return Folder;
				throw new ArgumentException("The folder " + Name + " could not be found");
			}
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class MAPIFolder
	{
		private string Directory;

		public string StoreID;

		internal MAPIFolder(string Store, string Directory)
		{
			StoreID = Store;
			this.Directory = Directory;
		}

		public string Name { get { return Path.GetFileName(Directory); } }

		public Folders Folders { get { return new Folders(StoreID, Directory); } }

		public IEnumerable Items
		{
			get
			{
				ArrayList List = new ArrayList();
				foreach (string File in System.IO.Directory.GetFiles(Directory))
					List.Add(StoreItem.Read(StoreID, File));
				return List;
			}
		}
	}

	// One item file of the store: its "Field: value" lines.
	public class StoreItem
	{
		internal Dictionary<string, string> Fields = new Dictionary<string, string>();

		public string EntryID;

		internal static StoreItem Read(string Store, string File)
		{
			StoreItem Item = File.EndsWith(".contact") ? (StoreItem)new ContactItem() : new MailItem();
			Item.EntryID = File.Substring(Store.Length).TrimStart(Path.DirectorySeparatorChar);
			foreach (string Line in System.IO.File.ReadAllLines(File))
			{
				int Colon = Line.IndexOf(':');
				if (Colon > 0)
					Item.Fields[Line.Substring(0, Colon).Trim()] = Line.Substring(Colon + 1).Trim();
			}
			return Item;
		}

		internal string Field(string Name)
		{
			string Value;
			return Fields.TryGetValue(Name, out Value) ? Value : null;
		}

		internal DateTime Date(string Name)
		{
			return Field(Name) == null ? DateTime.MinValue : DateTime.Parse(Field(Name));
		}

		public string Categories { get { return Field("Categories"); } }

		// Outlook would open the item's window: here its fields go to standard output.
		public void Display(bool Modal)
		{
			Console.WriteLine("Outlook displays " + EntryID);
			foreach (KeyValuePair<string, string> Pair in Fields)
				Console.WriteLine(Pair.Key + ": " + Pair.Value);
		}
	}

	public interface _MailItem
	{
		string EntryID { get; }
		string Subject { get; }
		DateTime ReceivedTime { get; }
		DateTime SentOn { get; }
		string Categories { get; }
		void Display(bool Modal);
	}

	public class MailItem : StoreItem, _MailItem
	{
		string _MailItem.EntryID { get { return EntryID; } }
		public string Subject { get { return Field("Subject"); } }
		public DateTime ReceivedTime { get { return Date("Received"); } }
		public DateTime SentOn { get { return Date("Sent"); } }
	}

	public interface _ContactItem
	{
		string EntryID { get; }
		string FullName { get; }
		string FirstName { get; }
		string LastName { get; }
		string CompanyName { get; }
		string Categories { get; }
		void Display(bool Modal);
	}

	public class ContactItem : StoreItem, _ContactItem
	{
		string _ContactItem.EntryID { get { return EntryID; } }
		public string FullName { get { return Field("FullName"); } }
		public string FirstName { get { return Field("FirstName"); } }
		public string LastName { get { return Field("LastName"); } }
		public string CompanyName { get { return Field("Company"); } }
	}

	public class Explorer
	{
		public MAPIFolder CurrentFolder;
		public IEnumerable Selection;
	}
}
