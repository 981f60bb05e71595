namespace Cysaren.ServerSentinel.SNMP
{
	/// <summary>
	/// A sensor or action that logs in to an SNMP agent with an <see cref="SnmpV3Credential"/>; the
	/// Guid is what XML stores for the reference.
	/// </summary>
	public interface IHasSnmpV3Credential : IHasCredential<SnmpV3Credential>
	{
	}
}
