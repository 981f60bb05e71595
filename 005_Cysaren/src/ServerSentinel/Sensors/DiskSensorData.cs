/*
 * Carries disk space figures: total, free, available and used bytes, plus two percentages derived
 * from them. Only the byte fields are stored. The percentages are computed on each read and,
 * lacking DataMember, are not serialized. AvailableBytes also has no DataMember, and it is hidden
 * from browsing and marked Expert. The string constants name each value for the template engine.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Converter;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
  {
  /// <summary>
  /// Retrieve disk size information.
  /// </summary>
  [DataContract]
  public class DiskSensorData : SensorData
    {
    #region Constants (6) 

    /// <summary>
    /// Template engine keys, one per property, including the two computed percentages.
    /// </summary>
    private const string CSensorDataAvailableBytes = "AvailableBytes";
    private const string CSensorDataFreeBytes = "FreeBytes";
    private const string CSensorDataFreePercentage = "FreePercentage";
    private const string CSensorDataPercentageUsed = "PercentageUsed";
    private const string CSensorDataTotalBytes = "TotalBytes";
    private const string CSensorDataUsedBytes = "UsedBytes";

    #endregion Constants 

    #region Fields (4) 

    /// <summary>
    /// The stored counts; TotalBytes is the divisor for both percentages.
    /// </summary>
    private long mAvailableBytes;
    private long mFreeBytes;
    private long mTotalBytes;
    private long mUsedBytes;

    #endregion Fields 

    #region Properties (6) 

    /// <summary>
    /// Number of free bytes on the disk
    /// </summary>
    [Browsable(false)]
    [ImportantProperty]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(DiskSensorData), CSensorDataAvailableBytes,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [TypeConverter(typeof(ByteUnitConverter))]
    [Visibility(Visibility.Expert)]
    [Validation(Minimum = "0")]
    public virtual long AvailableBytes
      {
      get { return mAvailableBytes; }
      set { mAvailableBytes = value; }
      }

    /// <summary>
    /// Number of free bytes on the disk
    /// </summary>
    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(DiskSensorData), CSensorDataFreeBytes,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [TypeConverter(typeof(ByteUnitConverter))]
    [Validation(Minimum = "0")]
    public virtual long FreeBytes
      {
      get { return mFreeBytes; }
      set { mFreeBytes = value; }
      }

    /// <summary>
    /// Percent of space free
    /// </summary>
    [TemplateEngineSource(typeof(DiskSensorData), CSensorDataFreePercentage,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [TypeConverter(typeof(TypeConverterPercentage))]
    [Validation(Minimum = "0", Maximum = "100")]
    public virtual double FreePercentage
      {
      // Multiplying by 100.0 first makes the whole expression double, so there is no integer
      // division. For example, 25 free of 200 total gives 12.5. A TotalBytes of 0 gives Infinity,
      // or NaN when FreeBytes is also 0, with no exception. The result is not clamped to the 0 to
      // 100 range stated in Validation.
      get { return 100.0 * FreeBytes / TotalBytes; }
      }

    /// <summary>
    /// Percent of space used
    /// </summary>
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(DiskSensorData), CSensorDataPercentageUsed,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [TypeConverter(typeof(TypeConverterPercentage))]
    [Validation(Minimum = "0", Maximum = "100")]
    public virtual double PercentageUsed
      {
      // Same calculation as FreePercentage, using UsedBytes. For example, 150 used of 200 gives
      // 75.0. It is not derived as 100 minus FreePercentage, so the two need not add up to 100.
      get { return 100.0 * UsedBytes / TotalBytes; }
      }

    /// <summary>
    /// Total number of bytes on the disk
    /// </summary>
    [DataMember]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(DiskSensorData), CSensorDataTotalBytes,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [TypeConverter(typeof(ByteUnitConverter))]
    [Validation(Minimum = "0")]
    public virtual long TotalBytes
      {
      get { return mTotalBytes; }
      set { mTotalBytes = value; }
      }

    /// <summary>
    /// Number of bytes in use on the disk
    /// </summary>
    [DataMember]
    [ImportantProperty]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(DiskSensorData), CSensorDataUsedBytes,
      "TemplateEngine_Group_SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [TypeConverter(typeof(ByteUnitConverter))]
    [Validation(Minimum = "0")]
    public virtual long UsedBytes
      {
      get { return mUsedBytes; }
      set { mUsedBytes = value; }
      }

    #endregion Properties 
    }
  }
