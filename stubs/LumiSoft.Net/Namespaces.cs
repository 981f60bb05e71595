// Stand-in for LumiSoft.Net (not served): namespaces that product files import but take no type from
// (LumiSoft.Net.AUTH, .Mime, .MIME, .POP3, .POP3.Client). Each holds one internal marker type so that the
// namespace exists and those using directives compile; nothing here does any work.
namespace LumiSoft.Net.AUTH
{
	/// <summary>Keeps the namespace, which callers import without using a type of it.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace LumiSoft.Net.Mime
{
	/// <summary>Keeps the namespace, which callers import without using a type of it.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace LumiSoft.Net.MIME
{
	/// <summary>Keeps the namespace, which callers import without using a type of it.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace LumiSoft.Net.POP3
{
	/// <summary>Keeps the namespace, which callers import without using a type of it.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace LumiSoft.Net.POP3.Client
{
	/// <summary>Keeps the namespace, which callers import without using a type of it.</summary>
	internal static class NamespaceMarker
	{
	}
}
