/*
 * Holds the fields of every item kind in one class, and Type decides which are filled. Numbers
 * come from a shared counter that stays above any number seen.
 */
using System;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// One thing in the library: a file, an Outlook email or contact, a URL or a snippet.
	/// </summary>
	public class Item
	{
		private static int NextNumber = 1;

		public int Number;
		public string Type;
		public string ID;
		public string Name;
		public string Notes;
		public string Path;
		public string Extension;
		public long Length;
		public DateTime CreationTime;
		public DateTime LastAccessTime;
		public DateTime LastWriteTime;
		public DateTime Organized;
		public string StoreID;
		public string From;
		public string To;
		public string Subject;
		public DateTime Received;
		public DateTime Sent;
		public string Categories;
		public string Email;
		public string FirstName;
		public string LastName;
		public string Company;
		public string URL;
		public bool FilterFound;
		public bool Active;

		public Item() : this(null, null)
		{
		}

		/// <summary>
		/// A new item takes the next number and is stamped Organized now, while the three-argument
		/// form leaves Organized at MinValue.
		/// </summary>
		public Item(string Type, string ID) : this(Type, ID, NextNumber)
		{
			Organized = DateTime.Now;
		}

		public Item(string Type, string ID, int Number)
		{
			this.Type = Type;
			this.ID = ID;
			this.Number = Number;
			// Example: an item built with Number 7 while NextNumber is 3 raises it to 8, so later
			// new items never reuse 7.
			if (Number >= NextNumber)
				NextNumber = Number + 1;
			Notes = "";
			Length = -1;
			Organized = DateTime.MinValue;
			FilterFound = false;
			Active = true;
		}
	}
}
