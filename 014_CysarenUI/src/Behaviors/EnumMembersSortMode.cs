namespace Cysaren.UI.Behaviors
{
    /// <summary> 
    /// Provides the enumeration of modes of sorting the enumeration members. 
    /// </summary> 
    public enum EnumMembersSortMode
    {
        /// <summary> 
        /// Sorting is not applied. The enumeration members will have the same order as they were declared in the source code; 
        /// </summary> 
        Default = 0,

        /// <summary> 
        /// Sorting in the ascending order of the field names, which are displayed in the UI. 
        /// </summary> 
        DisplayName,

        /// <summary> 
        /// Sorting in the descending order of the field names, which are displayed in UI. 
        /// </summary> 
        DisplayNameDescending
    }
}
