/*
 * Measures a path on an FTP server, either as a single file or as a whole directory. Check
 * connects with the inherited host, port, SSL, credential and transfer-mode settings, then lists
 * the configured Path. For a file it records size, modification time, text content, parsed numeric
 * content and extension. For a directory it totals size, file count, directory count and latest
 * modification time, descending into subdirectories when RecursiveLookup is set. Results go into
 * the FTPSizeSensorData held as SensorData. The recursive walk moves the client's current
 * directory and restores it after every subdirectory, so the order of SetCurrentDir calls matters.
 */
namespace Cysaren.ServerSentinel.Sensors
{
   using System;
   using System.ComponentModel;
   using System.IO;
   using System.Net.Sockets;
   using System.Runtime.Serialization;
   using System.Xml.Serialization;

   using Cysaren.DataModel;
   using Cysaren.DataModel.Attributes;
   using Cysaren.DataModel.Interfaces;
   using Cysaren.DataModel.Sensors;
   using Jam.Diagnostics.Logging;
   using Cysaren.ExtensionMethods;
   using Cysaren.ServerSentinel.Attributes;
   using Cysaren.ServerSentinel.Group;
   using Jam.TemplateEngine;

   using LumiSoft.Net.FTP;
   using LumiSoft.Net.FTP.Client;
   using LumiSoft.Net.IO;

   using NHibernate.Mapping.Attributes;

   using FTPSensorResources = Cysaren.ServerSentinel.Core.Properties.Resources;

   [SentinelObject(HelpUrl = "Sensors_FtpSensor.html")]
   [TypeCategory(SensorCategory.Network)]
   [JoinedSubclass(ExtendsType = typeof(FTPSensor))]
   [Key(1, Column = "FTPSensor_Id")]
   [DataContract]
   public class FTPSizeSensor : FTPSensor, IProvideInitialSetup
   {
      /// <summary>
      /// Key passed to the TemplateEngineSource attribute on RecursiveLookup.
      /// </summary>
      private const string cRecursiveLookup = "RecursiveLookup";

      private const string cPersistContent = "PersistContent";

      private static readonly ILog Log = LogManager.GetLogger(typeof(FTPSizeSensor));

      /// <summary>
      /// Defaults to true, so a new sensor walks the whole subtree unless this is switched off.
      /// </summary>
      private bool m_RecursiveLookup = true;

      /// <summary>
      /// Defaults to false, so in service mode the BeforePersist handler blanks the file content
      /// unless this is set.
      /// </summary>
      private bool m_PersistContent;

      #region [Properties]
      [NHibernate.Mapping.Attributes.Property]
      [Browsable(false)]
      [Visibility(Visibility.None)]
      [DataMember]
      public virtual bool PersistContent
      {
         get
         {
            return this.m_PersistContent;
         }

         set
         {
            this.m_PersistContent = value;
            this.OnPropertyChanged("PersistContent");
         }
      }

      [NHibernate.Mapping.Attributes.Property]
      [Jam.TemplateEngine.TemplateEngineSource(typeof(FTPSensor),cRecursiveLookup, "Sensor")]
      [DataMember]
      public virtual bool RecursiveLookup
      {
         get
         {
            return this.m_RecursiveLookup;
         }

         set
         {
            this.m_RecursiveLookup = value;
         }
      }

      /// <summary>
      /// Gets the FTP sensor data object.
      /// </summary>
      [Browsable(false)]
      [XmlIgnore]
      public virtual FTPSizeSensorData FtpSensorData
      {
         get
         {
            // The as cast yields null when SensorData is not an FTPSizeSensorData; every method
            // here dereferences the result without a check.
            return this.SensorData as FTPSizeSensorData;
         }
      }
      #endregion [Properties]

      public FTPSizeSensor()
      {           
         // Registered once per instance, so the content clearing runs on every persist of this
         // object.
         this.BeforePersist += (pSender, pE) =>
            {
               // Do not persist content for mere performance reasons unless requested.
               // The main reason for this check to return a value here is to reduce 
               // sensor object sizes when sending it to clients.
               if (Cysaren.DataModel.Service.WatchConfig.IsService && !PersistContent)
               {
                  this.FtpSensorData.Content = string.Empty;
                  this.FtpSensorData.ContentNumeric = null;
               }
            };
      }

