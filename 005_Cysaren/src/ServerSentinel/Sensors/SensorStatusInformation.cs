using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cysaren.DataModel.Sensors;

namespace Cysaren.ServerSentinel.Sensors {
 /// <summary>
 /// A class, generating informations about the sensor
 /// </summary>
 public class SensorStatusInformation {
  /// <summary>
  /// Initializes a new instance of the SensorStatusInformation class.
  /// </summary>
  public SensorStatusInformation() {
  }

  /// <summary>
  /// Gets the guid of the sensor.
  /// </summary>
  public Guid Guid { get; private set; }

  /// <summary>
  /// Gets the last check time of the sensor.
  /// </summary>
  public DateTime? LastCheckTime { get; private set; }

  /// <summary>
  /// Gets the last check time of the error status.
  /// </summary>
  public DateTime? LastErrorCheckTime { get; private set; }

  /// <summary>
  /// Gets the last status.
  /// </summary>
  public SensorStatus? LastStatus { get; private set; }

  /// <summary>
  /// Gets the last check time of the warning status.
  /// </summary>
  public DateTime? LastWarningCheckTime { get; private set; }

  /// <summary>
  /// Gets the status counts
  /// </summary>
  public IReadOnlyDictionary<SensorStatus, int> StatusCounts {
   get {
    // Builds a fresh snapshot on every read, so later AddCurrentStatus calls do not change a
    // dictionary already handed out. Example: after OK, OK, ERROR the values are OK 2, WARNING 0,
    // ERROR 1.
    return new ReadOnlyDictionary<SensorStatus, int>(new Dictionary<SensorStatus, int> { { SensorStatus.OK, StatusCountOk }, { SensorStatus.WARNING, StatusCountWarning }, { SensorStatus.ERROR, StatusCountError } });
   }
  }

  /// <summary>
  /// Gets the status counts of ok.
  /// </summary>
  public int StatusCountOk { get; private set; }

  /// <summary>
  /// Gets the status counts of warning.
  /// </summary>
  public int StatusCountWarning { get; private set; }

  /// <summary>
  /// Gets the status counts of error.
  /// </summary>
  public int StatusCountError { get; private set; }

  /// <summary>
  /// Records one check result; LastStatus and LastCheckTime update for every status, including
  /// values outside OK, WARNING and ERROR, which change no counter or per-status time.
  /// </summary>
  internal void AddCurrentStatus(SensorStatus status, DateTime time) {
   LastStatus = status;
   LastCheckTime = time;
   switch (status) {
    case SensorStatus.OK:
     StatusCountOk++;
     break;
    case SensorStatus.WARNING:
     // Only WARNING and ERROR keep their own last time; OK has none, so the last OK time is only
     // known when LastStatus is OK.
     LastWarningCheckTime = time;
     StatusCountWarning++;
     break;
    case SensorStatus.ERROR:
     StatusCountError++;
     LastErrorCheckTime = time;
     break;
   }
  }
 }
}
