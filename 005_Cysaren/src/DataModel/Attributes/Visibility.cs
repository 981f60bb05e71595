namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Where a class or property marked with <see cref="VisibilityAttribute"/> is shown. A member
    /// without the attribute counts as <see cref="Always"/>.
    /// </summary>
    public enum Visibility
    {
        /// <summary>Shown everywhere.</summary>
        Always,
        /// <summary>Shown nowhere (internal values).</summary>
        None,
        /// <summary>Shown only as a column of the list views.</summary>
        ListViewOnly,
        /// <summary>Offered only in condition editors.</summary>
        ConditionOnly,
        /// <summary>Shown only to experts.</summary>
        Expert,
        /// <summary>Shown only in the editors, nowhere else.</summary>
        Design
    }
}
