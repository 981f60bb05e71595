using System.ServiceModel;

namespace Cysaren.ServerSentinel.Wcf
{
	/// <summary>
	///     Various Extensions for working with objects marked by ICommunicationObject
	/// </summary>
	public static class CommunicationObjectExtensions
	{
		/// <summary>
		///     Closes object (in try) and aborts when exception thrown
		/// </summary>
		/// <param name="pInstance">instance</param>
		public static void CloseSafely(this ICommunicationObject pInstance)
		{
			var closed = false;
			try
			{
				// A faulted channel cannot be closed, so it goes straight to Abort.
				if (pInstance.State != CommunicationState.Faulted)
				{
					pInstance.Close();
					closed = true;
				}
			}
			finally
			{
				// Also reached when Close throws; Abort runs and the exception still propagates.
				if (!closed)
				{
					pInstance.Abort();
				}
			}
		}
	}
}
