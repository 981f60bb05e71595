/*
 * Settings for numeric editors: Increment defaults to 1, and the range defaults to int's limits,
 * -2147483648 to 2147483647, held as decimal. IsCurrency defaults to false.
 */
namespace Cysaren.ServerSentinel.Metadata
{
  public class NumericSettings : IAdditionalPropertyMetadataSettings
  {
    private decimal _Increment = 1M;
    private bool _IsCurrency;
    private decimal _MinValue = int.MinValue;
    private decimal _MaxValue = int.MaxValue;

    public decimal Increment { get { return _Increment; } set { _Increment = value; } }
    public bool IsCurrency { get { return _IsCurrency; } set { _IsCurrency = value; } }
    public decimal MinValue { get { return _MinValue; } set { _MinValue = value; } }
    public decimal MaxValue { get { return _MaxValue; } set { _MaxValue = value; } }
  }
}
