namespace Personal_Data_Librarian
{
	/// <summary>
	/// A column of an item list: the attribute it shows and its width.
	/// </summary>
	public class ItemColumn
	{
		public string Name;
		public int Width;

		public ItemColumn(string Name, int Width)
		{
			this.Name = Name;
			this.Width = Width;
		}
	}
}
