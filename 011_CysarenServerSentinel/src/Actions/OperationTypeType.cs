namespace Cysaren.ServerSentinel.Actions
{
  using System;
  using System.Globalization;

  using NHibernate.Type;
  using NHibernate.SqlTypes;
  using NHibernate.Engine;
  using NHibernate.Mapping;

  /// <summary>
  /// Defines the type of a <see cref="ServiceOperation"/>.
  /// </summary>
  [Serializable]
  public class OperationTypeType : EnumStringType
  {
    #region Construction/Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="OperationTypeType"/> class.
    /// </summary>
    public OperationTypeType() : base(typeof(ServiceOperation),7) { }

    #endregion Construction/Destruction

    /// <summary>
    /// Constructs a new instance of the type using the database value.
    /// </summary>
    /// <param name="pDatabaseValue">The database value.</param>
    /// <returns>The enum instance or null.</returns>
    public override object GetInstance( object pDatabaseValue )
    {
      // Upper-cased with the invariant culture, so "start", "Start" and "START" all read back as
      // Start; a null database value throws here before the switch.
      var tempValue = pDatabaseValue.ToString().ToUpperInvariant();

      // Must stay the inverse of GetValue: every string written there needs a case here, or rows
      // saved earlier fail to load.
      switch ( tempValue )
      {
        case "START":
          return ServiceOperation.Start;

        case "STOP":
          return ServiceOperation.Stop;

        case "PAUSE":
          return ServiceOperation.Pause;

        case "RESTART":
          return ServiceOperation.Restart;

        case "RESUME":
          return ServiceOperation.Resume;

        // An unknown stored string throws instead of falling back to a default, so a bad row stops
        // the load.
        default:
          throw new ArgumentException( string.Format( CultureInfo.CurrentCulture, "Unknown value '{0}'.", tempValue ), "pDatabaseValue" );
      }
    }

    /// <summary>
    /// Gets the database value.
    /// </summary>
    /// <param name="pEnumValue">The enum instance.</param>
    /// <returns>The database value or null.</returns>
    public override object GetValue( object pEnumValue )
    {
      // Null is written as an empty string, which GetInstance rejects, so such a row cannot be
      // read back.
      if ( pEnumValue == null )
        return string.Empty;

      // The strings stored here are capped by the length 7 passed to the base constructor;
      // "RESTART" uses all seven characters.
      switch ( (ServiceOperation)pEnumValue )
      {
        case ServiceOperation.Start:
          return "START";

        case ServiceOperation.Stop:
          return "STOP";

        case ServiceOperation.Pause:
          return "PAUSE";

        case ServiceOperation.Restart:
          return "RESTART";

        case ServiceOperation.Resume:
          return "RESUME";

        default:
          throw new ArgumentException( string.Format( CultureInfo.CurrentCulture, "Unknown value '{0}' for enum OperationType.", pEnumValue ), "pEnumValue" );
      }
    }
  }
}
