/*
 * Monitors one web address: Check fetches the URL over HTTP(S), optionally reads and hashes part
 * or all of the body, runs the configured regular expressions over the content, and stores the
 * outcome as a new HttpSensorData whose concrete type comes from a generated class specifier.
 * AnalizeResponse performs the request and delegates body reading to AnalyzeResponseStream, which
 * decompresses gzip or deflate content through DecompressContent. CreateClassSpecifier turns the
 * list of extracted names and value types into a stable hashed class name, and ClassSpecification
 * remembers the first such list so later checks and StartClassSpecification reuse the same layout.
 * SettingsInvalid validates the URL and the uniqueness of expression names and caches the hints
 * that SettingsHints returns. Before persisting, downloaded content bytes are dropped in service
 * mode unless PersistContent is set.
 */
namespace Cysaren.ServerSentinel.Sensors {
    using Attributes;
    using Conditions;
    using Configuration;
    using Cysaren.ExtensionMethods;
    using Cysaren.DataModel;
    using NHibernate.Mapping.Attributes;
    using Jam.Diagnostics.Logging;
    using Cysaren.DataModel.Attributes;
    using Cysaren.DataModel.CodeGeneration;
    using Cysaren.DataModel.Interfaces;
    using Cysaren.DataModel.Sensors;
    using Cysaren.DataModel.Utils.Enums;
    using NHibernate.Type;
    using Net;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Text.RegularExpressions;
    using HttpHelper = Utils.HttpHelper;
	using System.Xml.Serialization;
    using System.Net.Http;
    using ServerSentinel.Properties;
    using Jam.TemplateEngine;

    /// <summary>Checks if a given URL can be reached by HTTP(S).</summary>
    [DataContract]
    [JoinedSubclass(0, ExtendsType = typeof(NetworkSensor))]
    [Key(1, Column="NetworkSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_HttpSensor.html")]
    [TypeCategory(ServerSentinel.Group.SensorCategory.Network)]
    public class HttpSensor : NetworkSensor, IProvideInitialSetup, IUseCodeGeneration, IHasCredential, IHasCredential<Net.Credential>, IHasCredentialReadOnly<Net.Credential>, IDescriptive {

		/// <summary>Название проперти, отвечающей за URL.</summary>
		public const string cPropertyURL = "URL";

		/// <summary>Название проперти, отвечающей за продолжение подключения.</summary>
		public const string cPropertyConnectionKeepAlive = "ConnectionKeepAlive";

		/// <summary>Название проперти, отвечающей за количество загружаемых байт.</summary>
		public const string cPropertyDownloadBytes = "DownloadBytes";

		/// <summary>Название проперти, отвечающей за размер загрузки в Кб.</summary>
		public const string cPropertyDownloadKiloBytes = "DownloadKilobytes";

		/// <summary>Название проперти, отвечающей за хэш-функцию.</summary>
		public const string cPropertyHashFunction = "HashFunction";

		/// <summary>Название проперти, отвечающей за необходимость сохранения контента.</summary>
		public const string cPropertyPersistContent = "PersistContent";
        /// <summary>Название проперти, отвечающей за список разборщиков регулярными выражениями.</summary>
        public const string cPropertyParserList = "RegularExpressions";

        /// <summary>
        /// Regex definitions are a set; names are expected to be unique, which SettingsInvalid
        /// reports but does not enforce.
        /// </summary>
        [DataMember]
        private ICollection<HttpSensorRegularExpression> m_RegularExpressions = new HashSet<HttpSensorRegularExpression>();
        private string m_ClassSpecification;
        private bool m_PersistContent;
        private string m_Url = string.Empty;

        private bool m_ConnectionKeepAlive;
        /// <summary>
        /// Default timeout in seconds; the Timeout getter also falls back to this value for
        /// non-positive settings.
        /// </summary>
        private int m_Timeout = 60;
        private Net.Credential m_Credential;
        private Guid? m_CredentialGuid;
        private int m_DownloadBytes;
        private DownloadRange m_DownloadRange;
        private HashFunction m_HashFunction;
        /// <summary>
        /// Per-match limit passed to each Regex in Check, so one slow pattern against a large page
        /// ends in a WARNING result instead of blocking the check.
        /// </summary>
        private static readonly TimeSpan RegexTimeout = TimeSpan.FromSeconds(10);

