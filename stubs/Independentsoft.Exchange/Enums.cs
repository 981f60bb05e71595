// Stand-in for the Independentsoft.Exchange enumerations the Outlook task action uses (the library is not
// served): Importance, BodyType and StandardFolder, each written into the EWS request by Service.
namespace Independentsoft.Exchange
{
	/// <summary>
	/// Importance of an item. None sends no importance, so the server keeps its default (Normal).
	/// </summary>
	public enum Importance
	{
		None,
		Low,
		Normal,
		High
	}

	/// <summary>
	/// Format of an item body.
	/// </summary>
	public enum BodyType
	{
		HTML,
		Text
	}

	/// <summary>
	/// Well-known folders of a mailbox (EWS DistinguishedFolderId).
	/// </summary>
	public enum StandardFolder
	{
		Tasks
	}
}
