/*
 * Lists the tests a condition can apply: ordering and equality, text containment and regex match,
 * change, age, set and empty checks, Times_ comparisons and boolean equality. The 23 members take
 * values 0 through 22 in the order declared.
 */
namespace Cysaren.ServerSentinel.Conditions
{
    public enum ConditionOperator
    {
        EQUAL,
        GREATER,
        GREATER_EQUAL,
        LESSER,
        LESSER_EQUAL,
        NOT_EQUAL,
        CONTAINS,
        NOT_CONTAINS,
        MATCHES_REGEX,
        CHANGED,
        NOT_CHANGED,
        YOUNGER,
        OLDER,
        IsSet,
        IsNotSet,
        IsEmpty,
        IsNotEmpty,
        /// <summary>
        /// The Times_ members repeat the four ordering comparisons under their own prefix.
        /// </summary>
        Times_LT,
        Times_LE,
        Times_GT,
        Times_GE,
        Boolean_Equals,
        Boolean_NotEquals
    }
}
