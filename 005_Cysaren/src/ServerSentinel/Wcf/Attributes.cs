using System;

namespace Cysaren.ServerSentinel.Wcf
{
	/// <summary>
	///     marks Subscribe method of the class which is run after WCF connect
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class SubscribeAttribute : Attribute
	{
	}

	/// <summary>
	///     marks Unsubscribe method of the class which is run after WCF disconnect
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class UnsubscribeAttribute : Attribute
	{
	}
}