      public override SensorData CreateSensorData()
      {
         return new FTPSizeSensorData();
      }

      public virtual void SetupInitialValues()
      {
         // Defaults point at the local machine on the standard FTP port 21, in active mode, at the
         // root directory.
         this.Host = "127.0.0.1";
         this.Port = 21;
         this.TransferMode = FTP_TransferMode.Active;
         this.Path = "/";
      }

      /// <summary>
      /// Copies only the four aggregate fields; Content, ContentNumeric and Extension keep whatever
      /// values they already had.
      /// </summary>
      private void SetSensorData(FTPSizeSensorData pData)
      {
         this.FtpSensorData.Size = pData.Size;
         this.FtpSensorData.FileCount = pData.FileCount;
         this.FtpSensorData.DirectoryCount = pData.DirectoryCount;
         this.FtpSensorData.LastModification = pData.LastModification;
      }

      public override CheckResult Check()
      {
         var ftpClient = new FTP_Client();

         try
         {
            ftpClient.AddLogger(Log);

            try
            {
               // Connect FTP client to the server.
               ftpClient.Connect(this.Host, this.Port, this.UseSSL);

               // Login to FTP server.
               if (this.Credential != null)
               {
                  // Without a Credential no Authenticate call is made and the session continues as
                  // it is after Connect.
                  ftpClient.Authenticate(this.Credential.Username, this.Credential.PasswordPlain);
               }

               // Set transfer mode.
               ftpClient.TransferMode = this.TransferMode;
            }
            catch (SocketException e)
            {
               // A socket failure during Connect is reported as a refused connection; FTP protocol
               // errors from login or from setting the transfer mode fall to the next catch.
               return new CheckResult(
                  FTPSensorResources.FTPSensor_Sensor_Connection_Refused, e, SensorStatus.ERROR);
            }
            catch (FTP_ClientException e)
            {
               return new CheckResult(
                  FTPSensorResources.FTPSensor_Sensor_Login_Failed, e, SensorStatus.ERROR);
            }

            try
            {
               // A null or empty listing is treated as a bad path, so an empty directory also
               // reports Path_Error rather than zero totals.
               var items = ftpClient.GetList(this.Path);

               if (items == null || items.Length == 0)
               {
                  return new CheckResult(
                     FTPSensorResources.FTPSensor_Sensor_Path_Error, SensorStatus.ERROR);
               }

               // If path points to a file get direct values
               if (items[0].IsFile 
                  && this.Path.EndsWith(items[0].Name, StringComparison.OrdinalIgnoreCase))
               {
                  return this.GetFileValues(ftpClient, items[0]);
               }

               // Search through the directory, and through all subdirectories with RecursiveLookup
               return this.GetSubdirectoryValues(ftpClient);
            }
            catch (FTP_ClientException e)
            {
               // Also covers FTP errors raised while downloading the file or walking the tree,
               // including non-550 errors rethrown by the recursive helper.
               return new CheckResult(e.Message, e, SensorStatus.ERROR);
            }
         }
         finally
         {
            if (ftpClient != null)
            {
               ftpClient.Dispose();
            }
         }
      }

