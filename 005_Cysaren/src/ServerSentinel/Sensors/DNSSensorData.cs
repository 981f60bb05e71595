/*
 * Holds the result of one DNS check and turns a DnsServerResponse into a status and a text
 * summary. AssignValues reads the response's connection flag and response code. It sets StatusFlag
 * from those values and from the owning DNSSensor's QueryType. On success it fills Records from
 * FormatAnswerList, which renders each answer record as one text line. ConnectionOk,
 * DnsResponseCode and Records are data-contract members exposed to the template engine under the
 * names held in the constants. AssignValues expects DataOrigin to already be a DNSSensor, because
 * it casts it without a check.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

using LumiSoft.Net.DNS;
using LumiSoft.Net.DNS.Client;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Jam.TemplateEngine;
using Cysaren.ExtensionMethods;

using Cysaren.ServerSentinel.Properties;


namespace Cysaren.ServerSentinel.Sensors
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    [DataContract]
    public class DNSSensorData : NetworkSensorData
    {
        /// <summary>
        /// Template-engine source names for the three result properties; each constant matches the
        /// name of the property it tags.
        /// </summary>
        private const string cConnectionOk = "ConnectionOk";
        private const string cDnsResponseCode = "DnsResponseCode";
        private const string cRecords = "Records";

        #region Persistent Fields

        // ReSharper disable InconsistentNaming
        // ReSharper disable EmptyConstructor
        private string _Records;
        private bool _ConnectionOk;
        private DNS_RCode _DnsResponseCode;
        // ReSharper restore EmptyConstructor
        // ReSharper restore InconsistentNaming

        #endregion

        public virtual void AssignValues(DnsServerResponse pDnsServerResponse)
        {
            // Both values are stored before any branching, so they are kept even on the paths that
            // return early.
            ConnectionOk = pDnsServerResponse.ConnectionOk;
            DnsResponseCode = pDnsServerResponse.ResponseCode;

            if (ConnectionOk)
            {
                // A reachable server that answers with any code other than NO_ERROR is treated as
                // an error. Records is left as it was, and the method stops before looking at the
                // answers.
                if (DnsResponseCode != DNS_RCode.NO_ERROR)
                {
                    StatusFlag = SensorStatus.ERROR;
                    Status = String.Empty;
                    return;
                }

                // This is a direct cast, so if DataOrigin is not a DNSSensor it throws
                // InvalidCastException.
                var lDNSSensor = (DNSSensor)DataOrigin;
                // ANY accepts whatever comes back, even an empty answer list. For any other type
                // only the first answer is compared. For example, querying MX and getting a CNAME
                // first gives WARNING, while an MX first followed by other record types gives OK.
                if (lDNSSensor.QueryType == DNS_QType.ANY)
                    StatusFlag = SensorStatus.OK;
                else
                    if (pDnsServerResponse.AllAnswers.Length > 0 && lDNSSensor.QueryType == pDnsServerResponse.AllAnswers[0].RecordType)
                        StatusFlag = SensorStatus.OK;
                    else
                    {
                        StatusFlag = SensorStatus.WARNING;
                        // On a type mismatch, Records gets a message built from the resource
                        // format and the queried type instead of the answers, and the method stops
                        // here.
                        Records = String.Format(CultureInfo.CurrentCulture, Resources.iuv, lDNSSensor.QueryType);
                        return;
                    }

                // This is reached only on the OK paths. The per-record lines are combined by
                // Shrink with Environment.NewLine as the separator.
                Records = FormatAnswerList(pDnsServerResponse.AllAnswers).Shrink(Environment.NewLine);

            }
            else
            {
                // A failed connection is reported as SERVER_FAILURE with WARNING rather than
                // ERROR, overwriting the code copied from the response. Records is not touched on
                // this path.
                DnsResponseCode = DNS_RCode.SERVER_FAILURE;
                StatusFlag = SensorStatus.WARNING;
                Status = String.Empty;
            }
        }

        /// <summary>
        /// Renders each answer as a "TTL: ..., field: value" line, in input order. The result
        /// always has the same length as the input. A record that matches none of A, AAAA, CNAME,
        /// HINFO, MX, NAPTR, NS, PTR, SOA, SRV or TXT leaves a null at its index, and an empty
        /// input gives an empty array.
        /// </summary>
        private static string[] FormatAnswerList(DNS_rr[] answerRecords)
        {
            if(answerRecords == null)
                throw new ArgumentNullException("answerRecords");

            var lResult = new string[answerRecords.Length];

            int i = 0;
            // The chain of as-casts picks the first matching record type. The index i advances for
            // every record, matched or not, so output positions stay aligned with the input.
            foreach (DNS_rr recordRow in answerRecords)
            {
                var record = recordRow as DNS_rr_A;

                if (record != null)
                    lResult[i] = String.Format("TTL: {0}, IP: {1}", record.TTL, record.IP);
                else
                {
                    var record1 = recordRow as DNS_rr_AAAA;
                    if (record1 != null)
                        lResult[i] = String.Format("TTL: {0}, IP6: {1}", record1.TTL, record1.IP);
                    else
                    {
                        var record2 = recordRow as DNS_rr_CNAME;
                        if (record2 != null)
                            lResult[i] = String.Format("TTL: {0}, Alias: {1}", recordRow.TTL, record2.Alias);
                        else
                        {
                            var record3 = recordRow as DNS_rr_HINFO;
                            if (record3 != null)
                                lResult[i] = String.Format("TTL: {0}, OS: {1}, CPU: {2}", record3.TTL, record3.OS, record3.CPU);
                            else
                            {
                                var record4 = recordRow as DNS_rr_MX;
                                if (record4 != null)
                                    lResult[i] = String.Format("TTL: {0}, Host: {1}, Preference: {2}", record4.TTL, record4.Host, record4.Preference);
                                else
                                {
                                    var record5 = recordRow as DNS_rr_NAPTR;
                                    if (record5 != null)
                                        lResult[i] = String.Format("TTL: {0}, Services: {1}, Preference: {2}, Order: {3}, RegExp: {4}, Replacement: {5}, Flags: {6}", record5.TTL, record5.Services, record5.Preference, record5.Order, record5.Regexp, record5.Replacement, record5.Flags);
                                    else
                                    {
                                        var record6 = recordRow as DNS_rr_NS;
                                        if (record6 != null)
                                            lResult[i] = String.Format("TTL: {0}, NameServer: {1}", record6.TTL, record6.NameServer);
                                        else
                                        {
                                            var record7 = recordRow as DNS_rr_PTR;
                                            if (record7 != null)
                                                lResult[i] = String.Format("TTL: {0}, DomainName: {1}", record7.TTL, record7.DomainName);
                                            else
                                            {
                                                var record8 = recordRow as DNS_rr_SOA;
                                                if (record8 != null)
                                                    lResult[i] = String.Format("TTL: {0}, NameServer: {1}, Serial: {2}, Refresh: {3}, Retry: {4}, Expire: {5}, Minimum: {6}, AdminEmail: {7}", record8.TTL, record8.NameServer, record8.Serial, record8.Refresh, record8.Retry, record8.Expire, record8.Minimum, record8.AdminEmail);
                                                else
                                                {
                                                    var record9 = recordRow as DNS_rr_SRV;
                                                    if (record9 != null)
                                                        lResult[i] = String.Format("TTL: {0}, Target: {1}, Port: {2}, Priority: {3}, Weight: {4}", record9.TTL, record9.Target, record9.Port, record9.Priority, record9.Weight);
                                                    else
                                                    {
                                                        var record10 = recordRow as DNS_rr_TXT;
                                                        if (record10 != null)
                                                        {
                                                            lResult[i] = String.Format("TTL: {0}, Text: {1}", record10.TTL, record10.Text);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                i++;
            }

            return lResult;
        }

        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cRecords, "TemplateEngine_Group_SensorData")]
        [ImportantProperty]
        public virtual string Records
        {
            get { return _Records; }
            // The value passes through Truncate with a limit of 3999 before it is stored.
            set { _Records = value.Truncate(3999); }
        }

        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cConnectionOk, "TemplateEngine_Group_SensorData")]
        [ImportantProperty]
        public virtual bool ConnectionOk
        {
            get { return _ConnectionOk; }
            set { _ConnectionOk = value; }
        }

        /// <summary>
        /// Shown through EnumLocalizationConverter instead of as the raw enum name.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cDnsResponseCode, "TemplateEngine_Group_SensorData")]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        public virtual DNS_RCode DnsResponseCode
        {
            get { return _DnsResponseCode; }
            set { _DnsResponseCode = value; }
        }

    }
}
