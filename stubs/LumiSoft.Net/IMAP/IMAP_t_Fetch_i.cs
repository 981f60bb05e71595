// Stand-in for LumiSoft.Net.IMAP.IMAP_t_Fetch_i and its items (LumiSoft.Net is not served): the data items
// a FETCH asks for. The IMAP sensor asks for RFC822.SIZE and UID.
namespace LumiSoft.Net.IMAP
{
	/// <summary>
	/// A FETCH data item to ask for.
	/// </summary>
	public abstract class IMAP_t_Fetch_i
	{
	}

	/// <summary>
	/// RFC822.SIZE: the size of the message.
	/// </summary>
	public class IMAP_t_Fetch_i_Rfc822Size : IMAP_t_Fetch_i
	{
		public override string ToString()
		{
			return "RFC822.SIZE";
		}
	}

	/// <summary>
	/// UID: the unique identifier of the message.
	/// </summary>
	public class IMAP_t_Fetch_i_Uid : IMAP_t_Fetch_i
	{
		public override string ToString()
		{
			return "UID";
		}
	}
}
