using System;
using System.Collections;
using System.Windows.Forms;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Sorts the rows of an item list by the text of column Col, "Up" or "Down":
	/// Length as a number, the dates as dates, every other column as text.
	/// </summary>
	public class ItemComparer : IComparer
	{
		private ListView View;
		public int Col;
		public string Direction;

		public ItemComparer(ListView View, int Col, string Direction)
		{
			this.View = View;
			this.Col = Col;
			this.Direction = Direction;
		}

		public int Compare(object X, object Y)
		{
			string A = Text((ListViewItem)X);
			string B = Text((ListViewItem)Y);
			int Result;
			switch (Col < View.Columns.Count ? View.Columns[Col].Text : "")
			{
				case "Length":
					long LA, LB;
					Result = (long.TryParse(A, out LA) ? LA : -1).CompareTo(long.TryParse(B, out LB) ? LB : -1);
					break;
				case "Organized":
				case "Creation":
				case "Access":
				case "Modified":
				case "Received":
				case "Sent":
					DateTime DA, DB;
					Result = (DateTime.TryParse(A, out DA) ? DA : DateTime.MinValue).CompareTo(DateTime.TryParse(B, out DB) ? DB : DateTime.MinValue);
					break;
				default:
					Result = String.Compare(A, B);
					break;
			}
			return Direction == "Down" ? -Result : Result;
		}

		private string Text(ListViewItem L)
		{
			return Col < L.SubItems.Count ? L.SubItems[Col].Text : "";
		}
	}
}
