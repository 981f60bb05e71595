namespace Cysaren.DataModel.UserControls
{
    /// <summary>
    /// Which condition operators an operator combo box offers, chosen by the type of the property
    /// the condition tests. None offers every operator.
    /// </summary>
    public enum ConditionFilter
    {
        None,
        Numeric,
        NumericMultiple,
        Simple,
        DateTime,
        Boolean,
        Enumeration,
        String,
        DualProperty
    }
}
