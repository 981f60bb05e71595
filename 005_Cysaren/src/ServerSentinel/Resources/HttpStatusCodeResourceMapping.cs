/*
 * Attaches a localized display name to each listed HttpStatusCode value by building a
 * ResourceMapping over the enum. The constructor makes one Member call per code. Each call passes
 * a lambda that copies the matching HttpStatusCodeResources string into DisplayName, so every
 * entry is declared by the time the constructor returns. Codes run in numeric order from 100
 * through 505, and enum values absent from the list get no entry here.
 */
using System.Net;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Resources
{
	/// <summary>
	/// Holds no state of its own; every registration goes to the base ResourceMapping through the
	/// inherited Member method.
	/// </summary>
	public class HttpStatusCodeResourceMapping : ResourceMapping<HttpStatusCode>
	{
		/// <summary>
		/// Each code appears once. Adding a code takes one new Member line whose lambda names a
		/// property that exists in HttpStatusCodeResources; otherwise the lambda does not compile.
		/// </summary>
		public HttpStatusCodeResourceMapping()
		{
			Member(HttpStatusCode.Continue, i => i.DisplayName = HttpStatusCodeResources.Continue);
			Member(HttpStatusCode.SwitchingProtocols, i => i.DisplayName = HttpStatusCodeResources.SwitchingProtocols);
			Member(HttpStatusCode.OK, i => i.DisplayName = HttpStatusCodeResources.OK);
			Member(HttpStatusCode.Created, i => i.DisplayName = HttpStatusCodeResources.Created);
			Member(HttpStatusCode.Accepted, i => i.DisplayName = HttpStatusCodeResources.Accepted);
			Member(HttpStatusCode.NonAuthoritativeInformation, i => i.DisplayName = HttpStatusCodeResources.NonAuthoritativeInformation);
			Member(HttpStatusCode.NoContent, i => i.DisplayName = HttpStatusCodeResources.NoContent);
			Member(HttpStatusCode.ResetContent, i => i.DisplayName = HttpStatusCodeResources.ResetContent);
			Member(HttpStatusCode.PartialContent, i => i.DisplayName = HttpStatusCodeResources.PartialContent);
			// MultipleChoices is the same value, 300, as the enum alias Ambiguous, so an Ambiguous
			// value is this entry and needs no line of its own.
			Member(HttpStatusCode.MultipleChoices, i => i.DisplayName = HttpStatusCodeResources.MultipleChoices);
			Member(HttpStatusCode.MovedPermanently, i => i.DisplayName = HttpStatusCodeResources.MovedPermanently);
			// Found shares 302 with the alias Redirect, and the neighbouring 301, 303 and 307
			// lines likewise cover Moved, RedirectMethod and RedirectKeepVerb, because enum
			// aliases compare equal by value.
			Member(HttpStatusCode.Found, i => i.DisplayName = HttpStatusCodeResources.Found);
			Member(HttpStatusCode.SeeOther, i => i.DisplayName = HttpStatusCodeResources.SeeOther);
			Member(HttpStatusCode.NotModified, i => i.DisplayName = HttpStatusCodeResources.NotModified);
			Member(HttpStatusCode.UseProxy, i => i.DisplayName = HttpStatusCodeResources.UseProxy);
			// Unused is the enum member for 306 and gets a display name like any other code.
			Member(HttpStatusCode.Unused, i => i.DisplayName = HttpStatusCodeResources.Unused);
			Member(HttpStatusCode.TemporaryRedirect, i => i.DisplayName = HttpStatusCodeResources.TemporaryRedirect);
			// The 4xx client error codes start here, still in ascending numeric order from 400.
			Member(HttpStatusCode.BadRequest, i => i.DisplayName = HttpStatusCodeResources.BadRequest);
			Member(HttpStatusCode.Unauthorized, i => i.DisplayName = HttpStatusCodeResources.Unauthorized);
			Member(HttpStatusCode.PaymentRequired, i => i.DisplayName = HttpStatusCodeResources.PaymentRequired);
			Member(HttpStatusCode.Forbidden, i => i.DisplayName = HttpStatusCodeResources.Forbidden);
			Member(HttpStatusCode.NotFound, i => i.DisplayName = HttpStatusCodeResources.NotFound);
			Member(HttpStatusCode.MethodNotAllowed, i => i.DisplayName = HttpStatusCodeResources.MethodNotAllowed);
			Member(HttpStatusCode.NotAcceptable, i => i.DisplayName = HttpStatusCodeResources.NotAcceptable);
			Member(HttpStatusCode.ProxyAuthenticationRequired, i => i.DisplayName = HttpStatusCodeResources.ProxyAuthenticationRequired);
			Member(HttpStatusCode.RequestTimeout, i => i.DisplayName = HttpStatusCodeResources.RequestTimeout);
			Member(HttpStatusCode.Conflict, i => i.DisplayName = HttpStatusCodeResources.Conflict);
			Member(HttpStatusCode.Gone, i => i.DisplayName = HttpStatusCodeResources.Gone);
			Member(HttpStatusCode.LengthRequired, i => i.DisplayName = HttpStatusCodeResources.LengthRequired);
			Member(HttpStatusCode.PreconditionFailed, i => i.DisplayName = HttpStatusCodeResources.PreconditionFailed);
			Member(HttpStatusCode.RequestEntityTooLarge, i => i.DisplayName = HttpStatusCodeResources.RequestEntityTooLarge);
			Member(HttpStatusCode.RequestUriTooLong, i => i.DisplayName = HttpStatusCodeResources.RequestUriTooLong);
			Member(HttpStatusCode.UnsupportedMediaType, i => i.DisplayName = HttpStatusCodeResources.UnsupportedMediaType);
			Member(HttpStatusCode.RequestedRangeNotSatisfiable, i => i.DisplayName = HttpStatusCodeResources.RequestedRangeNotSatisfiable);
			Member(HttpStatusCode.ExpectationFailed, i => i.DisplayName = HttpStatusCodeResources.ExpectationFailed);
			Member(HttpStatusCode.UpgradeRequired, i => i.DisplayName = HttpStatusCodeResources.UpgradeRequired);
			// The 5xx server error codes follow, and the table ends at 505,
			// HttpVersionNotSupported.
			Member(HttpStatusCode.InternalServerError, i => i.DisplayName = HttpStatusCodeResources.InternalServerError);
			Member(HttpStatusCode.NotImplemented, i => i.DisplayName = HttpStatusCodeResources.NotImplemented);
			Member(HttpStatusCode.BadGateway, i => i.DisplayName = HttpStatusCodeResources.BadGateway);
			Member(HttpStatusCode.ServiceUnavailable, i => i.DisplayName = HttpStatusCodeResources.ServiceUnavailable);
			Member(HttpStatusCode.GatewayTimeout, i => i.DisplayName = HttpStatusCodeResources.GatewayTimeout);
			Member(HttpStatusCode.HttpVersionNotSupported, i => i.DisplayName = HttpStatusCodeResources.HttpVersionNotSupported);
		}
	}
}
