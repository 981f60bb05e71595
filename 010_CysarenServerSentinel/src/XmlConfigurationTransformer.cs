/*
 * Upgrades a saved XML configuration stream when the version passed is exactly 4.2; any other
 * version gets the input stream back untouched. Two passes run in order: list data of
 * administrable settings entries is rewritten into ListProperty/ListPropertyEntry form, then SNMP
 * community strings in settings sections are re-encrypted with this class's password. Each pass
 * loads the whole document from the stream it is given. It returns either a new in-memory stream
 * rewound to zero or, when its container element is missing, the same stream rewound.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel;
using System;

/// <summary>
/// Migrates the XML configuration of the network library.
/// </summary>
class XmlConfigurationTransformer : IXmlConfigurationUpdater
{
    /// <summary>
    /// Performs the updates.
    /// </summary>
    /// <param name="pInputStream">The input stream.</param>
    /// <param name="pVersion">The p version.</param>
    /// <returns>System.IO.Stream.</returns>
    public Stream PerformUpdates(Stream pInputStream, System.Version pVersion)
    {
        Stream tResultFile = pInputStream;

        if (pVersion == new System.Version(4, 2))
        {
            // The second pass reads the stream the first one returns, so the order matters and
            // both passes must leave their result at position 0.
            tResultFile = MigrateAdministrableSettings(pInputStream);
            tResultFile = MigrateClientServerInfoToEncryptedPassword(tResultFile);
        }

        return tResultFile;
    }

    private static readonly string mEncryptionPassword = "-a lota data--";

    /// <summary>
    /// Re-encrypts the SNMP community strings of the settings with the library's password.
    /// </summary>
    /// <param name="pInputStream">The p input stream.</param>
    /// <returns>System.IO.Stream.</returns>
    static Stream MigrateClientServerInfoToEncryptedPassword(Stream pInputStream)
    {
        XDocument tServerSettingsDocument = XDocument.Load(pInputStream);

        XNamespace tXsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        XElement tRootElement = tServerSettingsDocument.Root;
        // The records stay null only when the root or the sections element is missing. A sections
        // element with no matching children still yields an empty sequence, and the document is
        // then re-saved unchanged.
        XElement tSectionsElement = tRootElement != null ? tRootElement.Element("sections") : null;
        IEnumerable<XElement> tRecords = tSectionsElement != null
            ? tSectionsElement.Elements("section")
                .Where(x => ((string)x.Attribute(tXsiNamespace + "type")) == "settings")
            : null;

        if (tRecords == null)
        {
            // XDocument.Load has read the stream to its end, so it is rewound for whoever reads it
            // next.
            pInputStream.Position = 0;
            return pInputStream;
        }
        else
        {
            foreach (var iteration in tRecords)
            {
                var tSnmpReadCommunityStringElement = iteration.Element("snmp_read_community_string");
                string tSnmpReadCommunityString = tSnmpReadCommunityStringElement != null ? (string)tSnmpReadCommunityStringElement.Value : null;
                if (tSnmpReadCommunityString != null)
                {
                    // Values that already start with the prefix are left as they are, so running
                    // the pass again does not encrypt them twice. Any other value is decrypted
                    // with an empty key and then encrypted with the class password.
                    if (!tSnmpReadCommunityString.StartsWith("ENC-V1-", StringComparison.Ordinal))
                    {
                        tSnmpReadCommunityStringElement.Value = tSnmpReadCommunityString.Decrypt(string.Empty).Encrypt(mEncryptionPassword);
                    }
                }
                // The write community string gets the same handling as the read one,
                // independently, so either element may be absent.
                var tSnmpWriteCommunityStringElement = iteration.Element("snmp_write_community_string");
                string tSnmpWriteCommunityString = tSnmpWriteCommunityStringElement != null ? (string)tSnmpWriteCommunityStringElement.Value : null;
                if (tSnmpWriteCommunityString != null)
                {
                    if (!tSnmpWriteCommunityString.StartsWith("ENC-V1-", StringComparison.Ordinal))
                    {
                        tSnmpWriteCommunityStringElement.Value = tSnmpWriteCommunityString.Decrypt(string.Empty).Encrypt(mEncryptionPassword);
                    }
                }
            }

            // On success the caller owns the new stream. If saving fails, it is disposed before
            // the exception is rethrown, so nothing is leaked.
            MemoryStream tModifiedStream = new MemoryStream();
            try
            {
                tServerSettingsDocument.Save(tModifiedStream);
                tModifiedStream.Position = 0;
            }
            catch
            {
                tModifiedStream.Dispose();

                throw;
            }

            return tModifiedStream;
        }
    }

    /// <summary>
    /// Converts the list entries of the administrable settings into list property entries.
    /// </summary>
    /// <param name="pInputStream">The p input stream.</param>
    /// <returns>System.IO.Stream.</returns>
    private static Stream MigrateAdministrableSettings(Stream pInputStream)
    {
        const string cListPropertyElementName =
            "List";
        const string cListPropertyListEntryElementName =
            "ListEntry";

        var tSettingsDocument =
            XDocument.Load(pInputStream);

        XNamespace tXsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
        string tAdministrableSettingsTypeName =
            "Cysaren.ServerSentinel.Core.Settings.AdministrableSettings";

        var tEntriesElement = tSettingsDocument.Root.Element("entries");
        IEnumerable<XElement> tRecords = tEntriesElement != null
            ? tEntriesElement.Elements(XmlProperties.SerializedPropertyEntryElementName)
                .Where(iterFilter => (string)iterFilter.Attribute(tXsiNamespace + "type") == tAdministrableSettingsTypeName)
            : null;

        if (tRecords == null)
        {
            pInputStream.Position = 0;
            return pInputStream;
        }

        // Example: an entry whose List/ListEntry holds <a>x</a><b>y</b> gains a ListProperty with
        // two ListPropertyEntry elements, "x" and "y", and loses its List element.
        foreach (XElement iterOuter2 in tRecords)
        {
            var tListPropertyElement = iterOuter2.Element(cListPropertyElementName);

            IEnumerable<XElement> tListPropertyListEntryElements;
            if (tListPropertyElement == null)
            {
                tListPropertyListEntryElements = null;
            }
            else
            {
                var tListEntryElement = tListPropertyElement.Element(cListPropertyListEntryElementName);
                tListPropertyListEntryElements = tListEntryElement != null ? tListEntryElement.Elements() : null;
            }

            // A ListProperty is added even when List or ListEntry is missing; such an entry ends
            // up with an empty ListProperty.
            XElement tNewListPropertyElement = new XElement("ListProperty");

            if (tListPropertyListEntryElements != null)
            {
                // Only each child's text value is kept. The child element names are dropped.
                tListPropertyListEntryElements.ForEach(x => tNewListPropertyElement.Add(new XElement("ListPropertyEntry", x.Value)));
            }

            iterOuter2.Add(tNewListPropertyElement);

            if (tListPropertyElement != null)
            {
                // The old element is removed only after its values have been copied into the new
                // one.
                tListPropertyElement.Remove();
            }
        }

        MemoryStream tModifiedStream = new MemoryStream();
        try
        {
            tSettingsDocument.Save(tModifiedStream);
            tModifiedStream.Position = 0;
        }
        catch
        {
            tModifiedStream.Dispose();

            throw;
        }

        return tModifiedStream;
    }
}
