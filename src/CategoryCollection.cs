using System.Collections;

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Categories keyed as their owner chooses.
	/// </summary>
	public class CategoryCollection : Hashtable
	{
	}
}
