// Stand-in for the maker's framework, Jam.ServiceModel.CallBackDummy.

namespace Jam.ServiceModel
{
	/// <summary>
	/// The callback type for <see cref="WCFClientChannelFactory.GetWFCObject{TInterface,TCallback}(WCFServiceHost,int,TCallback)"/>
	/// when the contract has no callback: the channel is then not duplex.
	/// </summary>
	public sealed class CallBackDummy
	{
	}
}