      // Returns sensor data of a file by ftp client and path
      private CheckResult GetFileValues(FTP_Client pFtpClient, FTP_ListItem pItem)
      {
         // Size and modification time come from the listing entry, not from the downloaded bytes.
         this.FtpSensorData.Size = pItem.Size;
         this.FtpSensorData.LastModification = pItem.Modified;
         double numeric;

         // The whole file is downloaded into memory. The stream is constructed with 1024 * 80 =
         // 81920.
         using (var ms = new MemoryStreamEx(1024 * 80))
         using (var reader = new StreamReader(ms))
         {
            // Get file from the FTP server.
            pFtpClient.GetFile(this.Path, ms);

            // GetFile leaves the position at the end of the written data, so without this rewind
            // ReadToEnd would return an empty string.
            ms.Position = 0;
            this.FtpSensorData.Content = reader.ReadToEnd();

            // Parsed with the current culture. Text that does not parse, such as "abc", leaves
            // ContentNumeric at its previous value.
            if (double.TryParse(this.FtpSensorData.Content, out numeric))
            {
               this.FtpSensorData.ContentNumeric = numeric;
            }
         }

         // FileInfo only splits the FTP path string here; "/logs/app.txt" gives ".txt", and no
         // local file is read.
         var fi = new FileInfo(this.Path);
         this.FtpSensorData.Extension = fi.Extension;

         return new CheckResult(SensorStatus.OK);
      }

      // Returns aggregated sensor data of all folders contained in the ftp server root folder
      private CheckResult GetSubdirectoryValues(FTP_Client pFtpClient)
      {
         // The walk starts at the configured Path and uses the sensor's RecursiveLookup flag for
         // every level.
         var total = GetSubdirectoryValues(pFtpClient, this.Path, this.RecursiveLookup);
         this.SetSensorData(total);
         return new CheckResult(SensorStatus.OK);
      }

      /// <summary>
      /// Accumulated directory infos of a ftp client by path (recursive method)
      /// </summary>
      private static FTPSizeSensorData GetSubdirectoryValues(FTP_Client pFtpClient, string pPath, bool pRecursive)
      {
         // Results are summed bottom-up: each level returns its own counts plus those of all
         // subdirectories when pRecursive is set.
         var result = new FTPSizeSensorData();

         // A null or empty path lists the client's current directory without changing into it.
         if (!string.IsNullOrEmpty(pPath))
         {
            try
            {
               // On recursive calls pPath is a bare entry name, resolved relative to the parent
               // directory that the caller is standing in.
               pFtpClient.SetCurrentDir(pPath);
            }
            catch (FTP_ClientException fce)
            {
               // Ignore directories we have no access to
               const int ACCESS_DENIED_CODE = 550;

               // Status 550 skips the directory and returns all-zero totals, so a denied subtree
               // adds nothing. Any other status is rethrown and ends Check with ERROR.
               if (fce.StatusCode == ACCESS_DENIED_CODE)
               {
                  Log.WarnFormat("FTP SensorData Collecting: Could not access directory: {0}/{1}: {2}", pFtpClient.GetCurrentDir(), pPath, fce.Message);
                  return result;
               }

               throw;
            }
         }

         // Saved so the loop can return here after each recursive call, which leaves the client at
         // "/" or inside the subdirectory.
         var currentDir = pFtpClient.GetCurrentDir();
         var items = pFtpClient.GetList();

         foreach (var item in items)
         {
            if (item.IsDir)
            {
               // The subdirectory itself is counted here, and its nested directories are added
               // from the recursive result.
               result.DirectoryCount++;

               // Without a recursive lookup a subdirectory is only counted.
               if (!pRecursive)
                  continue;

               var subDataSet = GetSubdirectoryValues(pFtpClient, item.Name, pRecursive);
               pFtpClient.SetCurrentDir(currentDir);
               result.Size += subDataSet.Size;
               result.FileCount += subDataSet.FileCount;
               result.DirectoryCount += subDataSet.DirectoryCount;

               // Nullable.Compare ranks null below any date. A dated entry therefore replaces an
               // unset maximum, and a null never replaces a date.
               if (Nullable.Compare(subDataSet.LastModification, result.LastModification) > 0)
               {
                  result.LastModification = subDataSet.LastModification;
               }
            }
            else
            {
               result.Size += item.Size;
               result.FileCount++;
               if (Nullable.Compare<DateTime>(item.Modified, result.LastModification) > 0)
               {
                  result.LastModification = item.Modified;
               }
            }
         }

         // Leaves the client at the root; parents still return to their own saved directory
         // through the restore after each recursive call.
         pFtpClient.SetCurrentDir("/");
         return result;
      }

   }
}
