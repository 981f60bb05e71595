using System;

namespace Briderix.Snmp {
    /// <summary>
    ///   Represents the SNMPv3 report messages as defined in RFC 2572.
    /// </summary>
    [Serializable]
    public class ReportMessage : ResponseMessage {

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref = "ReportMessage" /> class.
        /// </summary>
        public ReportMessage() {
            // Reports exist only in version 2 and later message formats, so this default replaces
            // any version 1 default.
            Version = SnmpVersion.Two;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "ReportMessage" /> class.
        /// </summary>
        /// <param name = "request">The request for which to formulate a response.</param>
        /// <exception cref = "ArgumentNullException">
        ///   <paramref name = "request" /> is a <see langword = "null" /> reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public ReportMessage(RequestMessage request) : base(request) {}

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the type of the report message.
        /// </summary>
        /// <value>The type of the report message.</value>
        public ReportType Type {
            get {
                // An empty report carries no type. The type is read only from the first variable's
                // id, and any id not matched here also gives None.
                if (Variables.Count == 0) {
                    return ReportType.None;
                }
                switch (Variables[0].Id) {
                    case "1.3.6.1.6.3.15.1.1.1.0":
                        return ReportType.UnsupportedSecurityLevel;
                    case "1.3.6.1.6.3.15.1.1.2.0":
                        return ReportType.NotInTimeWindow;
                    case "1.3.6.1.6.3.15.1.1.3.0":
                        return ReportType.UnknownUsername;
                    case "1.3.6.1.6.3.15.1.1.4.0":
                        return ReportType.UnknownEngineId;
                    case "1.3.6.1.6.3.15.1.1.5.0":
                        return ReportType.AuthenticationFailed;
                    case "1.3.6.1.6.3.15.1.1.6.0":
                        return ReportType.DecryptionFailed;
                    default:
                        return ReportType.None;
                }
            }
        }

        #endregion

        #region Overriden Properties

        internal override TagByte TagByte {
            get { return Briderix.Snmp.TagByte.Report; }
        }

        #endregion
    }
}
