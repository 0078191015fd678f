// A small replacement for Outlook Redemption (SafeMailItem, SafeContactItem), not the real library:
// it reads the sender, recipients and e-mail address of the Outlook stand-in's items (Outlook.cs).
// Only the members that PDL calls are here.
using System.Collections;
using System.Collections.Generic;

namespace Redemption
{
	public class SafeRecipient
	{
		public string Name;
	}

	public interface ISafeRecipients : IEnumerable
	{
	}

	internal class SafeRecipients : List<SafeRecipient>, ISafeRecipients
	{
	}

	public class SafeMailItemClass
	{
		public object Item;

		private Outlook.StoreItem Mail { get { return (Outlook.StoreItem)Item; } }

		public string SenderName { get { return Mail.Field("From"); } }

		public string To { get { return Mail.Field("To"); } }

		public ISafeRecipients Recipients
		{
			get
			{
				SafeRecipients List = new SafeRecipients();
				if (To != null)
					foreach (string Name in To.Split(';'))
						if (Name.Trim() != "")
							List.Add(new SafeRecipient { Name = Name.Trim() });
				return List;
			}
		}
	}

	public interface SafeContactItem
	{
		object Item { get; set; }
		string Email1Address { get; }
	}

	public class SafeContactItemClass : SafeContactItem
	{
		public object Item { get; set; }

		public string Email1Address { get { return ((Outlook.StoreItem)Item).Field("Email"); } }
	}
}
