// Stand-in for Independentsoft.Exchange.Service (the library is not served): an Exchange Web Services client
// with the one call the Outlook task action makes, CreateItem. It posts an EWS CreateItem SOAP 1.1 request to
// the service URL with the given credentials; an error answer comes out as ServiceRequestException, a network
// or HTTP failure without a SOAP answer as WebException.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Independentsoft.Exchange
{
	/// <summary>
	/// One Exchange Web Services endpoint (e.g. https://server/ews/Exchange.asmx) and the credentials to call it with.
	/// </summary>
	public class Service
	{
		#region Constants

		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private static readonly XNamespace Types = "http://schemas.microsoft.com/exchange/services/2006/types";
		private static readonly XNamespace Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";

		#endregion

		#region Constructor

		public Service(string pUrl, ICredentials pCredentials)
		{
			if (string.IsNullOrEmpty(pUrl))
				throw new ArgumentNullException("pUrl");
			Url = pUrl;
			Credentials = pCredentials;
			Timeout = 100000;
		}

		#endregion

		#region Properties

		public string Url { get; private set; }

		public ICredentials Credentials { get; private set; }

		/// <summary>Request timeout in milliseconds.</summary>
		public int Timeout { get; set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Saves <paramref name="pItem"/> in <paramref name="pFolder"/> (null: the server's default folder for the
		/// item type in the caller's own mailbox).
		/// </summary>
		/// <exception cref="ServiceRequestException">The server answered with an error.</exception>
		/// <exception cref="WebException">The server could not be reached or gave no SOAP answer.</exception>
		public void CreateItem(Item pItem, FolderId pFolder)
		{
			if (pItem == null)
				throw new ArgumentNullException("pItem");

			XElement lCreateItem = new XElement(Messages + "CreateItem");
			StandardFolderId lStandardFolder = pFolder as StandardFolderId;
			if (lStandardFolder != null)
			{
				XElement lFolderId = new XElement(Types + "DistinguishedFolderId", new XAttribute("Id", lStandardFolder.Folder.ToString().ToLowerInvariant()));
				if (lStandardFolder.Mailbox != null && !string.IsNullOrEmpty(lStandardFolder.Mailbox.EmailAddress))
					lFolderId.Add(new XElement(Types + "Mailbox", new XElement(Types + "EmailAddress", lStandardFolder.Mailbox.EmailAddress)));
				lCreateItem.Add(new XElement(Messages + "SavedItemFolderId", lFolderId));
			}
			lCreateItem.Add(new XElement(Messages + "Items", ItemToXml(pItem)));

			XDocument lAnswer = Post(lCreateItem, "CreateItem");
			XElement lResponse = lAnswer.Descendants(Messages + "CreateItemResponseMessage").FirstOrDefault();
			if (lResponse == null)
				throw new ServiceRequestException("The server sent no CreateItem response.", lAnswer.ToString());
			string lClass = (string)lResponse.Attribute("ResponseClass");
			if (!string.Equals(lClass, "Success", StringComparison.Ordinal))
			{
				string lText = (string)lResponse.Element(Messages + "MessageText") ?? (string)lResponse.Element(Messages + "ResponseCode") ?? lClass;
				throw new ServiceRequestException(lText, lAnswer.ToString());
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// The EWS item element; elements follow the order of the EWS schema (ItemType, then TaskType).
		/// </summary>
		private static XElement ItemToXml(Item pItem)
		{
			Task lTask = pItem as Task;
			if (lTask == null)
				throw new NotSupportedException("Only tasks can be created.");

			XElement lElement = new XElement(Types + "Task");
			if (pItem.Subject != null)
				lElement.Add(new XElement(Types + "Subject", pItem.Subject));
			if (pItem.Body != null)
				lElement.Add(new XElement(Types + "Body", new XAttribute("BodyType", pItem.Body.Type == BodyType.HTML ? "HTML" : "Text"), pItem.Body.Text));
			if (pItem.Importance != Importance.None)
				lElement.Add(new XElement(Types + "Importance", pItem.Importance.ToString()));
			if (pItem.ReminderIsSet)
			{
				lElement.Add(new XElement(Types + "ReminderDueBy", FormatDate(pItem.ReminderDueBy)));
				lElement.Add(new XElement(Types + "ReminderIsSet", "true"));
			}
			if (lTask.DueDate != DateTime.MinValue)
				lElement.Add(new XElement(Types + "DueDate", FormatDate(lTask.DueDate)));
			// Owner is not sent: Exchange sets a task's owner to the mailbox that holds it.
			if (lTask.StartDate != DateTime.MinValue)
				lElement.Add(new XElement(Types + "StartDate", FormatDate(lTask.StartDate)));
			return lElement;
		}

		/// <summary>
		/// xs:dateTime in UTC; an unspecified kind is taken as UTC already.
		/// </summary>
		private static string FormatDate(DateTime pDate)
		{
			DateTime lUtc = pDate.Kind == DateTimeKind.Local ? pDate.ToUniversalTime() : pDate;
			return lUtc.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Posts one SOAP request and returns the answer; a SOAP fault becomes ServiceRequestException.
		/// </summary>
		private XDocument Post(XElement pBody, string pAction)
		{
			XDocument lEnvelope = new XDocument(
				new XElement(Soap + "Envelope",
				             new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
				             new XAttribute(XNamespace.Xmlns + "t", Types.NamespaceName),
				             new XAttribute(XNamespace.Xmlns + "m", Messages.NamespaceName),
				             new XElement(Soap + "Header", new XElement(Types + "RequestServerVersion", new XAttribute("Version", "Exchange2007_SP1"))),
				             new XElement(Soap + "Body", pBody)));
			byte[] lContent = new UTF8Encoding(false).GetBytes(lEnvelope.Declaration + lEnvelope.ToString(SaveOptions.DisableFormatting));

			HttpWebRequest lRequest = (HttpWebRequest)WebRequest.Create(Url);
			lRequest.Method = "POST";
			lRequest.ContentType = "text/xml; charset=utf-8";
			lRequest.Headers.Add("SOAPAction", "\"" + Messages.NamespaceName + "/" + pAction + "\"");
			lRequest.Credentials = Credentials;
			lRequest.Timeout = Timeout;
			lRequest.ContentLength = lContent.Length;
			using (Stream lStream = lRequest.GetRequestStream())
				lStream.Write(lContent, 0, lContent.Length);

			string lText;
			try
			{
				using (HttpWebResponse lResponse = (HttpWebResponse)lRequest.GetResponse())
					lText = ReadText(lResponse);
			}
			catch (WebException e)
			{
				// A SOAP fault comes with HTTP 500; anything else stays a WebException.
				HttpWebResponse lResponse = e.Response as HttpWebResponse;
				if (lResponse == null)
					throw;
				string lErrorText = ReadText(lResponse);
				XDocument lFault = TryParse(lErrorText);
				XElement lFaultElement = lFault == null ? null : lFault.Descendants(Soap + "Fault").FirstOrDefault();
				if (lFaultElement == null)
					throw;
				throw new ServiceRequestException((string)lFaultElement.Element("faultstring") ?? e.Message, lErrorText, e);
			}

			XDocument lAnswer = TryParse(lText);
			if (lAnswer == null)
				throw new ServiceRequestException("The server's answer is not XML.", lText);
			XElement lSoapFault = lAnswer.Descendants(Soap + "Fault").FirstOrDefault();
			if (lSoapFault != null)
				throw new ServiceRequestException((string)lSoapFault.Element("faultstring") ?? "SOAP fault", lText);
			return lAnswer;
		}

		private static string ReadText(HttpWebResponse pResponse)
		{
			using (Stream lStream = pResponse.GetResponseStream())
			using (StreamReader lReader = new StreamReader(lStream, Encoding.UTF8))
				return lReader.ReadToEnd();
		}

		private static XDocument TryParse(string pText)
		{
			try
			{
				return string.IsNullOrEmpty(pText) ? null : XDocument.Parse(pText);
			}
			catch (System.Xml.XmlException)
			{
				return null;
			}
		}

		#endregion
	}
}
