/*
 * Holds the option enums for sensor view layout, hot-item highlighting style, notification scope,
 * mail send outcome and operating-system version. Each takes default numbering from 0 in the order
 * declared, so the first member is what an unset value reads as: GroupView, None, AllSensors, None
 * and Unknown.
 */
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Net.Mail;

namespace Cysaren.ServerSentinel.Configuration
{
    public enum SensorView
    {
        GroupView,
        ListView
    }

    public enum HotItemsStyle
    {
        None,
        TextColor,
        Border,
        Translucent,
        Lightbox
    }

    public enum GlobalNotificationMode
    {
        AllSensors,
        SelectedOnly
    }

    /// <summary>
    /// InProgress is distinct from None, so a caller can tell a send still running from no recorded
    /// outcome.
    /// </summary>
    public enum MailSendResult
    {
        None,
        Success,
        Failed,
        InProgress
    }

    /// <summary>
    /// Unknown is 0, so an unset version reads as Unknown; client versions come before the server
    /// versions, and WinNT and Win95 are listed last.
    /// </summary>
    public enum OSVersion
    {
        Unknown,
        WindowsXP,
        WindowsXPx64,
        WindowsVista,
        Windows7,
        Windows8,
        Windows81,
        Windows10,
        WindowsServer2003,
        WindowsServer2008,
        WindowsServer2008R2,
        WindowsServer2012,
        WindowsServer2012R2,
        WinNT,
        Win95
    }
}
