/*
 * Takes a configuration stream and a Version, and returns a stream with the updates applied.
 */
using System;
using System.IO;
using Cysaren.ServerSentinel.Net.Mail;
using Cysaren.ServerSentinel.Notification;

namespace Cysaren.ServerSentinel
{
    public interface IXmlConfigurationUpdater
    {
        Stream PerformUpdates(Stream pInputStream, Version pVersion);
    }
}
