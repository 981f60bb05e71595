namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Names of the XML elements of a serialized settings file: its "sections" hold "section"
    /// elements and its "entries" hold one "entry" element per serialized property, whose xsi:type
    /// names the settings class.
    /// </summary>
    internal static class XmlProperties
    {
        /// <summary>The element of one serialized property inside "entries".</summary>
        public const string SerializedPropertyEntryElementName = "entry";
    }
}