        /// <summary>Возвращает или задает загружаемый кусок Кб.</summary>
        [Category("3 HttpSensor")]
        [XmlIgnore]
        public virtual int DownloadKiloBytes {
            // Positive byte counts are shifted down by 10 bits and round down, e.g. 3000 bytes
            // reads as 2 KB; zero and negative values pass through unchanged, so -1 stays -1.
            get { return DownloadBytes <= 0 ? DownloadBytes : DownloadBytes >> 10; }
            // Positive kilobytes are multiplied by 1024 (5 becomes 5120); zero and negatives are
            // stored as is.
            set { DownloadBytes = value > 0 ? value << 10 : value; }
        }

        /// <summary>Возвращает присоединенные к сенсору данные ответа.</summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual HttpSensorData HttpSensorData { get { return (HttpSensorData)SensorData; } }

        /// <summary>Выдает краткую информацию об объекте в одну строку.</summary>
        public override string Information {
            // A null URL is shown as the shared "nothing" text instead of an empty slot.
            get { return string.Format(CultureInfo.CurrentCulture, HttpSensorResources.String_HttpSensorInformation, URL ?? Resources.Nothing); }
        }

        /// <summary>Ответ парсера: регулярное выражение, применяемое к ответу сайта.</summary>
        [Set(0, Table = "HttpSensor_RegularExpressions", Lazy = CollectionLazy.Extra, Access = "nosetter.pascalcase-m-underscore", Fetch = CollectionFetchMode.Subselect), Key(1), CompositeElement(2, ClassType = typeof(HttpSensorRegularExpression)), Property(3, Name = "Name", Length = 1024), Property(4, Name = "RegularExpression", Length = 1024), XmlIgnore]
        public virtual ICollection<HttpSensorRegularExpression> RegularExpressions {
            get { return m_RegularExpressions; }
        }

        /// <summary>Gets or sets an array for serialization.</summary>
        [XmlArray(ElementName = "RegularExpressions")]
        public virtual HttpSensorRegularExpression[] RegularExpressionsSerializable {
            // Returns a snapshot array, so changing the array does not change the set.
            get { return RegularExpressions.ToArray(); }
            set {
                if (value == null) return;
                // Adds to whatever the set already holds rather than replacing it; a null array is
                // ignored.
                RegularExpressions.AddRange(value);
            }
        }

        /// <summary>Gets or sets the class specifier for this sensor.</summary>
        [Property(Length = 1024), System.Runtime.Serialization.DataMember, Visibility(Visibility.None), Browsable(false)]
        public virtual string ClassSpecification {
            get { return m_ClassSpecification; }
            // Truncated to the 1024-character column length declared in the mapping.
            set { m_ClassSpecification = value.Truncate(1024); }
        }

        /// <summary>Требует ли пользователь сохранения данных.</summary>
        [DataMember, Visibility(Visibility.None), Browsable(false), Property]
        public virtual bool PersistContent {
            get { return m_PersistContent; }
            set {
                m_PersistContent = value;
                OnPropertyChanged(cPropertyPersistContent);
            }
        }

        /// <summary>Gets or sets the URL.</summary>
        [Category("3 HttpSensor"), DataMember, ImportantProperty, Property(Length = 2083), TemplateEngineSource(nameof(URL), nameof(Sensor))]
        public virtual string URL {
            get { return m_Url; }
            set {
                // Truncated to 2083 characters, the same length the mapping declares for the
                // column.
                m_Url = value.Truncate(2083);
                OnPropertyChanged(cPropertyURL);
            }
        }

		/// <summary>Возвращает или задает режим подключения.</summary>
		[DataMember, Property, Category("3 HttpSensor"), DefaultValue(false)]
        public virtual bool ConnectionKeepAlive {
            get { return m_ConnectionKeepAlive; }
            set {
                // Equal values return early so no change notification fires.
                if (value == m_ConnectionKeepAlive)
                    return;

                m_ConnectionKeepAlive = value;
                OnPropertyChanged(cPropertyConnectionKeepAlive);
            }
        }

