/*
 * Holds what one HTTP sensor check records: the status, headers, checksum, received byte count,
 * the response body and a result string. Its setters bound what gets stored: string setters pass
 * values through Truncate, and the body is capped at 1 MiB. Content turns the body into text. If
 * the lazily loaded body cannot be read, it reloads it through FetchAll first. The
 * GenerateInterface overloads build an instance of a generated subclass that the code generator
 * describes from a parsed result, and move this object's data into it. ToString and ToHtml list
 * properties marked visible Always, sorted by name.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Cysaren.DataModel;
    using Cysaren.DataModel.Attributes;
    using Cysaren.DataModel.CodeGeneration;
    using Cysaren.DataModel.Interfaces;
    using Cysaren.DataModel.Service;
    using Cysaren.DataModel.Utils;
    using Cysaren.ExtensionMethods;
    using Jam.TemplateEngine;
    using NHibernate;
    using NHibernate.Linq;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Serialization;

    /// <summary>
    /// Data-contract entity: only members marked DataMember are serialized, so derived text
    /// properties such as Content and ChecksumAsString are recomputed from the stored bytes instead
    /// of being sent.
    /// </summary>
    [DataContract]
    public class HttpSensorData : NetworkSensorData, IUseLaziness, IGenerateSubClassInterface
    {
        // BEGIN constants for properties of the generated subclass

        private const string PdHttpStatusCode                       = "HttpStatusCode";
        /// <summary>
        /// These names are the keys handed to the TemplateEngineSource attributes below, so
        /// renaming one changes how templates refer to that property.
        /// </summary>
        private const string PdHttpStatusDescription                = "HttpStatusDescription";
        private const string PdContentType                          = "ContentType";
        private const string PdContentLength                        = "ContentLength";
        private const string PdResponseCharacterSet                 = "ResponseCharacterSet";
        private const string PdChecksumAsString                     = "ChecksumAsString";
        private const string PdContent                              = "Content";
        private const string PdHttpSensorDataLastModified           = "HttpSensorDataLastModified";
        private const string PdResult                               = "Result";
        private const string PdReceivedBytes                        = "ReceivedBytes";

        // END constants for properties of the generated subclass

        private string _codeGeneratorSpecification;
        /// <summary>
        /// Raw response body, at most 1 MiB because of the ContentBytes setter; Content decodes it
        /// on demand.
        /// </summary>
        private byte[] _contentBytes;
        private string _contentType;
        private string _httpStatusDescription;
        private string _responseCharacterSet;
        private byte[] _checksum;
        private long? _contentLength;
        private HttpStatusCode _httpStatusCode;
        private DateTime? _lastModified;
        private long? _receivedBytes;
        /// <summary>
        /// Backing bytes for Result, holding the string as UTF-16 little-endian (Encoding.Unicode).
        /// </summary>
        private byte[] _resultBytes;

        [DataMember]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [ReadOnly(true)]
        virtual public byte[]                   Checksum
        {
            get
            {
                return _checksum;
            }
            set
            {
                _checksum = value;
            }
        }

        [TemplateEngineSource(typeof(HttpSensorData), PdChecksumAsString, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        virtual public string                   ChecksumAsString
        {
            get
            {
                // No checksum gives null rather than an empty string.
                if (Checksum == null)
                {
                    return null;
                }
                var stringBuilder = new StringBuilder();
                byte[] x = Checksum;
                // Each byte becomes two lowercase hex digits, so the bytes 0x0A, 0xFF give "0aff"
                // and a 16-byte checksum gives 32 characters.
                for (int i = 0; i < x.Length; ++i)
                {
                    var digit = x[i];
                    stringBuilder.Append(String.Format(CultureInfo.CurrentCulture, "{0:x2}", digit));
                }
                return stringBuilder.ToString();
            }
        }

        [Browsable(false)]
        [Visibility(Visibility.None)]
        virtual public string                   CodeGeneratorSpecification
        {
            get 
            { 
                return this._codeGeneratorSpecification; 
            }
            set
            {
                // Passed through Truncate with a limit of 1024 before storing, like the other
                // string setters use 30, 255 and 10.
                this._codeGeneratorSpecification = value.Truncate(1024);
            }
        }

		[TemplateEngineSource(typeof(HttpSensorData), PdContent, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Visibility(Visibility.ConditionOnly)]
        virtual public string                   Content
        {
            get
            {
                // With NHibernate lazy loading, the first read of ContentBytes can throw
                // LazyInitializationException when the owning session is gone; the catch below
                // recovers from that case only.
                try
                {
                    if (ContentBytes == null)
                    {
                        return null;
                    }
                }
                catch (NHibernate.LazyInitializationException)
                {
                    // FetchAll opens its own session, loads this row by Id and already copies
                    // ContentBytes onto this instance; the assignment after it stores the same
                    // bytes again.
                    var source = (HttpSensorData)FetchAll();
                    ContentBytes = source.ContentBytes;
                    if (ContentBytes == null)
                    {
                        return null;
                    }
                }
                // Only bodies whose content type contains "text" are decoded. string.Contains is
                // ordinal, so "text/html" qualifies, while "application/json" and "Text/HTML"
                // return null.
                if (ContentType == null || !ContentType.Contains("text"))
                {
                    return null;
                }
                // A declared charset takes priority over any byte order mark. Encoding.GetEncoding
                // throws for a name it does not know.
                if (ResponseCharacterSet.IsNotNullOrEmpty())
                {
                    var encoding = Encoding.GetEncoding(ResponseCharacterSet);
                    return encoding.GetString(ContentBytes);
                }

                // Without a charset, decoding depends on a byte order mark, and GetByteOrderMark
                // throws for fewer than 4 bytes, so shorter bodies return null here. The mark is
                // not stripped: a UTF-8 body starting EF BB BF decodes with a leading U+FEFF
                // character.
                if (ContentBytes.Length >= 4)
                {
                    var charSet = GetByteOrderMark(ContentBytes);
                    return charSet == null ? null : charSet.GetString(ContentBytes);
                }
                return null;
            }
        }

        [DataMember]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        virtual public byte[]                   ContentBytes
        { 
            get 
            { 
                return _contentBytes; 
            }
            set
            {
                // Bodies over 1 MiB (1,048,576 bytes) are cut to their first 1 MiB in a new array;
                // a 2,000,000-byte body keeps bytes 0 to 1,048,575. Null and smaller arrays are
                // stored as the same reference.
                if (value != null && value.Length > (1024 * 1024))
                {
                    _contentBytes = new byte[1024 * 1024];
                    Array.Copy(value, _contentBytes, 1024 * 1024);
                    return;
                }
                _contentBytes = value; 
            }
        }

        [DataMember]
        [ReadOnly(true)]
        [Validation (Minimum="0")]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdContentLength, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
		[TypeConverter(typeof(FormattedCounterTypeConverter))]
        virtual public long?                    ContentLength
        {
            get
            { 
                return _contentLength; 
            }
            set
            {
                _contentLength = value;
            }
        }

		[DataMember]
        [ReadOnly(true)]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdContentType, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        virtual public string                   ContentType
        {
            get
            {
                return _contentType;
            }
            set
            {
                // Passed through Truncate with a limit of 30 before storing.
                this._contentType = value.Truncate(30);
            }
        }

        [ImportantProperty]
		[DataMember(EmitDefaultValue=false)]
		[ReadOnly(true)]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdHttpStatusCode, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
		[TypeConverter(typeof(Cysaren.DataModel.Attributes.EnumLocalizationConverter))]
        virtual public HttpStatusCode           HttpStatusCode
        {
            get
            { 
                return _httpStatusCode; 
            }
            set
            {
                _httpStatusCode = value;
            }
        }

        [Browsable(false)]
        [DataMember]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdHttpStatusDescription, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Visibility(Visibility.None)]
        virtual public string                   HttpStatusDescription
        {
            get
            {
                return _httpStatusDescription;
            }
            set
            {
                this._httpStatusDescription = value.Truncate(255);
            }
        }

        [DataMember]
		[ReadOnly(true)]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdHttpSensorDataLastModified, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        virtual public DateTime?                LastModified
        {
            get
            { 
                return _lastModified; 
            }
            set
            { 
                _lastModified = value; 
            }
        }

		[DataMember]
        [ReadOnly(true)]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdReceivedBytes, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
		[TypeConverter(typeof(FormattedCounterTypeConverter))]
        virtual public long?                    ReceivedBytes
        {
            get
            { 
                return _receivedBytes; 
            }
            set
            { 
                _receivedBytes = value; 
            }
        }

		[DataMember]
        [ReadOnly(true)]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdResponseCharacterSet, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        virtual public string                   ResponseCharacterSet
        {
            get 
            { 
                return this._responseCharacterSet; 
            }
            set
            {
                this._responseCharacterSet = value.Truncate(10);
            }
        }

        [Browsable(false)]
		[ReadOnly(true)]
		
		[TemplateEngineSource(typeof(HttpSensorData), PdResult, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Visibility(Visibility.None)]
        virtual public string                   Result
        {
            // Decodes ResultBytes as UTF-16 little-endian, the same encoding the setter uses, so a
            // value round-trips unchanged.
            get
            {
                var resultBytesLocal = ResultBytes;
                return resultBytesLocal == null ? null : Encoding.Unicode.GetString(resultBytesLocal);
            }
            set
            {
                ResultBytes = Encoding.Unicode.GetBytes(value);
            }
        }

        [Browsable(false)]
        [DataMember]
        [Visibility(Visibility.None)]
        [ReadOnly(true)]
        virtual public byte[]                   ResultBytes
        {
            get
            {
                return _resultBytes;
            }
            set
            {
                _resultBytes = value;
            }
        }

        /// <summary>
        /// Uses the stored Result. A null or empty Result hands back this instance unchanged.
        /// </summary>
        virtual public SensorData               GenerateInterface()
        {
            return GenerateInterface(Result);
        }

        virtual public SensorData               GenerateInterface(string pResult)
        {
            // With no result text there is nothing to generate a subclass from, so the caller gets
            // this object itself.
            if (string.IsNullOrEmpty(pResult))
            {
                return this;
            }

            // The parsed result decides the class specifier. The code generator creates an
            // instance of the matching subclass. The properties declared on HttpSensorData are
            // shallow-copied into it, and then the specifier's own property data is applied, so
            // whatever ApplyData writes is set after the copy.
            var classSpecifier = HttpSensor.CreateClassSpecifier(new GeneratedValueList(pResult));
            var dataInstance   = (HttpSensorData)CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, DataOrigin);
            DataOperation.ShallowCopyObject<SensorData>(this, typeof(HttpSensorData), dataInstance, null);
            classSpecifier.ApplyData(dataInstance, classSpecifier.PropertyDefinitionData);
            return dataInstance;
        }

        /// <summary>
        /// pSensorData is the source of the base values. pResult must be non-null, otherwise this
        /// instance is returned and pSensorData is ignored.
        /// </summary>
        virtual public SensorData               GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
        {
            if (pResult == null)
            {
                return this;
            }

            var classSpecifier = HttpSensor.CreateClassSpecifier(pResult);
            var dataInstance   = (HttpSensorData)CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, DataOrigin);
            // Unlike the string overload, the property data comes from ClassSpecifierParsedHttp
            // parsing pResult, not from classSpecifier.PropertyDefinitionData.
            classSpecifier.ApplyData(dataInstance, ClassSpecifierParsedHttp.GetPropertyDefinitionData(pResult));

            // Copies every public property of pSensorData that the new instance has under the same
            // name and can write. Get-only properties such as Content, ChecksumAsString and
            // Downcast are skipped.
            var myProperties = pSensorData.GetType().GetProperties();
            for (int idx = 0; idx < myProperties.Length; ++idx)
            {
                PropertyInfo pi = myProperties[idx];
                // The value is read before the target is checked, so every getter on pSensorData
                // runs. That includes Content, which may reload the body through FetchAll.
                object value = pi.GetValue(pSensorData, null);
                PropertyInfo localPropertyInfo = dataInstance.GetType().GetProperty(pi.Name);
                if (localPropertyInfo == null || !localPropertyInfo.CanWrite)
                {
                    continue;
                }
                localPropertyInfo.SetValue(dataInstance, value, null);
            }
            return dataInstance;
        }

        /// <summary>
        /// Returns the encoding named by a byte order mark at the start of the body, or null when
        /// none is recognized. The checks run in a fixed order, so the first match wins.
        /// </summary>
        private static Encoding                 GetByteOrderMark(IList<byte> bom)
        {
            if (bom == null)
            {
                throw new ArgumentNullException("bom");
            }


            var count = bom.Count;
            // Four bytes are required because the UTF-32 marks are four bytes long. Content checks
            // the length before calling, so this throw is not reached from there.
            if (count < 4)
            {
                throw new ArgumentException("At least 4 bytes are required!", "bom");
            }

            if (bom[0] == 0xef)
            {
                if (bom[1] == 0xbb)
                {
                    if (bom[2] == 0xbf)
                    {
                        return Encoding.UTF8;
                    }
                }
            }
            
            if (bom[0] == 0xfe && bom[1] == 0xff)
            {
                return Encoding.BigEndianUnicode;
            }

            // FF FE is also how the UTF-32 little-endian mark begins. Excluding a following 00 00
            // lets FF FE 00 00 fall through to the UTF-32 check below instead of being read as
            // UTF-16.
            if (bom[0] == 0xff && bom[1] == 0xfe && !(bom[2] == 0x00 && bom[3] == 0x00))
            {
                return Encoding.Unicode;
            }

            // Big-endian UTF-32 is looked up by name because Encoding has no static property for
            // it.
            if (bom[0] == 0x00 && bom[1] == 0x00 && bom[2] == 0xfe && bom[3] == 0xff)
            {
                return Encoding.GetEncoding("UTF-32BE");
            }

            if (bom[0] == 0xff && bom[1] == 0xfe && bom[2] == 0x00 && bom[3] == 0x00)
            {
                return Encoding.UTF32;
            }

            // Only the first three bytes are compared for UTF-7.
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76)
            {
                return Encoding.UTF7;
            }

            // No recognized mark, so the caller returns null instead of guessing an encoding.
            return null;
        }

        /// <summary>
        ///   Returns a string containing the values of the properties of the object, <i>limited to those visible in general</i>.
        /// </summary>
        /// <returns>
        ///   A textual description of the content of the object.
        /// </returns>
        public override string                  ToString()
        {
            // Lists the properties whose Visibility check passes for Always, sorted by name,
            // skipping GeneratorSpecifier. Each appears as "DisplayName = value" on its own line,
            // and a null value prints as nothing after "=".
            var result = string.Empty;

            PropertyInfo[] myProperties = this.GetType().GetProperties();
            foreach (PropertyInfo pi in myProperties.OrderBy(i => i.Name))
            {
                if (!(VisibilityAttribute.CheckForVisibility(pi, Visibility.Always)))
                {
                    continue;
                }
                if (pi.Name.Equals("GeneratorSpecifier"))
                {
                    continue;
                }
                string value           = string.Format(CultureInfo.CurrentCulture, "{0} = {1}", pi.GetDisplayName(), (pi.GetValue(this, null)));
                result                += value + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        ///   Returns a string containing the values of the properties of the object, <i>limited to those visible in general</i>.
        /// </summary>
        /// <returns>
        ///   A HTML description of the content of the object.
        /// </returns>
        public override string                  ToHtml()
        {
            // Same selection and order as ToString. Values come from TemplateEngineWrapper's
            // formatting, properties whose formatted value is empty are left out, and each value
            // is HTML-encoded before going into a bold-labelled paragraph.
            var result = @"<div>";

            PropertyInfo[] myProperties = GetType().GetProperties();
            foreach (PropertyInfo pi in myProperties.OrderBy(i => i.Name))
            {
                if (pi.Name.Equals("GeneratorSpecifier"))
                {
                    continue;
                }
                if (!(VisibilityAttribute.CheckForVisibility(pi, Visibility.Always)))
                {
                    continue;
                }
                var value = TemplateEngineWrapper.GetFormattedValue(pi, this).ToString();
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                result += @"<p>";
                result += @"<b>" + pi.GetDisplayName() + @"</b>:" + WebUtility.HtmlEncode(value) + @"<br />";
                result += @"</p>";
            }

            // When a data origin is attached and its comment is not empty, that comment is
            // appended as a final HTML-encoded entry.
            if (DataOrigin != null)
            {
                if (!string.IsNullOrEmpty(DataOrigin.CommentAsString))
                {
                    result += @"<p><b>DataOrigin_Comment</b>:" + WebUtility.HtmlEncode(DataOrigin.CommentAsString) + @"<br />";
                }
            }
            result     += @"</div>";
            return result;
        }

        /// <summary>
        /// The session lives only for this call. The entity it returns is detached afterwards, so
        /// its own lazy members cannot be loaded later.
        /// </summary>
        virtual public SensorData FetchAll()
        {
            using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                return FetchAll(session);
            }
        }

        virtual public SensorData FetchAll(ISession pSession)
        {
            SensorData dataInstance;
            // The read runs in a read-committed transaction on the caller's session, and this
            // overload leaves that session open.
            using (ITransaction transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Looks up the stored row with this object's Id. First throws
                // InvalidOperationException when no such row exists, for example for an entity
                // that has not been saved.
                var source = pSession.Query<HttpSensorData>().Where(si => si.Id == this.Id);
                var currentEntity = source.First();
                // Copying the bytes onto this instance is what lets Content's catch block go on
                // after the reload.
                this.ContentBytes = source.First().ContentBytes;
                dataInstance = currentEntity;
            }
            return dataInstance;
        }

        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        virtual public SensorData                                   Downcast
        {
            // Returns this object itself, typed as SensorData.
            get 
            { 
                return this;
            }
        }
    }
}
