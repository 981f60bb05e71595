/*
 * Carries the results of a directory scan: bytes allocated on disk and the counts of directories
 * and files, on top of what SizeSensorData holds. Each property is a plain field wrapper. Its
 * attributes mark it as a data contract member, read-only for editing, a template engine source
 * with a minimum of 0. AllocatedSize is registered with the template engine under SizeSensorData's
 * type and is shown through ByteUnitConverter.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Converter;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
  {
  /// <summary>
  /// Retrieve directory size information.
  /// </summary>
  [DataContract]
  public class DirectorySensorData : SizeSensorData
    {
    #region Constants (3) 

    /// <summary>
    /// Names passed to TemplateEngineSource; they match the property names.
    /// </summary>
    private const string CSensorDataAllocatedSize = "AllocatedSize";
    private const string CSensorDataDirectoryCount = "DirectoryCount";
    private const string CSensorDataFileCount = "FileCount";

    #endregion Constants 

    #region Fields (3) 

    /// <summary>
    /// A long holds byte totals beyond the int range, while the two counts stay int.
    /// </summary>
    private long mAllocatedSize;
    private int mDirectoryCount;
    private int mFileCount;

    #endregion Fields 

    #region Properties (3) 

    /// <summary>
    /// Total bytes allocated to files on disk
    /// </summary>
    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(SizeSensorData), CSensorDataAllocatedSize,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [TypeConverter(typeof(ByteUnitConverter))]
    [Validation(Minimum = "0")]
    public virtual long AllocatedSize
      {
      get { return mAllocatedSize; }
      set { mAllocatedSize = value; }
      }

    /// <summary>
    /// Number of directories in the target folder
    /// </summary>
    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [TemplateEngineSource(CSensorDataDirectoryCount,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [Validation(Minimum = "0")]
    public virtual int DirectoryCount
      {
      get { return mDirectoryCount; }
      set { mDirectoryCount = value; }
      }

    /// <summary>
    /// Number of files in the target folder
    /// </summary>
    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [TemplateEngineSource(CSensorDataFileCount,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [Validation(Minimum = "0")]
    public virtual int FileCount
      {
      get { return mFileCount; }
      set { mFileCount = value; }
      }

    #endregion Properties 
    }
  }
