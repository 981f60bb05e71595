/*
 * Defines the value sets used for SNMP monitoring: encryption and authentication choices, trap
 * kinds and generic trap codes, MIB tree and object categories, access rights, action
 * configuration steps, OID check results, and progress and display states. Most members carry an
 * XmlEnum attribute whose name equals the member name, so XmlSerializer writes and reads that text
 * rather than the number.
 */
using System.Windows;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.General
{

    public enum EncryptionsMethod
    {
        /// <summary>
        /// Stored XML holds the attribute text, not the member name, so a renamed member stays
        /// readable from existing files only while its attribute name is kept.
        /// </summary>
        [XmlEnum(Name = "None")]
        None = 0,
        [XmlEnum(Name = "AES")]
        AES,
        [XmlEnum(Name = "DES")]
        DES
    }

    public enum AuthenticationMethod
    {
        [XmlEnum(Name = "None")]
        None = 0,
        [XmlEnum(Name = "MD5")]
        MD5,
        [XmlEnum(Name = "SHA")]
        SHA
    }


    public enum TrapType
    {
        [XmlEnum(Name = "TrapV1")]
        TrapV1 = 0,
        [XmlEnum(Name = "TrapV2")]
        TrapV2,
        [XmlEnum(Name = "Unknown")]
        Unknown,
        [XmlEnum(Name = "Inform")]
        Inform
    }

    public enum GenericTrap
    {
        /// <summary>
        /// None takes 0, which shifts the rest: ColdStart is 1 and EnterpriseSpecific is 7, each
        /// one above the SNMPv1 generic-trap codes 0 to 6.
        /// </summary>
        [XmlEnum(Name = "None")]
        None = 0,
        [XmlEnum(Name = "ColdStart")]
        ColdStart,
        [XmlEnum(Name = "WarmStart")]
        WarmStart,
        [XmlEnum(Name = "LinkDown")]
        LinkDown,
        [XmlEnum(Name = "LinkUp")]
        LinkUp,
        [XmlEnum(Name = "AuthenticationFailure")]
        AuthenticationFailure,
        [XmlEnum(Name = "EgpNeighborLoss")]
        EgpNeighborLoss,
        [XmlEnum(Name = "EnterpriseSpecific")]
        EnterpriseSpecific
    }

    public enum ListBoxTrapType
    {
        [XmlEnum(Name = "Unknown")]
        Unknown = 0,
        [XmlEnum(Name = "V1Generic")]
        V1Generic = 1,
        /// <summary>
        /// V1Specific has its own value 2, distinct from V1Generic.
        /// </summary>
        [XmlEnum(Name = "V1Specific")]
        V1Specific = 2,
        /// <summary>
        /// V2 keeps value 3.
        /// </summary>
        [XmlEnum(Name = "V2")]
        V2 = 3,
    }

    /// <summary>
    /// With no explicit values Sibling is 0, so it is what an unassigned NodeType field holds.
    /// </summary>
    public enum NodeType
    {
        [XmlEnum(Name = "Sibling")]
        Sibling,
        [XmlEnum(Name = "High")]
        High,
        [XmlEnum(Name = "Low")]
        Low
    }

    public enum TreeNodeType
    {
        [XmlEnum(Name = "Folder")]
        Folder = 0,
        [XmlEnum(Name = "Scalar")]
        Scalar,
        [XmlEnum(Name = "Notifications")]
        Notifications,
        [XmlEnum(Name = "Objects")]
        Objects,
        [XmlEnum(Name = "Selected")]
        Selected,
        [XmlEnum(Name = "Unknown")]
        Unknown
    }

    public enum MibObjectType
    {
        [XmlEnum(Name = "Scalar")]
        Scalar = 0,
        [XmlEnum(Name = "Notification")]
        Notification,
        [XmlEnum(Name = "ObjectGroup")]
        ObjectGroup,
        [XmlEnum(Name = "Table")]
        Table,
        [XmlEnum(Name = "Node")]
        Node,
        [XmlEnum(Name = "Unknown")]
        Unknown
    }

    public enum AccessState
    {
        /// <summary>
        /// ReadOnly is 0, so an access field that is never assigned reads as ReadOnly rather than
        /// Unknown.
        /// </summary>
        [XmlEnum(Name = "ReadOnly")]
        ReadOnly = 0,
        [XmlEnum(Name = "ReadWrite")]
        ReadWrite,
        [XmlEnum(Name = "WriteOnly")]
        WriteOnly,
        [XmlEnum(Name = "AccessibleForNotify")]
        AccessibleForNotify,
        [XmlEnum(Name = "NotAccessible")]
        NotAccessible,
        [XmlEnum(Name = "Unknown")]
        Unknown
    }
    /// <summary>
    /// This enum defines the states that a device configuration action can be in.
    /// </summary>
    public enum ActionConfigState
    {
        [XmlEnum(Name = "DeviceConfig")]
        DeviceConfig = 0,
        [XmlEnum(Name = "Version3")]        
        Version3,
        [XmlEnum(Name = "OidConfig")]
        OidConfig
    }
    /// <summary>
    /// This enum defines only states as boolean whether an OID was OK, not OK or probably OK
    /// </summary>
    public enum OidAccessState
    {
        /// <summary>
        /// Unknown is 0, so a result that was never assigned counts as Unknown.
        /// </summary>
        [XmlEnum(Name = "Unknown")]
        Unknown = 0,
        [XmlEnum(Name = "OK")]
        OK,
        [XmlEnum(Name = "NOK")]
        NOK,
        [XmlEnum(Name = "ProbablyOK")]
        ProbablyOK
    }

    /// <summary>
    /// With no XmlEnum attributes here or on DisplayState, XmlSerializer uses the member names as
    /// the text.
    /// </summary>
    public enum ProgressState
    {
        None = 0,
        Done,
        Progress,
        Error
    }

    /// <summary>
    /// Enum for display purpose bitmaps and strings
    /// </summary>
    public enum DisplayState
    {
        /// <summary>
        /// The order differs from ProgressState, so converting by integer does not keep the
        /// meaning: ProgressState.Error (3) becomes DisplayState.None (3) and ProgressState.None
        /// (0) becomes Progress.
        /// </summary>
        Progress = 0,
        Done,
        Error,
        None,
        Info
    }

   
}