		/// <summary>Время ожидания ответа от сервера (в секундах).</summary>
		[DataMember, Property, DefaultValue(60)]
        public virtual int Timeout {
            get {
                // A zero or negative stored timeout is rewritten to 60 on read, e.g. setting 0
                // then reading yields 60 and the field is updated.
                if (m_Timeout <= 0)
                    m_Timeout = 60;

                return m_Timeout;
            }
            set { m_Timeout = value; }
        }

		/// <summary>Параметры доступа к ресурсу (если ресурс является защищённым).</summary>
		[ManyToOne(0, Column = "NetworkCredentials", Lazy = Laziness.Proxy, ClassType = typeof(Net.Credential)), XmlIgnore, DataMember, Visibility(Visibility.None), Browsable(false)]
        public virtual Net.Credential Credential {
            get { return m_Credential; }
            set {
                m_Credential = value;
                // Keeps the serialized GUID in step with the referenced credential; assigning null
                // clears it.
                CredentialGuid = value?.Guid;
            }
        }

        /// <summary>Gets or sets a GUID of credentail reference.</summary>
        /// <value>The credential GUID.</value>
        [XmlElement("Credential")]
        public virtual Guid? CredentialGuid { get { return m_CredentialGuid; } set { m_CredentialGuid = value; } }

        /// <summary>Возвращает или задает загружаемые байты, 0 - ничего не загружать.</summary>
        [DefaultValue(0), Property, Category("3 HttpSensor"), TemplateEngineSource(nameof(DownloadBytes), nameof(Sensor)), DataMember]
        public virtual int DownloadBytes {
            get { return m_DownloadBytes; }
            set {
                // Unchanged values skip notification; a real change notifies both the byte and the
                // derived kilobyte properties.
                if (value == m_DownloadBytes) {
                    return;
                }

                m_DownloadBytes = value;
                OnPropertyChanged(cPropertyDownloadBytes);
                OnPropertyChanged(cPropertyDownloadKiloBytes);
            }
        }

		/// <summary>Возвращает или задает диапазон загрузки.</summary>
		[DataMember, Property(TypeType = typeof(EnumStringType<DownloadRange>))]
        public virtual DownloadRange DownloadRange {
            get { return m_DownloadRange; }
            set { m_DownloadRange = value; }
        }

        /// <summary>Тип хешфункции.</summary>
        [ReadOnly(true), Property(TypeType = typeof(EnumStringType<HashFunction>)), DataMember, Category("3 HttpSensor")]
        public virtual HashFunction HashFunction {
            get { return m_HashFunction; }
            set {
                if (m_HashFunction == value) {
					return;
				}

                m_HashFunction = value;
                OnPropertyChanged(cPropertyHashFunction);
            }
        }

        /// <summary>Выдает ошибки к которым привел данный объект.</summary>
        public override SettingsStatus SettingsInvalid {
            get {
                // The base status is only used when this class finds nothing wrong itself.
                SettingsStatus lBaseValue = base.SettingsInvalid;

                List<string> lMessage = new List<string>();

                // Hints from the base class are carried over so the combined list replaces
                // m_SettingsHints below.
                foreach (string lHint in base.SettingsHints) {
                    lMessage.Add(lHint);
                }

                SettingsStatus lReturnValue = SettingsStatus.Valid;

                try {
                    if (string.IsNullOrEmpty(URL)) {
                        lMessage.Add(HttpSensorResources.Hint_InvalidURL);
                        lReturnValue = SettingsStatus.Invalid;
                    } else {
                        // The Uri is built only for validation; a malformed or scheme-less string
                        // throws UriFormatException, caught below.
                        Uri lUrl = new Uri(URL);
                    }
                }
                catch (UriFormatException ex) {
                    lMessage.Add(HttpSensorResources.Hint_InvalidURL);
                    lMessage.Add(ex.Message);
                    lReturnValue = SettingsStatus.Invalid;
                }

                Dictionary<string, string> lDictionary = new Dictionary<string, string>();

                // Duplicate names are reported once per extra occurrence, e.g. three expressions
                // named "A" add two hints.
                foreach (HttpSensorRegularExpression lRegularExpression in RegularExpressions) {
                    if (lDictionary.ContainsKey(lRegularExpression.Name)) {
                        lMessage.Add(HttpSensorResources.Hint_PleaseDefineUniqueNames.FormatString(lRegularExpression.Name));
                        lReturnValue = SettingsStatus.Invalid;
                    } else {
                        lDictionary.Add(lRegularExpression.Name, string.Empty);
                    }
                }

                // SettingsHints only reflects the last evaluation of this property, so it must be
                // read after SettingsInvalid.
                m_SettingsHints = lMessage.ToArray();

                // An own Invalid result overrides the base status; otherwise the base status is
                // returned.
                return lReturnValue == SettingsStatus.Valid ? lBaseValue : lReturnValue;
            }
        }

