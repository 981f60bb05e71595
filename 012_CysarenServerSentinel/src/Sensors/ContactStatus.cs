/*
 * Defines how contact readings may be combined (NONE, AND, OR) and a three-valued status whose
 * default, zero, is Unknown.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    public enum	AggregationMode
    {
        #region Public Fields

        NONE = 0,
        AND,
        OR

        #endregion Public Fields

    }
    public enum ContactStatusEnumeration
    {
        #region Public Fields

        Unknown = 0,
        False,
        True

        #endregion Public Fields

    }
}
