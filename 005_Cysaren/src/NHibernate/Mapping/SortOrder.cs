namespace NHibernate.Mapping
{
    /// <summary>
    ///   Sort direction of one index column (see DialectExtensions.GetCreateIndexIfNotExitsQuery).
    /// </summary>
    public enum SortOrder
    {
        Ascending,

        Descending
    }
}
