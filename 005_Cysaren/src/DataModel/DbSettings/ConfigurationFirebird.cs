using System;
using System.Data.Common;
using System.IO;

using FirebirdSql.Data.FirebirdClient;

using Jam.Diagnostics.Logging;

using Properties = Cysaren.ServerSentinel.Properties.Resources;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// Represents a Firebird relational database.
    /// </summary>
    public class ConfigurationFirebird : Configuration
    {
        private static readonly Jam.Diagnostics.Logging.ILog Log = LogManager.GetLogger(typeof(ConfigurationFirebird));

        /// <summary>
        /// "External" is the client library name written into the connection string unless it is
        /// changed.
        /// </summary>
        private string clientLibrary = "External";
        private string databaseFile;
        /// <summary>
        /// Host and port are not placed in the connection string, because the server type is fixed
        /// to embedded.
        /// </summary>
        private string host = "127.0.0.1";
        private string password = "PaSsWoRd";
        private int port = 3050;
        /// <summary>
        /// Read-only and always embedded, so the database is opened in-process from the file path
        /// and not through a server.
        /// </summary>
        private readonly FbServerType serverType = FbServerType.Embedded;
        private string username = "SYSDBA";

        /// <summary>
        /// Constructs a Firebird configuration object without a selected database.
        /// </summary>
        public ConfigurationFirebird()
        {
        }

        /// <summary>
        /// Constructs a Firebird configuration object based on the specified database.
        /// </summary>
        /// <param name="pFileName">The database file being used.</param>
        public ConfigurationFirebird(string pFileName)
        {
            DatabaseFile = pFileName;
        }

        /// <summary>Gets or sets the path to the client library (.dll). Default value is "External".</summary>
        public string ClientLibrary
        {
            get
            {
                return clientLibrary;
            }

            set
            {
                clientLibrary = value;
            }
        }

        /// <summary>
        /// Built again on every read, so changes to the user, password, client library or file take
        /// effect on the next access.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return new FbConnectionStringBuilder
                {
                    ServerType = ServerType,
                    UserID = Username,
                    ClientLibrary = ClientLibrary,
                    Password = Password,
                    Database = DatabaseFile
                }.ConnectionString;
            }
        }

        /// <summary> Gets or sets the path to the database file.</summary>
        public string DatabaseFile
        {
            get
            {
                return databaseFile;
            }

            set
            {
                databaseFile = value;
            }
        }

        public override string Dialect
        {
            get
            {
                // The assembly-qualified name lets NHibernate load the dialect type by reflection
                // from this assembly.
                return typeof(Cysaren.ServerSentinel.Firebird3Dialect).AssemblyQualifiedName;
            }
        }

        public override string DriverClass
        {
            get
            {
                return typeof(NHibernate.Driver.FirebirdNetProviderDriverEx).AssemblyQualifiedName;
            }
        }

        public string Host
        {
            get
            {
                return host;
            }

            set
            {
                host = value;
            }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public int Port
        {
            get
            {
                return port;
            }

            set
            {
                port = value;
            }
        }

        /// <summary>Gets the type of server connection.</summary>
        public FbServerType ServerType
        {
            get
            {
                return serverType;
            }
        }

        public string Username
        {
            get
            {
                return username;
            }

            set
            {
                username = value;
            }
        }

        /// <summary>
        /// Creates a Firebird database file if not already existent.
        /// </summary>
        public void CreateDatabaseIfNotExists()
        {
            // Only checks that the file exists; a file that exists but is not a valid database is
            // left as it is.
            if (File.Exists(databaseFile))
                return;

            try
            {
                // Creates the database with a 4096-byte page size and forced writes on, and does
                // not overwrite an existing file; a failure is only logged, so the caller gets no
                // database and no exception.
                FbConnection.CreateDatabase(ConnectionString, 4096, true, false);
            }
            catch (FbException e)
            {
                Log.Error("Es ist eine noch nicht spezificierte Datenbankausnahme bei der Erstellung aufgetreten.", e);
            }
        }

        /// <summary>
        /// Two configurations count as the same database when both are Firebird configurations and
        /// their file paths match ignoring case; other settings are not compared.
        /// </summary>
        public override bool IsDatabaseEqual(Configuration pConfiguration)
        {
            ConfigurationFirebird lConfiguration;

            if ((lConfiguration = pConfiguration as ConfigurationFirebird) == null)
            {
                return false;
            }

            return string.Equals(DatabaseFile, lConfiguration.DatabaseFile, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return Properties.FirebirdConfiguration;
        }
    }
}
