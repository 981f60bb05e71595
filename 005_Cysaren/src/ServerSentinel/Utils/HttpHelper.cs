/*
 * Wraps one HttpClient over a WebRequestHandler that follows redirects, keeps cookies, uses the
 * system proxy when one is enabled and reads credentials from a shared cache. GetAsync sends a
 * GET, and when the server answers 401 and Credential is set, it picks a scheme from the
 * WWW-Authenticate header, caches the credential for that URL and scheme, and retries once. A
 * cancelled request, including a client timeout, surfaces as TimeoutException. Dispose releases
 * the client and then the handler.
 */
namespace Cysaren.ServerSentinel.Utils
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Authentication;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading.Tasks;
    using Cysaren.ExtensionMethods;
    using Jam.Collections;

    #region  Related Classes / Interfaces 

    public class HttpHelper : IDisposable
	{
		private readonly HttpClient fHttpClient;
		private readonly WebRequestHandler fWebRequestHandler;

		/// <summary>
		/// The handler reads this cache as its Credentials, so entries added later apply to every
		/// request sent afterwards.
		/// </summary>
		private readonly CredentialCache fCredentialCache = new CredentialCache();
		private NetworkCredential fCredential;

		public NetworkCredential Credential { get { return fCredential; } set { fCredential = value; } }
		public TimeSpan Timeout { get { return fHttpClient.Timeout; } set { fHttpClient.Timeout = value; } }

		
		public HttpHelper()
		{
			fWebRequestHandler = new WebRequestHandler();
			// If configuring the handler throws, no client owns it yet, so it is disposed here
			// before the exception is rethrown.
			try
			{
				fWebRequestHandler.AllowAutoRedirect = true;
				fWebRequestHandler.AutomaticDecompression = DecompressionMethods.None;
				fWebRequestHandler.CookieContainer = new CookieContainer();
				fWebRequestHandler.Credentials = fCredentialCache;
				fWebRequestHandler.Proxy = Jam.Net.InternetSettingsProxy.IsEnabled ? new WebProxy(Jam.Net.InternetSettingsProxy.HttpProxyURL) : default(IWebProxy);
			}
			catch
			{
				fWebRequestHandler.Dispose();
				throw;
			}
			fHttpClient = new HttpClient(fWebRequestHandler) { };

			// Set user agent
			fHttpClient.DefaultRequestHeaders.AcceptEncoding.ParseAdd("gzip, deflate");
			fHttpClient.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (Windows NT; Windows NT 10.0; es-ES) WindowsPowerShell/5.1.15063.874");
		}

		public async Task<HttpResponseMessage> GetAsync(Uri pUrl, HttpCompletionOption pCompletionOption = HttpCompletionOption.ResponseContentRead)
		{
			try
			{
				var wAnswer = await fHttpClient.GetAsync(pUrl, pCompletionOption).ConfigureAwait(false);
				if (wAnswer.IsSuccessStatusCode)
					return wAnswer;

				// Only one retry is made, and its response is returned whatever its status.
				if (wAnswer.StatusCode == HttpStatusCode.Unauthorized && fCredential != null)
				{
					var wScheme = GetValidScheme(wAnswer);
					fCredentialCache.Add(pUrl, wScheme.ToString(), this.fCredential);

					wAnswer = await fHttpClient.GetAsync(pUrl, pCompletionOption).ConfigureAwait(false);
					return wAnswer;
				}

				return wAnswer;

			}
			catch (System.Threading.Tasks.TaskCanceledException)
			{
				throw new TimeoutException();
			}
		}

		/// <summary>
		/// Prefers NTLM, then Digest, then Basic. For example, a header offering Basic and NTLM
		/// yields NTLM. Scheme names are compared case-sensitively against the enum names.
		/// </summary>
		private static HttpAuthenticationScheme GetValidScheme(HttpResponseMessage pResponse)
		{
			var x = pResponse.Headers.WwwAuthenticate.Select(item => (item.Scheme)).ToList();

			if (x.Contains(HttpAuthenticationScheme.NTLM.ToString()))
				return HttpAuthenticationScheme.NTLM;

			if (x.Contains(HttpAuthenticationScheme.Digest.ToString()))
				return HttpAuthenticationScheme.Digest;

			if (x.Contains(HttpAuthenticationScheme.Basic.ToString()))
				return HttpAuthenticationScheme.Basic;

			// Also reached when the response carries no WWW-Authenticate header; the message lists
			// whatever schemes were offered.
			throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Not supported scheme, {0}", x.ToString(", ", null)));
		}

		#region IDisposable Members

		public bool IsDisposed { get; private set; }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Repeat calls do nothing once IsDisposed is set.
		/// </summary>
		protected virtual void Dispose(bool pDisposing)
		{
			if (IsDisposed)
				return;

			if (pDisposing)
			{
				if (fHttpClient != null)
					fHttpClient.Dispose();

				if (fWebRequestHandler != null)
					fWebRequestHandler.Dispose();
			}
			IsDisposed = true;
		}

		#endregion // IDisposable Members
	}

#endregion // Related Classes / Interfaces

}
