namespace Cysaren.ServerSentinel.Resources {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class HttpStatusCodeResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HttpStatusCodeResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                global::System.Resources.ResourceManager temp = resourceMan;
                if ((temp == null)) {
                    temp = new global::System.Resources.ResourceManager(global::pg.ihs(87867), typeof(HttpStatusCodeResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Accepted {
            get {
                return ResourceManager.GetString(global::pg.ihs(87790), resourceCulture);
            }
        }
        
        internal static string Ambiguous {
            get {
                return ResourceManager.GetString(global::pg.ihs(87793), resourceCulture);
            }
        }
        
        internal static string BadGateway {
            get {
                return ResourceManager.GetString(global::pg.ihs(87707), resourceCulture);
            }
        }
        
        internal static string BadRequest {
            get {
                return ResourceManager.GetString(global::pg.ihs(87724), resourceCulture);
            }
        }
        
        internal static string Conflict {
            get {
                return ResourceManager.GetString(global::pg.ihs(87733), resourceCulture);
            }
        }
        
        internal static string Continue {
            get {
                return ResourceManager.GetString(global::pg.ihs(87640), resourceCulture);
            }
        }
        
        internal static string Created {
            get {
                return ResourceManager.GetString(global::pg.ihs(87651), resourceCulture);
            }
        }
        
        internal static string ExpectationFailed {
            get {
                return ResourceManager.GetString(global::pg.ihs(87671), resourceCulture);
            }
        }
        
        internal static string Forbidden {
            get {
                return ResourceManager.GetString(global::pg.ihs(87569), resourceCulture);
            }
        }
        
        internal static string Found {
            get {
                return ResourceManager.GetString(global::pg.ihs(87611), resourceCulture);
            }
        }
        
        internal static string GatewayTimeout {
            get {
                return ResourceManager.GetString(global::pg.ihs(87497), resourceCulture);
            }
        }
        
        internal static string Gone {
            get {
                return ResourceManager.GetString(global::pg.ihs(87510), resourceCulture);
            }
        }
        
        internal static string HttpVersionNotSupported {
            get {
                return ResourceManager.GetString(global::pg.ihs(87525), resourceCulture);
            }
        }
        
        internal static string InternalServerError {
            get {
                return ResourceManager.GetString(global::pg.ihs(87449), resourceCulture);
            }
        }
        
        internal static string LengthRequired {
            get {
                return ResourceManager.GetString(global::pg.ihs(87481), resourceCulture);
            }
        }
        
        internal static string MethodNotAllowed {
            get {
                return ResourceManager.GetString(global::pg.ihs(87366), resourceCulture);
            }
        }
        
        internal static string Moved {
            get {
                return ResourceManager.GetString(global::pg.ihs(87393), resourceCulture);
            }
        }
        
        internal static string MovedPermanently {
            get {
                return ResourceManager.GetString(global::pg.ihs(87415), resourceCulture);
            }
        }
        
        internal static string MultipleChoices {
            get {
                return ResourceManager.GetString(global::pg.ihs(87314), resourceCulture);
            }
        }
        
        internal static string NoContent {
            get {
                return ResourceManager.GetString(global::pg.ihs(87358), resourceCulture);
            }
        }
        
        internal static string NonAuthoritativeInformation {
            get {
                return ResourceManager.GetString(global::pg.ihs(87232), resourceCulture);
            }
        }
        
        internal static string NotAcceptable {
            get {
                return ResourceManager.GetString(global::pg.ihs(87288), resourceCulture);
            }
        }
        
        internal static string NotFound {
            get {
                return ResourceManager.GetString(global::pg.ihs(87174), resourceCulture);
            }
        }
        
        internal static string NotImplemented {
            get {
                return ResourceManager.GetString(global::pg.ihs(87209), resourceCulture);
            }
        }
        
        internal static string NotModified {
            get {
                return ResourceManager.GetString(global::pg.ihs(87222), resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString(global::pg.ihs(43955), resourceCulture);
            }
        }
        
        internal static string PartialContent {
            get {
                return ResourceManager.GetString(global::pg.ihs(87134), resourceCulture);
            }
        }
        
        internal static string PaymentRequired {
            get {
                return ResourceManager.GetString(global::pg.ihs(87163), resourceCulture);
            }
        }
        
        internal static string PreconditionFailed {
            get {
                return ResourceManager.GetString(global::pg.ihs(87047), resourceCulture);
            }
        }
        
        internal static string ProxyAuthenticationRequired {
            get {
                return ResourceManager.GetString(global::pg.ihs(87072), resourceCulture);
            }
        }
        
        internal static string Redirect {
            get {
                return ResourceManager.GetString(global::pg.ihs(87000), resourceCulture);
            }
        }
        
        internal static string RedirectKeepVerb {
            get {
                return ResourceManager.GetString(global::pg.ihs(87011), resourceCulture);
            }
        }
        
        internal static string RedirectMethod {
            get {
                return ResourceManager.GetString(global::pg.ihs(86926), resourceCulture);
            }
        }
        
        internal static string RequestEntityTooLarge {
            get {
                return ResourceManager.GetString(global::pg.ihs(86955), resourceCulture);
            }
        }
        
        internal static string RequestTimeout {
            get {
                return ResourceManager.GetString(global::pg.ihs(86850), resourceCulture);
            }
        }
        
        internal static string RequestUriTooLong {
            get {
                return ResourceManager.GetString(global::pg.ihs(86880), resourceCulture);
            }
        }
        
        internal static string RequestedRangeNotSatisfiable {
            get {
                return ResourceManager.GetString(global::pg.ihs(86797), resourceCulture);
            }
        }
        
        internal static string ResetContent {
            get {
                return ResourceManager.GetString(global::pg.ihs(86831), resourceCulture);
            }
        }
        
        internal static string SeeOther {
            get {
                return ResourceManager.GetString(global::pg.ihs(86838), resourceCulture);
            }
        }
        
        internal static string ServiceUnavailable {
            get {
                return ResourceManager.GetString(global::pg.ihs(86745), resourceCulture);
            }
        }
        
        internal static string SwitchingProtocols {
            get {
                return ResourceManager.GetString(global::pg.ihs(86778), resourceCulture);
            }
        }
        
        internal static string TemporaryRedirect {
            get {
                return ResourceManager.GetString(global::pg.ihs(86683), resourceCulture);
            }
        }
        
        internal static string Unauthorized {
            get {
                return ResourceManager.GetString(global::pg.ihs(86693), resourceCulture);
            }
        }
        
        internal static string UnsupportedMediaType {
            get {
                return ResourceManager.GetString(global::pg.ihs(86604), resourceCulture);
            }
        }
        
        internal static string UpgradeRequired {
            get {
                return ResourceManager.GetString(global::pg.ihs(86627), resourceCulture);
            }
        }
        
        internal static string UseProxy {
            get {
                return ResourceManager.GetString(global::pg.ihs(86640), resourceCulture);
            }
        }
        
        internal static string Unused {
            get {
                return ResourceManager.GetString(global::pg.ihs(86556), resourceCulture);
            }
        }
    }
}
