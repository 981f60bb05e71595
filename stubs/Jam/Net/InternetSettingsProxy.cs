// Stand-in for the maker's framework, Jam.Net.InternetSettingsProxy. Windows keeps the proxy in the
// Internet settings; here it is the http_proxy (or HTTP_PROXY) variable of the environment.
using System;

namespace Jam.Net
{
	/// <summary>
	/// The HTTP proxy of the system's Internet settings.
	/// </summary>
	public static class InternetSettingsProxy
	{
		/// <summary>
		/// Whether a proxy is set.
		/// </summary>
		public static bool IsEnabled
		{
			get { return !string.IsNullOrEmpty(HttpProxyURL); }
		}

		/// <summary>
		/// The URL of the HTTP proxy, or null when none is set.
		/// </summary>
		public static string HttpProxyURL
		{
			get
			{
				string lProxy = Environment.GetEnvironmentVariable("http_proxy");
				if (string.IsNullOrEmpty(lProxy))
					lProxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
				return string.IsNullOrEmpty(lProxy) ? null : lProxy;
			}
		}
	}
}
