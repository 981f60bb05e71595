/*
 * Gathers the strings that name each setting of an SNMP action, from address, port and community
 * through the SNMPv3 security fields to the OID and the status to set, so callers share one
 * spelling instead of repeating literals.
 */
using System;
using System.Windows;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// This class defines the property-names of SNMP actions.
    /// </summary>
    public static class ActionSnmpConst
    {
        #region constants

        public const string cPropertyIP = "IP";
        public const string cPropertyPort = "Port";
        public const string cPropertyCommunity = "Community";
        public const string cPropertyVersion = "Version";
        public const string cPropertyEncryptionMethod = "Encryption Method";
        /// <summary>
        /// Being const, each value is copied into calling code at compile time, so changing a
        /// string needs that code rebuilt.
        /// </summary>
        public const string cPropertyEncryptionPassword = "Encryption Passwort";
        public const string cPropertyAuthPassword = "Authentication Passwort";
        public const string cPropertyAuthMethod = "Authentication Method";
        public const string cPropertySecurityLevel = "Security Level";
        public const string cPropertyContextName = "Contetxt Name";
        public const string cPropertyUserName = "Username";
        public const string cPropertyOid = "Oid";
        public const string cPropertyStatusToSet = "StatusToSet";
        #endregion
    }
}
