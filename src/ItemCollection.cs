/*
 * Keeps items in a Hashtable keyed by Number and writes them as one Items element with an Item
 * element each. Each item writes the common attributes, then those of its Type, and an unknown
 * Type writes only the common ones. Null attribute values and empty notes are left out.
 */
using System;
using System.Collections;
using System.Xml;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Items keyed by their Number.
	/// </summary>
	public class ItemCollection : Hashtable
	{
		public void Add(Item I)
		{
			// Hashtable.Add throws on a duplicate key, so two items with the same Number can't
			// both be added.
			Add(I.Number, I);
		}

		public void XMLWrite(XmlTextWriter XMLWriter)
		{
			XMLWriter.WriteStartElement("Items");
			// Hashtable order is not defined, so items are written in no set order.
			foreach (Item I in Values)
			{
				XMLWriter.WriteStartElement("Item");
				Attribute(XMLWriter, "Type", I.Type);
				Attribute(XMLWriter, "ID", I.ID);
				Attribute(XMLWriter, "Number", I.Number.ToString());
				// MinValue marks an item that was never stamped, so it gets no Organized
				// attribute; dates use the round-trip "o" format.
				if (I.Organized != DateTime.MinValue)
					Attribute(XMLWriter, "Organized", I.Organized.ToString("o"));
				switch (I.Type)
				{
					case "File":
						Attribute(XMLWriter, "Name", I.Name);
						Attribute(XMLWriter, "Creation", I.CreationTime.ToString("o"));
						Attribute(XMLWriter, "Access", I.LastAccessTime.ToString("o"));
						Attribute(XMLWriter, "Modified", I.LastWriteTime.ToString("o"));
						Attribute(XMLWriter, "Path", I.Path);
						Attribute(XMLWriter, "Extension", I.Extension);
						// A Length still at the constructor's -1 is written as "-1".
						Attribute(XMLWriter, "Length", I.Length.ToString());
						break;
					case "Outlook email":
						Attribute(XMLWriter, "Path", I.Path);
						Attribute(XMLWriter, "Name", I.Name);
						Attribute(XMLWriter, "Subject", I.Subject);
						Attribute(XMLWriter, "StoreID", I.StoreID);
						Attribute(XMLWriter, "From", I.From);
						Attribute(XMLWriter, "To", I.To);
						Attribute(XMLWriter, "Received", I.Received.ToString("o"));
						Attribute(XMLWriter, "Sent", I.Sent.ToString("o"));
						break;
					case "Outlook contact":
						Attribute(XMLWriter, "StoreID", I.StoreID);
						Attribute(XMLWriter, "Name", I.Name);
						Attribute(XMLWriter, "Email", I.Email);
						Attribute(XMLWriter, "FirstName", I.FirstName);
						Attribute(XMLWriter, "LastName", I.LastName);
						Attribute(XMLWriter, "Company", I.Company);
						Attribute(XMLWriter, "Categories", I.Categories);
						break;
					case "Snippet":
						Attribute(XMLWriter, "Name", I.Name);
						break;
					case "URL":
						Attribute(XMLWriter, "Name", I.Name);
						Attribute(XMLWriter, "URL", I.URL);
						break;
				}
				Notes(XMLWriter, I.Notes);
				XMLWriter.WriteEndElement();
			}
			XMLWriter.WriteEndElement();
		}

		/// <summary>
		/// Skipping null leaves fields that an item never set out of its element entirely.
		/// </summary>
		private static void Attribute(XmlTextWriter XMLWriter, string Name, string Value)
		{
			if (Value != null)
				XMLWriter.WriteAttributeString(Name, Value);
		}

		/// <summary>
		/// Notes go in an element of their own: ReadXMLFile's ReadString then passes over its end.
		/// </summary>
		internal static void Notes(XmlTextWriter XMLWriter, string Notes)
		{
			if (Notes != null && Notes != "")
				XMLWriter.WriteElementString("Notes", Notes);
		}
	}
}