        /// <summary>Gets the hints about the settings.</summary>
        [Browsable(false)]
        public override IEnumerable<string> SettingsHints {
            get { return m_SettingsHints; }
        }

        /// <summary>Gets a task timeout in milliseconds.</summary>
        /// <value>The task timeout in milliseconds.</value>
        public override int TaskTimeout => 120000;

        /// <summary>
        /// Starts empty so SettingsHints never yields null before SettingsInvalid has been
        /// evaluated.
        /// </summary>
        private string[] m_SettingsHints = new string[0];

        /// <summary>Создает новый экземпляр сенсора.</summary>
        public HttpSensor() {
            // Hooks persistence so content can be stripped before saving (see OnBeforePersist).
            BeforePersist += OnBeforePersist;
        }

        /// <summary>
        /// Добавляем к коллекции
        /// </summary>
        public virtual void AddItemToList(HttpSensorRegularExpression pNewItem) {
            RegularExpressions.Add(pNewItem);
            OnPropertyChanged(cPropertyParserList);
        }

        /// <summary>Копирует все свойства сенсора в другой сенсор, включая данные сенсора.</summary>
        /// <param name="pDestinationSensor">Сенсор, в который необходимо скопировать свойства.</param>
        public override void CopyTo(Sensor pDestinationSensor) {
            // Locks this sensor first and then the destination while copying.
            lock (this) {
                lock (pDestinationSensor) {
                    base.CopyTo(pDestinationSensor);

                    // A destination that is not an HttpSensor throws InvalidCastException after
                    // the base properties have already been copied.
                    HttpSensor lDestination = (HttpSensor)pDestinationSensor;
                    // A new set is created so the two sensors do not share one collection
                    // instance.
                    lDestination.m_RegularExpressions = new HashSet<HttpSensorRegularExpression>(m_RegularExpressions);
                }
            }
        }

        /// <summary>Создает дефолтное условие для сенсора.</summary>
        public override Condition CreateDefaultCondition() {
            ConditionRelation conditionRelation = new ConditionRelation();
            // The default condition compares a value against HttpStatusCode.OK (200) with
            // inequality, and the relation sends the default mail action.
            conditionRelation.Criterion = new BinaryCriterion(ygs.hwv(43954), BinaryOperator.Inequality, HttpStatusCode.OK);
            conditionRelation.Description = string.Format(CultureInfo.CurrentCulture, Resources.String_Arg0OfArg1RequiredFor, Name, GetType().Name);
            conditionRelation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return conditionRelation;
        }

