namespace Cysaren.DataModel.DbSettings
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Xml;
  using System.Xml.Serialization;
  using Jam.Diagnostics.Logging;
  using ServerSentinel.Properties;
  using Jam.Reflection;
  using ExtensionMethods;
  using ServerSentinel.Configuration;

  public static class ConfigurationFactory
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(ConfigurationFactory));

    /// <summary>
    /// Every concrete configuration type the XML serializer must know, so that a
    /// List&lt;Configuration&gt; can hold any engine. A new engine type left out of this array can
    /// be neither written nor read. Each access returns a new array.
    /// </summary>
    private static Type[] ConfigurationPossibilites
    {
      get
      {
        return new Type[] { typeof(ConfigurationSQLite), typeof(ConfigurationMySQL), typeof(ConfigurationMsSQL), typeof(ConfigurationFirebird) };
      }
    }

    /// <summary>
    /// Creates an configurator object, which contains the configruation of the ddata model
    /// </summary>
    /// <param name="pConfigurationFile">Configuration file, if it does not exist a new
    /// default configuration is created and written to it</param>
    /// <returns>A configured object</returns>
    public static Configuration CreateConfigurator( string pConfigurationFile )
    {
      // With no file, the default is a Firebird database under the common application data folder.
      // The database is created and its settings are written to the given path before it is
      // returned.
      if ( File.Exists( pConfigurationFile ) == false)
      {
        // create a full new configuration
        var filePath = Path.Combine( ApplicationSettings.CommonApplicationDataPath, "Connection" );
        if ( Directory.Exists( filePath ) == false )
        {
          Directory.CreateDirectory( filePath );
        }

        // set the new configurator complete
        var configurator = new ConfigurationFirebird( Path.Combine( filePath, "ServerSentinel.fdb" ) );

        // create the database is not exist
        configurator.CreateDatabaseIfNotExists();

        // write the configuration to the given path
        Write( configurator, pConfigurationFile );
        return configurator;
      }
      else
      {
        try
        {
          // read the configuration
          return ReadConfiguration( pConfigurationFile );
        }
        catch ( Exception ex )
        {
          log.Error( "Can not read the sample configuration: " + ex.Message, null );
          // Rethrown after logging, so the caller still gets the original exception.
          throw;
        }
      }      
    }

    /// <summary>
    /// Write failures are not thrown but shown to the user in a message box, so the caller cannot
    /// tell whether the save succeeded.
    /// </summary>
    public static void Save( string pConfigurationFile, Configuration pConfiguration )
    {
      try
      {
        Write( pConfiguration, pConfigurationFile );
      }
      catch ( Exception ex )
      {
        System.Windows.Forms.MessageBox.Show( 
          StringExtensions.FormatString( Resources.ConfigurationCanNotCreatePath, pConfigurationFile, ex.Message ),
          Resources.ConfigurationCanNotCreatePathCaption,
          System.Windows.Forms.MessageBoxButtons.OK, 
          System.Windows.Forms.MessageBoxIcon.Error );
      }
    }

    /// <summary>
    /// Writes a configuration into a given file
    /// the configuration is put into a new list which
    /// replaces the content of the file
    /// </summary>
    /// <param name="pConfiguration">The configuration object</param>
    /// <param name="pConfigurationFile">The file</param>
    private static void Write( Configuration pConfiguration, string pConfigurationFile )
    {
      // create new configuration list
      var outputList = new List<Configuration>();

      // add the current configuration
      outputList.Add( pConfiguration );

      // write the configuration file
      CreateConfigurationList( outputList, pConfigurationFile );
    }

    private static void CreateConfigurationList( List<Configuration> pConfiguration, string pConfigurationFile )
    {
      List<Configuration> configurations = pConfiguration;

      if ( configurations == null )
      {
        throw new ArgumentNullException( "pConfigurationFile" );
      }

      if ( File.Exists( pConfigurationFile) == true )
      {
        // make backup file
        File.Copy( pConfigurationFile, pConfigurationFile + ".bak", true );
      }
      else
      {
        var path = Path.GetDirectoryName( pConfigurationFile );
        if ( Directory.Exists( path ) == false )
        {
          Directory.CreateDirectory( path );
        }
      }

      // write configuration list
      XmlSerializer serializer = ReflectionUtils.GetXmlSerializer( configurations.GetType(), ConfigurationPossibilites );

      // Opening the writer on a path creates the file or truncates it.
      using ( var writer = new XmlTextWriter( pConfigurationFile, System.Text.Encoding.Default ) )
      {
        // write indented xs
        writer.Formatting = System.Xml.Formatting.Indented;

        // write file
        serializer.Serialize( writer, configurations );
      }
    }

    private static Configuration ReadConfiguration( string pConfigurationFile )
    {
      var fileName = Path.GetFullPath( pConfigurationFile );

      List<Configuration> configurations;
      Read( fileName, out configurations );

      // Only the first entry of the stored list is used. A null or empty list is reported as an
      // IOException.
      return configurations != null && configurations.Count > 0 
        ? configurations[ 0 ] 
        : throw new IOException( Resources.ConfigurationErrorRead );
    }

    private static void Read( string pFilePath, out List<Configuration> pConfigurationList )
    {
      XmlSerializer serializer = default;

      var fileInfo = new FileInfo( pFilePath );
      if ( fileInfo.Exists == false )
      {
        throw new IOException( Resources.ConfigurationFileInvalid );
      }

      // An empty file is rejected before deserialization is attempted.
      if ( fileInfo.Length <= 0 )
      {
        throw new IOException( Resources.ConfigurationFileInvalid );
      }

      serializer = ReflectionUtils.GetXmlSerializer(
                             typeof( List<Configuration> ),
                             ConfigurationPossibilites );

      using ( var reader = new XmlTextReader( pFilePath ) )
      {
        // With no resolver, the reader does not fetch external entities or DTDs referenced in the
        // file.
        reader.XmlResolver = null;
        pConfigurationList = serializer.Deserialize( reader ) as List<Configuration>;
      }
    }
  }
}
