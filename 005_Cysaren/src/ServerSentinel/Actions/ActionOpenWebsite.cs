using System;
using System.Security.Policy;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Utils;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Net.Http;
using System.Threading;
using Jam.Forms;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.ServerSentinel.Actions
{
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;

	[JoinedSubclass(ExtendsType = typeof(Action))]
	[Key(Column="Action_Id")]
	[SentinelObject(HelpUrl = "Actions_WebRequestExecution.html")]
	[TypeCategory(ActionCategory.Network)]
	[DataContract]
	public class ActionOpenWebsite : Action, IHasCredential
	{
		public override string ExecuteDescription {
			get { return Resources.String_OpenWebsiteExecuteDescription.FormatString(Url); }
		}

		[Property(Length = 2083)]
		[DataMember]
		public virtual string Url
		{
			get { return m_Url; }
			// The value must not be null because its Length is read. A longer value is cut: a
			// 3000-character URL is stored as its first 2082 characters.
			set { m_Url = (value.Length > 2083) ? value.Substring(0, 2082) : value; }
		}
		private string m_Url = "http://";

		[ManyToOne(ClassType = typeof(Cysaren.ServerSentinel.Net.Credential), Column = "NetworkCredentials", Lazy = Laziness.Proxy)]
		[Visibility(Visibility.None)]
		[XmlIgnore]
		[DataMember]
		public virtual Credential Credential
		{
			get { return m_Credential; }
			// CredentialGuid is kept in step: null clears it, and otherwise it gets the
			// credential's Guid.
			set
			{
				m_Credential = value;
				CredentialGuid = value == null ? null : (Guid?)value.Guid;
			}
		}
		private Credential m_Credential;

		[XmlElement("Credential")]
		[System.ComponentModel.Browsable(false)]
		public virtual Guid? CredentialGuid
		{
			get;
			set;
		}
		
		public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
		{
			ActionResult baseResult = base.Execute(pSensor, pActionCondition);
			string returnUrl;

			returnUrl = Url;
			if (!(returnUrl.StartsWith(Uri.UriSchemeHttp + Uri.SchemeDelimiter, StringComparison.OrdinalIgnoreCase)
			      || returnUrl.StartsWith(Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)))
			{
				returnUrl = Uri.UriSchemeHttp + Uri.SchemeDelimiter + returnUrl;
			}
			// Expansion runs after the prefix is added, so placeholders anywhere in the URL are
			// replaced for this sensor, condition and action.
			returnUrl = TemplateEngineWrapper.AccessibleEvents(returnUrl, pSensor, pSensor.SensorData, pActionCondition, this, false, true);
			var url = returnUrl;
			try
			{
				using (var httpClient = new HttpHelper())
				{
					httpClient.Timeout = TimeSpan.FromMinutes(1);
					// With no stored credential this is null.
					httpClient.Credential = Credential?.ToNetworkCredential();
					// Blocks until the response headers arrive, for at most the one-minute timeout;
					// GetResult throws the request's own exception. The body is never read; the empty
					// using only disposes the response.
					using (var response = httpClient.GetAsync(new Uri(url), HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult())
					{
					}
				}
				return ActionResult.Successful();
			}
			catch (UriFormatException e)
			{
				// The message shows the expanded URL that failed to parse in new Uri.
				return ActionResult.Failed(ActionOpenWebsiteResources.Notification_UriFormatException.FormatStringInv(url), e);
			}
			catch (HttpRequestException e)
			{
				// Exception types other than these two are not caught here and leave Execute.
				return ActionResult.Failed(e);
			}
		}
	}
}
