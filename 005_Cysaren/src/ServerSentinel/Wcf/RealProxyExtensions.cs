using System.Runtime.Remoting.Proxies;

namespace Cysaren.ServerSentinel.Wcf
{
	/// <summary>
	///     Various Extensions for working with objects marked by RealProxy
	/// </summary>
	public static class RealProxyExtensions
	{
		/// <summary>
		///     Returns typed transparent proxy, because native RealProxy.GetTransparentProxy()
		///     returns object
		/// </summary>
		/// <param name="pInstance">instance</param>
		/// <typeparam name="T">type</typeparam>
		public static T GetTransparentProxy<T>(this RealProxy pInstance)
			where T : class
		{
			// Throws InvalidCastException if the proxy does not implement T.
			return (T) pInstance.GetTransparentProxy();
		}
	}
}
