using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.SNMP.MIB
{
    /// <summary>
    ///     Exception thrown when a MIB module definition is not valid. This exception indicates significant problems with a given MIB module, for example a
    ///     bogus importing definition.
    /// </summary>
    [Serializable]
    public class MibModuleParseException : Exception
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="MibModuleParseException" /> class.
        /// </summary>
        public MibModuleParseException()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MibModuleParseException" /> class with a specified error message.
        /// </summary>
        /// <param name="pMessage">The message that describes the error.</param>
        public MibModuleParseException(string pMessage)
            : base(pMessage)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MibModuleParseException" /> class with a specified error message and a reference to the inner
        ///     exception that is the cause of this exception.
        /// </summary>
        /// <param name="pMessage">The message that describes the error.</param>
        /// <param name="pInnerException">
        ///     The exception that is the cause of the current exception, or a null reference if no inner exception is specified.
        /// </param>
        public MibModuleParseException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MibModuleParseException" /> class with the specified depending- and missing module names, erroneous
        ///     SMI definition, parser error message and a reference to the inner exception that is the cause of this exception. This constructor consolidate all
        ///     available information about the semantic parsing error.
        /// </summary>
        /// <param name="pDependingModuleName">The name of  the MIB module that cannot be imported.</param>
        /// <param name="pMissingModuleName">
        ///     The name of  the missing MIB module that should be imported but cannot be found in the dependent modules list.
        /// </param>
        /// <param name="pDefinition">The erroneous definition with the named concept that runs into the error.</param>
        /// <param name="pMessage">The message that describes the error.</param>
        /// <param name="pInnerException">
        ///     The exception that is the cause of the current exception, or a null reference if no inner exception is specified.
        /// </param>
        public MibModuleParseException(string pDependingModuleName, string pMissingModuleName, string pDefinition, string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
            // The values are stored without checks, so null is allowed. Because the setters are
            // private, these values stay fixed after construction. The shorter constructors leave
            // all three properties null.
            DependingModuleName = pDependingModuleName;
            MissingModuleName = pMissingModuleName;
            Definition = pDefinition;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MibModuleParseException" /> class with the specified depending- and missing module names, erroneous
        ///     SMI definition and parser error message. This constructor consolidate all available information about the semantic parsing error.
        /// </summary>
        /// <param name="pDependingModuleName">The name of  the MIB module that cannot be imported.</param>
        /// <param name="pMissingModuleName">
        ///     The name of  the missing MIB module that should be imported but cannot be found in the dependent modules list.
        /// </param>
        /// <param name="pDefinition">The erroneous definition with the named concept that runs into the error.</param>
        /// <param name="pMessage">The message that describes the error.</param>
        public MibModuleParseException(string pDependingModuleName, string pMissingModuleName, string pDefinition,
                                       string pMessage)
            : this(pDependingModuleName, pMissingModuleName, pDefinition, pMessage, null)
        {
        }

        /// <summary>
        /// The runtime calls this protected constructor to rebuild the exception from serialized
        /// data. The base constructor restores the message, the inner exception and the stack trace
        /// before the module names are read back.
        /// </summary>
        protected MibModuleParseException(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext)
            : base(pSerializationInfo, pStreamingContext)
        {
            // These key names must match the ones written in GetObjectData exactly. GetString
            // throws a SerializationException if a key is absent, so data written without these
            // entries cannot be deserialized into this type.
            DependingModuleName = pSerializationInfo.GetString("DependingModuleName");
            MissingModuleName = pSerializationInfo.GetString("MissingModuleName");
        }

        /// <summary>
        ///     Gets the name of  the MIB module that cannot be imported.
        /// </summary>
        public string DependingModuleName { get; private set; }

        /// <summary>
        ///     Gets the name of  the missing MIB module that should be imported but cannot be found in the dependent modules
        ///     list.
        /// </summary>
        public string MissingModuleName { get; private set; }

        /// <summary>
        ///     Gets the erroneous definition with the name of a concept that the parser runs into the error.
        /// </summary>
        public string Definition { get; private set; }

        /// <summary>
        ///     Sets the <see cref="SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="pSerializationInfo">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="pStreamingContext">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext)
        {
            // Names in a SerializationInfo must be unique, and adding a duplicate throws. These
            // keys must not clash with the entries that the base Exception class writes.
            pSerializationInfo.AddValue("DependingModuleName", DependingModuleName);
            pSerializationInfo.AddValue("MissingModuleName", MissingModuleName);
            // The base call stores the message, the inner exception and the stack trace. Without
            // it, the base deserialization constructor would fail to find its own entries.
            base.GetObjectData(pSerializationInfo, pStreamingContext);
        }
    }
}
