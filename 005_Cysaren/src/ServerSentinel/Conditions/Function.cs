/*
 * Names the string, null and age test functions; None is 0 and so the default.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum Function
    {
        None,
        Contains,
        EndsWith,
        IsNull,
        IsNullOrEmpty,
        IsOlder,
        IsYounger,
        Like,
        StartsWith
    }
}
