// Stand-in for the maker's framework, Jam.ServiceModel.ITestChannel.
using System.ServiceModel;

namespace Jam.ServiceModel
{
	/// <summary>
	/// A WCF contract whose <see cref="TestChannel"/> proves that the channel reaches the other side.
	/// </summary>
	[ServiceContract]
	public interface ITestChannel
	{
		/// <summary>
		/// Does nothing; a call that returns proves the channel works.
		/// </summary>
		[OperationContract]
		void TestChannel();
	}
}