        /// <summary>Производит проверку сайта на доступность.</summary>
        public override CheckResult Check() {
            CheckResult lResult;

            try {
                // Performs the request; the exceptions caught at the end of this method come from
                // here.
                HttpSensorData lNewData = AnalizeResponse();

                GeneratedValueList lMatch = new GeneratedValueList();

                // Expressions run only when body content was downloaded: DownloadRange is not
                // Nothing, the byte count is non-negative and the content is not empty.
                if (DownloadKiloBytes >= 0 && this.DownloadRange != DownloadRange.Nothing &&
                    !string.IsNullOrEmpty(lNewData != null ? lNewData.Content : null)) {
                    foreach (HttpSensorRegularExpression lRegularExpression in RegularExpressions) {
                        if (!string.IsNullOrEmpty(lRegularExpression.RegularExpression)) {
                            string lValue = string.Empty;
                            Regex re = null;
                            try {
                                re = new Regex(lRegularExpression.RegularExpression,
                                    RegexOptions.Compiled | RegexOptions.IgnoreCase, RegexTimeout);
                            } catch (ArgumentException ex) {
                                // An invalid pattern ends the whole check with WARNING, so later
                                // expressions are not evaluated and no sensor data is stored.
                                return new CheckResult(HttpSensorResources.Warning_Regex0IsNotCorrect, ex,
                                    SensorStatus.WARNING);
                            }

                            Match lFind;
                            try {
                                lFind = re.Match(lNewData.Content);
                            } catch (RegexMatchTimeoutException ex) {
                                return new CheckResult(HttpSensorResources.Notification_Regex_Timeout.FormatStringInv(lRegularExpression.Name),
                                    ex,
                                    SensorStatus.WARNING);
                            }

                            // Value selection falls back in order: the named group, then group 1,
                            // then the whole match; with no match at all the value is an empty
                            // string.
                            Group lValueGroup = lFind.Groups[ygs.hwv(51058)];

                            if (!lValueGroup.Success)
                                lValueGroup = lFind.Groups[1];

                            if (!lValueGroup.Success)
                                lValueGroup = lFind.Groups[0];

                            lValue = lValueGroup.Value;

                            // The type name is inferred from the captured text, so the same
                            // expression can yield different types across checks and thereby a
                            // different class specifier.
                            lMatch.Add(new GeneratedValue(lRegularExpression.Name, lValue, Parser.GetTypeOfValue(lValue).ToString()));
                        }
                    }
                }

                // The first check's name and type list fixes the layout; later checks keep it even
                // if inferred types change.
                if (string.IsNullOrEmpty(ClassSpecification)) {
                    ClassSpecification = lMatch.ToString();
                }

                // The specifier is built from this check's matches and drives which generated data
                // type is created.
                ClassSpecifierParsedHttp lSpecifier = CreateClassSpecifier(lMatch);

                HttpSensorData lSensorData = new HttpSensorData();

                if (lSpecifier != null) {
                    // The generated instance is cast with "as", so the plain HttpSensorData
                    // created above is replaced only when the generator provides one.
                    lSensorData = CodeGenerator.Instance.CreateSensorDataInstance(lSpecifier, this) as HttpSensorData;

                    lSpecifier.ApplyData(lSensorData, lSpecifier.PropertyDefinitionData);
                }

                // Response metadata is copied from the temporary object onto the data that is
                // stored as SensorData.
                lSensorData.HttpStatusCode = lNewData.HttpStatusCode;
                lSensorData.HttpStatusDescription = lNewData.HttpStatusDescription;
                lSensorData.Checksum = lNewData.Checksum;
                lSensorData.ReceivedBytes = lNewData.ReceivedBytes;
                lSensorData.ContentBytes = lNewData.ContentBytes;
                lSensorData.ContentLength = lNewData.ContentLength;
                lSensorData.LastModified = lNewData.LastModified;
                lSensorData.ResponseCharacterSet = lNewData.ResponseCharacterSet;
                lSensorData.ContentType = lNewData.ContentType;
                lSensorData.Result = lMatch.ToString();
                SensorData = lSensorData;

                // Any status of 400 or above is an error, e.g. 404 or 503, while 200 or 302 counts
                // as OK.
                if (lNewData.HttpStatusCode >= HttpStatusCode.BadRequest) {
                    lResult = new CheckResult(SensorStatus.ERROR);
                } else {
                    lResult = new CheckResult(SensorStatus.OK);
                }
            }
            catch (HttpRequestException ex) {
                // Network failures are reported as ERROR with the exception message; other
                // exception types propagate to the caller.
                lResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (UriFormatException ex) {
                lResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (AggregateException ex) {
                // Blocking on a Task wraps failures in AggregateException, so only the first inner
                // exception's message is reported.
                lResult = new CheckResult(ex.InnerExceptions.First().Message, ex.InnerExceptions.First(), SensorStatus.ERROR);
            }

            return lResult;
        }

		private HttpSensorData AnalizeResponse() {
			HttpSensorData lNewData;

			using (HttpHelper lHttpHelper = new HttpHelper()) {
				// Timeout is in seconds and its getter guarantees a positive value.
				lHttpHelper.Timeout = TimeSpan.FromSeconds(Timeout);
				lHttpHelper.Credential = Credential?.ToNetworkCredential();

				var lUrl = URL;

				if (!lUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) &&
				    !lUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
					lUrl = "http://" + lUrl;

				// Headers are read first and the body is streamed, so when DownloadRange is
				// Nothing the body is never read.
				using (var lResponse = lHttpHelper.GetAsync(new Uri(lUrl), HttpCompletionOption.ResponseHeadersRead).Result)
				{
					lNewData = new HttpSensorData
					{
						ContentLength = lResponse.Content.Headers.ContentLength,
						ContentType = lResponse.Content.Headers.ContentType?.MediaType,
						HttpStatusCode = lResponse.StatusCode,
						HttpStatusDescription = lResponse.ReasonPhrase,
						LastModified = lResponse.Content.Headers.LastModified?.UtcDateTime,
						ResponseCharacterSet = lResponse.Content.Headers.ContentType?.CharSet
					};


					// The body is read only when a download range is set; otherwise Checksum,
					// ContentBytes and ReceivedBytes stay unset.
					if (this.DownloadRange != DownloadRange.Nothing)
						AnalyzeResponseStream(lResponse.Content.ReadAsStreamAsync().Result,
							lResponse.Content.Headers.ContentEncoding, lNewData, this.DownloadBytes,
							this.DownloadRange, this.HashFunction);
				}
			}

			return lNewData;
		}

		/// <summary>Настраивает объект для первоначального сохранения.</summary>
		public virtual void SetupInitialValues() {
            URL = ApplicationSettings.PublisherUrl;
        }

        /// <summary>Creates a new instance of <see cref="HttpSensorData" />. Do not override this method.</summary>
        /// <returns>A sensor data object.</returns>
        public override SensorData CreateSensorData() {
            return new HttpSensorData();
        }

        /// <summary>Анализирует основные параметры ответа</summary>
        /// <param name="pResponseStream">Поток ответа.</param>
        /// <param name="pContentEncoding">Заголовок Content-Encoding.</param>
        protected static void AnalyzeResponseStream(Stream pResponseStream, ICollection<string> pContentEncoding, HttpSensorData pSensorData, long pDownloadSize, DownloadRange pDownloadRange, HashFunction pHashFunction) {
            // Counts every byte read from the network, including bytes not kept in the content
            // buffer.
            long lTotalBytes = 0;

            using (MemoryStream lContentStream = new MemoryStream()) {
                using (var lHashAlgorithm = HashFunctions.Factory(pHashFunction))
                using (var lBufferedStream = new BufferedStream(pResponseStream)) {
                    byte[] lBuffer = new byte[16384]; // 2^14
                    bool lReadBeyondOurDownloadRange = false;
                    // Reads 16 KiB chunks until the stream ends or the partial range is reached.
                    for (int lBufferSize = lBuffer.Length; ; ) {
                        // For uncompressed partial downloads the last read is shrunk to the
                        // remaining bytes, e.g. a 20000-byte limit reads 16384 then 3616.
                        if (pDownloadRange == DownloadRange.Partial && pContentEncoding.IsEmpty() &&
                            pDownloadSize - lTotalBytes < lBuffer.Length)
                            lBufferSize = (int)(pDownloadSize - lTotalBytes);

                        int lBytesRead = lBufferedStream.Read(lBuffer, 0, lBufferSize);

                        // The hash covers every byte read, including those beyond the 1 MiB
                        // content cap.
                        lHashAlgorithm.TransformBlock(lBuffer, 0, lBytesRead, lBuffer, 0);
                        lTotalBytes += lBytesRead;

                        // Compressed bodies are never cut during reading, because the limit
                        // applies to the decompressed bytes later.
                        if (pContentEncoding.IsEmpty())
                            lReadBeyondOurDownloadRange = pDownloadRange == DownloadRange.Partial &&
                                                          !(lTotalBytes < pDownloadSize);

                        if (lBytesRead != 0) {
                            int lActualBytesRead = lBytesRead;

                            // Trims any bytes past the requested size so only the range is stored.
                            if (lReadBeyondOurDownloadRange)
                                lActualBytesRead = (int)(lBytesRead - (lTotalBytes - pDownloadSize));

                            // Stored content is capped at 1 MiB; e.g. with 1040000 bytes read
                            // before a 16384-byte chunk, only 7576 are kept and later chunks give
                            // a non-positive count and are skipped.
                            if (lTotalBytes > 1048576) // 20
                                lActualBytesRead = (int)(lBytesRead - (lTotalBytes - 1048576));

                            if (lActualBytesRead > 0)
                                lContentStream.Write(lBuffer, 0, lActualBytesRead);
                        }

                        if (lBytesRead <= 0 || lReadBeyondOurDownloadRange)
                            break;
                    }

                    // Finishing with an empty final block completes the hash over all data passed
                    // to TransformBlock.
                    lHashAlgorithm.TransformFinalBlock(lBuffer, 0, 0);
                    pSensorData.Checksum = lHashAlgorithm.Hash;
                }

                pSensorData.ReceivedBytes = lTotalBytes;
                pSensorData.ContentBytes = lContentStream.ToArray();

                // Uncompressed content is final here; compressed content continues to
                // decompression.
                if (pContentEncoding.IsEmpty())
                    return;

                byte[] lRDecompressedData = DecompressContent(pSensorData.ContentBytes, pContentEncoding);

                // If decompression yields no bytes, the compressed bytes are kept as content.
                if (lRDecompressedData.Any())
                    pSensorData.ContentBytes = lRDecompressedData;

                // The partial limit is applied to the decompressed bytes, and ReceivedBytes then
                // reports the requested size rather than the network count.
                if (pDownloadRange == DownloadRange.Partial) {
                    pSensorData.ContentBytes = pSensorData.ContentBytes.Take((int)pDownloadSize).ToArray();
                    pSensorData.ReceivedBytes = pDownloadSize;
                }

                // For compressed responses the checksum is recomputed over the decompressed (and
                // possibly truncated) content, replacing the hash of the raw stream.
                using (var lHashAlgorithm = HashFunctions.Factory(pHashFunction)) {
                    pSensorData.Checksum = lHashAlgorithm.ComputeHash(pSensorData.ContentBytes);
                }
            }
        }

        private static byte[] DecompressContent(byte[] pGz, IEnumerable<string> lHeader) {
            byte[] lRReturnValue = new byte[] { };

            foreach (string lHValue in lHeader) {
                // Values are compared exactly and case-sensitively; any value other than "gzip" or
                // "deflate" throws NotSupportedException, which Check does not catch.
                switch (lHValue) {
                    case "gzip":
                        using (MemoryStream lRInputStream = new MemoryStream(pGz))

                        using (MemoryStream lROutputStream = new MemoryStream())
                        using (GZipStream lDecompressionStream = new GZipStream(lRInputStream, CompressionMode.Decompress)) {
                            lDecompressionStream.CopyTo(lROutputStream);

                            lRReturnValue = lROutputStream.ToArray();
                        }

                        break;
                    case "deflate":
                        using (MemoryStream lRInputStream = new MemoryStream(pGz))

                        using (MemoryStream lROutputStream = new MemoryStream())
                        using (DeflateStream lDecompressionStream = new DeflateStream(lRInputStream, CompressionMode.Decompress)) {
                            lDecompressionStream.CopyTo(lROutputStream);

                            lRReturnValue = lROutputStream.ToArray();
                        }

                        break;
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Content-Encoding: {0} гзип не поддерживается", lHValue));
                }
            }

            // Returns a copy of the decompressed buffer.
            return lRReturnValue.ToArray();
        }

        private void OnBeforePersist(object pSender, CheckEventArgs pEventArgs) {
            bool lIsServiceMode = Cysaren.DataModel.Service.WatchConfig.IsService;

            // In service mode the downloaded body is discarded before saving unless the user asked
            // to keep it; the other response fields are still persisted.
            if (lIsServiceMode && !PersistContent) {
                this.HttpSensorData.ContentBytes = null;
            }
        }

        /// <summary>Метод, который запускается при старте генератора для определения классоспецификатора.</summary>
        /// <param name="pResult">Результат, полученный с последней проверки.</param>
        /// <returns>Присоединяемые данные сенсора, после построения.</returns>
        public virtual HttpSensorData StartClassSpecification(string pResult) {
            HttpSensorData lReturnValue;

            // Like Check, the first result seen fixes ClassSpecification.
            if (string.IsNullOrEmpty(ClassSpecification)) {
                ClassSpecification = pResult;
            }

            // The result string is parsed back into a value list so the same hashed class name is
            // produced as when it was created.
            var lClassSpecifier = CreateClassSpecifier(new GeneratedValueList(pResult));

            if (lClassSpecifier != null) {
                lReturnValue =
                    CodeGenerator.Instance.CreateSensorDataInstance(lClassSpecifier, this) as HttpSensorData;
                lClassSpecifier.ApplyData(lReturnValue, lClassSpecifier.PropertyDefinitionData);
            } else
                lReturnValue = new HttpSensorData();

            // Result keeps the raw string the data was built from.
            lReturnValue.Result = pResult;

            return lReturnValue;
        }

        /// <summary>Создает классоспецификатор, соответствующий данным.</summary>
        /// <param name="pMessage">Сообщения, используемое для генерации классоспецификации.</param>
        /// <returns>Возвращает объект класса <see cref="ClassSpecifierParsedHttp" />, соответствующий данным.</returns>
        public static ClassSpecifierParsedHttp CreateClassSpecifier(GeneratedValueList pMessage) {
            using (var hash = System.Security.Cryptography.SHA256.Create()) {
                hash.Initialize();

                string lHData = string.Empty;

                foreach (GeneratedValue lParsedObject in pMessage) {
                    // Builds "key;type," per value in list order, so the same names in a different
                    // order give a different hash and class name.
                    lHData += lParsedObject.Key + ';' + lParsedObject.Type + ',';
                }

                // ASCII encoding maps non-ASCII characters to '?', so names that differ only in
                // such characters produce the same hash.
                byte[] lHash = hash.ComputeHash(new ASCIIEncoding().GetBytes(lHData));

                StringBuilder lSb = new StringBuilder(HttpSensorResources.String_ClassspecifierParsedHTTPPrefix.Length + 1 + (hash.HashSize >> 3));
                lSb.Append(HttpSensorResources.String_ClassspecifierParsedHTTPPrefix);

                int lLen = lHash.Length;
                for (int lPos = 0; lPos < lLen; lPos++) {
                    byte lHashPart = lHash[lPos];

                    // Each of the 32 SHA-256 bytes is appended as "_" plus two lowercase hex
                    // digits, giving 96 characters after the prefix.
                    lSb.Append(String.Format(CultureInfo.CurrentCulture, "_{0:x2}", lHashPart));
                }

                return new ClassSpecifierParsedHttp(lSb.ToString(), pMessage.ToString());
            }
        }

        /// <summary>Represents the class specifier for this sensor.</summary>
        public virtual IClassSpecifier ClassSpecifier {
            get {
                GeneratedValueList lParsedData = new GeneratedValueList();

                // Without a stored specification, the layout is derived from the configured
                // expression names, each typed as string with an empty value.
                if (string.IsNullOrEmpty(ClassSpecification)) {
                    foreach (HttpSensorRegularExpression lRegularExpression in RegularExpressions) {
                        lParsedData.Add(new GeneratedValue(lRegularExpression.Name, string.Empty, typeof(string).ToString()));
                    }
                } else {
                    // Otherwise the stored list from the first check or from
                    // StartClassSpecification defines the layout.
                    lParsedData = new GeneratedValueList(ClassSpecification);
                }

                var lReturnValue = CreateClassSpecifier(lParsedData);

                return lReturnValue;
            }
        }

        /// <summary>Картографирует кодовую страницу из Контент-Тайпа (если она там есть).</summary>
        private Encoding GetWebPageEncodingByRegexp(byte[] pRequestBytes) {
            // The bytes are read as ASCII, so only an ASCII charset declaration can be matched.
            string lRequestString = Encoding.ASCII.GetString(pRequestBytes, 0, pRequestBytes.Length);
            Regex re = new Regex(ygs.hwv(51080), RegexOptions.IgnoreCase);

            Match lMatch = re.Match(lRequestString);
            Encoding lReturnValue = null;

            if (lMatch.Success) {
                // Group 3 of the pattern holds the charset name passed to Encoding.GetEncoding.
                var lCharset = lMatch.Groups[3].Value;

                try {
                    lReturnValue = Encoding.GetEncoding(lCharset);
                } catch (ArgumentException) {
                    // An unknown charset name is logged with the URL and the method returns null
                    // instead of throwing.
                    Logger.WarnFormat(ygs.hwv(51124), URL, lCharset);
                }
            }

            return lReturnValue;
        }

        /// <summary>
        /// Logger shared by all instances, used for the charset warning.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(HttpSensor));

        /// <summary>Gets a destination that is the target of check, for example, the URI.</summary>
        public override string Target => URL;
    }
}
