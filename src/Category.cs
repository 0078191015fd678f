/*
 * Holds one node of a category tree, linked by parent, first-child and next-sibling references,
 * and mirrors itself into one or two TreeViews as it is made. Items are kept by Number, while
 * Columns and the sort settings describe how its item list is shown. XMLWrite writes the node and,
 * recursively, its whole subtree, listing only items still present in the collection passed in.
 */
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// A node of the Attributes or the Categories tree, shown in the Categorize tab (Node)
	/// and in the Find tab (FilterNode).
	/// </summary>
	public class Category
	{
		public string Name;
		public string Notes;
		public ItemCollection Items;
		public TreeNode Node;
		public TreeNode FilterNode;
		public Hashtable Columns;
		public int SortColumn;
		public string SortDirection;
		public Category ParentCategory;
		public Category SubCategory;
		public Category SiblingCategory;

		public Category(Category Parent) : this("New Category", Parent)
		{
		}

		/// <summary>
		/// A child is appended after the last sibling, so children keep creation order. Parent.Node
		/// must already be set or Nodes.Add throws, and a FilterNode is made only when the parent
		/// has one.
		/// </summary>
		public Category(string Name, Category Parent)
		{
			this.Name = Name;
			Notes = "";
			Items = new ItemCollection();
			Columns = new Hashtable();
			// Columns is keyed 1..n with no gaps, since XMLWriteCategory stops at the first
			// missing key; a new category shows only Name, 400 wide.
			Columns.Add(1, new ItemColumn("Name", 400));
			SortColumn = 0;
			SortDirection = "Up";
			ParentCategory = Parent;
			if (Parent != null)
			{
				if (Parent.SubCategory == null)
					Parent.SubCategory = this;
				else
				{
					Category Last = Parent.SubCategory;
					while (Last.SiblingCategory != null)
						Last = Last.SiblingCategory;
					Last.SiblingCategory = this;
				}
				Node = Parent.Node.Nodes.Add(Name);
				Node.Tag = this;
				if (Parent.FilterNode != null)
				{
					FilterNode = Parent.FilterNode.Nodes.Add(Name);
					FilterNode.Tag = this;
				}
			}
		}

		public Category Goto(string Name)
		{
			for (Category C = SubCategory; C != null; C = C.SiblingCategory)
				if (C.Name == Name)
					return C;
			return null;
		}

		/// <summary>
		/// True when this is C or one of C's ancestors, found by walking up from C; a null C gives
		/// false.
		/// </summary>
		public bool InTree(Category C)
		{
			for (; C != null; C = C.ParentCategory)
				if (C == this)
					return true;
			return false;
		}

		public void AddItem(Item I)
		{
			Items.Add(I.Number, I);
		}

		public void XMLWrite(XmlTextWriter XMLWriter, string ElementName, ItemCollection Items)
		{
			XMLWriter.WriteStartElement(ElementName);
			XMLWriteCategory(XMLWriter, Items);
			XMLWriter.WriteEndElement();
		}

		private void XMLWriteCategory(XmlTextWriter XMLWriter, ItemCollection AllItems)
		{
			XMLWriter.WriteStartElement("Category");
			XMLWriter.WriteAttributeString("Name", Name);
			for (int i = 1; Columns.ContainsKey(i); i++)
			{
				XMLWriter.WriteStartElement("Column");
				XMLWriter.WriteAttributeString("Number", i.ToString());
				XMLWriter.WriteAttributeString("Name", ((ItemColumn)Columns[i]).Name);
				XMLWriter.WriteAttributeString("Width", ((ItemColumn)Columns[i]).Width.ToString());
				XMLWriter.WriteEndElement();
			}
			XMLWriter.WriteStartElement("SortColumn");
			XMLWriter.WriteAttributeString("Value", SortColumn.ToString());
			XMLWriter.WriteEndElement();
			XMLWriter.WriteStartElement("SortDirection");
			XMLWriter.WriteAttributeString("Value", SortDirection);
			XMLWriter.WriteEndElement();
			// Items whose Number no longer appears in AllItems are skipped, so the file drops
			// references to removed items.
			foreach (object Number in Items.Keys)
			{
				if (AllItems.ContainsKey(Number))
				{
					XMLWriter.WriteStartElement("Item");
					XMLWriter.WriteAttributeString("Number", Number.ToString());
					XMLWriter.WriteEndElement();
				}
			}
			ItemCollection.Notes(XMLWriter, Notes);
			for (Category C = SubCategory; C != null; C = C.SiblingCategory)
				C.XMLWriteCategory(XMLWriter, AllItems);
			XMLWriter.WriteEndElement();
		}
	}
}
